using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

// The game as a player meets it: the server stand-in as a child process on a free loopback port (its data copied to
// ServerData, which a test may edit: the server reads a packet's file on each request), a private BUMPER_DATA folder,
// a fresh engine with the Player's scenes, and the player's command lines. Every wait is bounded.
public sealed class GameFixture : IDisposable
{
	public readonly string ServerData;
	public readonly string ServerUrl;
	// the packets the server was sent, as it prints them: "name param=value param=value"
	public readonly List<string> Requests = new List<string>();
	readonly string _root;
	readonly int _port;
	Process _server;

	public GameFixture(bool startServer = true)
	{
		// A fresh root per fixture, so no test sees another's server data or player data.
		_root = Path.Combine(Path.GetTempPath(), "bumper-test-" + Guid.NewGuid().ToString("N"));
		ServerData = Path.Combine(_root, "server");
		// The copy is what tests edit, leaving the built data untouched for later fixtures.
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"), "*", SearchOption.AllDirectories)) {
			string copy = Path.Combine(ServerData, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "data"), file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		Directory.CreateDirectory(Path.Combine(_root, "player"));
		// This is process-wide, so the latest fixture's folder is the one in use.
		Environment.SetEnvironmentVariable("BUMPER_DATA", Path.Combine(_root, "player"));

		// Port 0 lets the system pick a free port. The listener is stopped so the child process
		// can bind it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		_port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		ServerUrl = "http://127.0.0.1:" + _port + "/";
		// Set before any boot, so the game's first request goes to this server.
		BumperSettings.GetInstance().ServerURL = ServerUrl;

		Scenes.Register();
		Host.Reset();
		ResetSingletones();
		if (startServer) StartServer();
	}

	// the game's plain singletons (tables, locale, user data) start empty, as in a new process
	static void ResetSingletones()
	{
		foreach (Type t in typeof(Singletone<>).Assembly.GetTypes()) {
			// Skips types that cannot close Singletone<> to a constructible type, where
			// MakeGenericType or the field lookup would fail.
			if (!t.IsClass || t.IsAbstract || t.ContainsGenericParameters || t.GetConstructor(Type.EmptyTypes) == null) continue;
			typeof(Singletone<>).MakeGenericType(t).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
	}

	public void StartServer()
	{
		// The output must be redirected to read the printed requests, and that requires
		// UseShellExecute false.
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "GameServer.dll"), "--port", _port.ToString(), "--data", ServerData })
			start.ArgumentList.Add(arg);
		_server = Process.Start(start);
		StreamReader output = _server.StandardOutput;
		// The first line only signals that the server is listening. It is not added to Requests.
		Task<string> listening = output.ReadLineAsync();
		if (!listening.Wait(TimeSpan.FromSeconds(30))) throw new TimeoutException("the server stand-in did not start");
		// The loop ends when the process exits and its output closes.
		Task.Run(() => {
			for (string line; (line = output.ReadLine()) != null;) {
				lock (Requests) Requests.Add(line);
			}
		});
	}

	// the last request of that packet the server printed (its output may lag up to 2 s behind), or null
	public string Request(string packet)
	{
		// 200 tries of 10 ms each cover the 2 s lag.
		for (int i = 0; i < 200; i++) {
			lock (Requests) {
				string line = Requests.LastOrDefault(x => x.StartsWith(packet + " "));
				if (line != null) return line;
			}
			Thread.Sleep(10);
		}
		return null;
	}

	public void StopServer()
	{
		if (_server == null) return;
		// true kills the process tree too. Waiting for the exit frees the port and the data files
		// before the folder is deleted.
		_server.Kill(true);
		_server.WaitForExit();
		_server = null;
	}

	// a packet answer of the server's data set, replaced for this test
	public void Answer(string packet, string json)
	{
		File.WriteAllText(Path.Combine(ServerData, packet + ".json"), json);
	}

	// the program's start: the boot scene is built at the end of the first frame and starts in the second
	public void Boot()
	{
		SceneManager.LoadScene(Scenes.AWAKE_SCENE);
		// Two frames: one builds the boot scene and the next starts it.
		Host.Frame();
		Host.Frame();
	}

	// the program started again, on the same player data and server
	public void Restart()
	{
		Host.Reset();
		ResetSingletones();
		Boot();
	}

	// a first start: the terms agreed (the tick box, then agree); the server stand-in answers a login without a uuid
	// with EMPTY_USER, which opens the nickname popup
	public void BootToNickname()
	{
		Boot();
		Require(() => Active<Popup_Agree>(), 60, "the terms");
		Do("touch 360 300");
		Do("touch 500 150");
		Require(() => Active<Popup_Nickname>(), 10, "the nickname popup");
	}

	// boot as a returning player (terms agreed, a uuid the server stand-in does not know: it answers the data set's user)
	// and wait for the title
	public void BootToTitle()
	{
		PlayerPrefs.SetInt("provision_check", 1);
		PlayerPrefs.SetString("UUID", "returning-player");
		Boot();
		Require(() => Active<Pnl_Title>(), 60, "the title");
	}

	// the title tapped: the lobby, with the notices and the login bonus it opens on top closed
	public void BootToLobby()
	{
		BootToTitle();
		Do("click Btn_Title");
		Require(() => Active<Pnl_Middle>(), 30, "the lobby");
		if (Active<Popup_Notice>()) Do("tap Popup_Notice.OnClickConfirmButton");
		while (Active<Popup_Daily_Reward>()) Do("tap Popup_Daily_Reward.OnClickConfirmButton");
	}

	// lobby, quest, the zone's stages, a stage, the helper on top, the first deck, start
	public void StartStage(string chooseStage = "tap StageListItem.OnClickStageItem")
	{
		BootToLobby();
		Do("tap Pnl_Middle.OnClickQuestButton");
		Require(() => Active<ZoneListItem>(), 5, "the zone list");
		Do("tap ZoneListItem.OnClickZoneItem");
		Require(() => Active<StageListItem>(), 5, "the stages");
		Do(chooseStage);
		Require(() => Active<Item_Helper>(), 10, "the helpers");
		Do("touch 500 765");
		Require(() => Active<Item_QuestParty>(), 10, "the decks");
		Do("tap Quest_Select_Party.Btn_Start");
	}

	public string Do(string line)
	{
		return Host.Command(line);
	}

	public string Show()
	{
		return Host.Command("show");
	}

	public static bool Active<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectOfType<T>() != null;
	}

	// runs frames until done, for at most that many seconds of game time
	public bool WaitFor(Func<bool> done, float seconds)
	{
		// 30 frames per second of game time: 2 s allows 60 frames. done is tested before each
		// frame and once more after the last.
		for (int frame = 0; frame < seconds * 30f; frame++) {
			if (done()) return true;
			Host.Frame();
		}
		return done();
	}

	public void Require(Func<bool> done, float seconds, string what)
	{
		// The screen goes into the message so a timeout shows where the game stopped.
		if (!WaitFor(done, seconds)) throw new TimeoutException("no " + what + " after " + seconds + " s; on screen:\n" + Show());
	}

	public void Dispose()
	{
		StopServer();
		Host.Reset();
		// A folder still in use is left behind rather than failing the test.
		try { Directory.Delete(_root, true); } catch (IOException) { }
	}
}
