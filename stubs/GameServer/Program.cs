// Stand-in for the game's HTTP server (the PHP backend behind AppInitialize.gameServerUrl). It applies no game rules:
//   POST .../<packet name>  answers data/<packet name>.json (200, application/json; unknown names: 404)
//                           and prints one line: the packet name and the parameters it received.
//   GET  /bundle/<path>     answers data/bundle/<path> (the asset-bundle list and the bundles).
// It keeps, for as long as it runs, only the users that join (uuid, nickname, tutorial step) and the sessions that say
// whose login a packet belongs to. createNativeToken begins a login: its token names a new session, which Bridge_Native
// answers as the nativeSessionId that getLoginPage and joinUserPage carry. getLoginPage answers retcode -1 (EMPTY_USER)
// to a login begun with an empty uuid, the data set's user with the kept nickname and tutorial step to a uuid it keeps,
// and the data set's user to any other uuid. joinUserPage keeps a new user, whose uuid is its login's session id, with
// the nickname sent and step 0, and answers its file's user (a new one: rank 1) with them. updateTutorialStep keeps the
// step sent for the user of the last login (one player at a time: the packet names no user) and answers it.
// In every packet answer the placeholder {server} is replaced by this server's own address,
// http://127.0.0.1:<port>/ (getAppStartInfo's GameServerURL and BundleURL point back here).
// Answers carry no "retcodec", so the client runs unencrypted.
// Usage: dotnet run --project stubs/GameServer -- [--port 8380] [--data <dir>]
// --port 0 picks a free port. The first line printed is "listening on http://127.0.0.1:<port>/".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Web;

static class Program
{
	class User
	{
		public string NickName;
		public int TutorialStep;
	}

	// the users that joined, by uuid
	static readonly Dictionary<string, User> Users = new Dictionary<string, User>();
	// each login's session and the uuid it was begun with ("" for a device that has not joined)
	static readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();
	// the uuid of the last login
	static string Player;

	static void Main(string[] args)
	{
		int port = 8380;
		string dataDir = Path.Combine(AppContext.BaseDirectory, "data");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--data") dataDir = Path.GetFullPath(args[++i]);
		}
		if (port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}

		string server = "http://127.0.0.1:" + port + "/";
		var listener = new HttpListener();
		listener.Prefixes.Add(server);
		listener.Start();
		Console.WriteLine("listening on " + server);

		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				Answer(context, dataDir, server);
				context.Response.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
				context.Response.Abort();
			}
		}
	}

	static void Answer(HttpListenerContext context, string dataDir, string server)
	{
		HttpListenerRequest request = context.Request;
		HttpListenerResponse response = context.Response;
		string path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');

		if (request.HttpMethod == "GET" && path.StartsWith("bundle/"))
		{
			string bundleDir = Path.Combine(dataDir, "bundle");
			string file = Path.GetFullPath(Path.Combine(bundleDir, path.Substring("bundle/".Length)));
			Console.WriteLine("GET " + path);
			if (!file.StartsWith(bundleDir + Path.DirectorySeparatorChar) || !File.Exists(file))
			{
				response.StatusCode = 404;
				return;
			}
			Write(response, File.ReadAllBytes(file), "application/octet-stream");
			return;
		}

		if (request.HttpMethod != "POST")
		{
			response.StatusCode = 404;
			return;
		}

		string packetName = path.Substring(path.LastIndexOf('/') + 1);
		string body;
		using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
			body = reader.ReadToEnd();
		Console.WriteLine(packetName + " " + Parameters(request, body));

		string answer = Path.Combine(dataDir, packetName + ".json");
		if (packetName.Length == 0 || packetName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(answer))
		{
			response.StatusCode = 404;
			return;
		}
		string json = File.ReadAllText(answer).Replace("{server}", server);
		var form = HttpUtility.ParseQueryString(body);
		string session = request.Headers["nativesessionid"] ?? string.Empty;
		switch (packetName)
		{
			case "createNativeToken":
				string token = Guid.NewGuid().ToString();
				Sessions[token] = form["uuid"] ?? string.Empty;
				json = With(json, "nativeToken", token);
				break;
			case "Bridge_Native":
				json = With(json, "nativeSessionId", form["nativeToken"]);
				break;
			case "getLoginPage":
				Sessions.TryGetValue(session, out Player);
				if (Player == string.Empty)
					json = "{\"retcode\":\"-1\"}";
				else if (Player != null && Users.TryGetValue(Player, out User user))
					json = With(With(json, "nick_name", user.NickName), "tutorialStep", user.TutorialStep.ToString());
				break;
			case "joinUserPage":
				Player = session;
				Users[Player] = new User { NickName = form["nickName"], TutorialStep = 0 };
				json = With(With(json, "nick_name", form["nickName"]), "tutorialStep", "0");
				break;
			case "updateTutorialStep":
				if (Player != null && Users.TryGetValue(Player, out User player))
					player.TutorialStep = int.Parse(form["Step"]);
				json = With(json, "step", form["Step"]);
				break;
		}
		Write(response, Encoding.UTF8.GetBytes(json), "application/json");
	}

	// the answer with that field's value replaced
	static string With(string json, string field, string value)
	{
		JsonObject answer = JsonNode.Parse(json).AsObject();
		answer[field] = value;
		return answer.ToJsonString();
	}

	// form fields as k=v pairs, any other body as it came
	static string Parameters(HttpListenerRequest request, string body)
	{
		if (request.ContentType == null || !request.ContentType.StartsWith("application/x-www-form-urlencoded"))
			return body;
		var form = HttpUtility.ParseQueryString(body);
		var line = new StringBuilder();
		foreach (string key in form.AllKeys)
		{
			if (line.Length > 0) line.Append(' ');
			line.Append(key == null ? form[key] : key + "=" + form[key]);
		}
		return line.ToString();
	}

	static void Write(HttpListenerResponse response, byte[] bytes, string contentType)
	{
		response.StatusCode = 200;
		response.ContentType = contentType;
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
	}
}
