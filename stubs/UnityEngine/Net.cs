// Stand-in for Unity's native web transport (UnityEngine.dll): real HTTP through HttpClient; the next frame's coroutine phase waits a while for a request started before it (so runs on this machine repeat), and a request still unanswered then is polled each frame until it is done or times out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.StandIn
{
	internal sealed class WebCall
	{
		static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };

		Task m_Task;
		CancellationTokenSource m_Cancel;
		internal bool Done;
		internal bool Waited;
		internal long Status;
		internal string StatusLine;
		internal byte[] Body;
		internal string NetworkError;
		internal Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		internal WebCall(string url, string method, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
		{
			HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), url);
			string contentType = null;
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
				{
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
					else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			if (body != null)
			{
				req.Content = new ByteArrayContent(body);
				req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
			}
			m_Cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60));
			m_Task = Send(req);
			Net.Add(this);
		}

		async Task Send(HttpRequestMessage req)
		{
			try
			{
				using (HttpResponseMessage res = await s_Client.SendAsync(req, m_Cancel.Token).ConfigureAwait(false))
				{
					Body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					Status = (long)res.StatusCode;
					StatusLine = "HTTP/" + res.Version.ToString(2) + " " + Status + " " + res.ReasonPhrase;
					foreach (var h in res.Headers.Concat(res.Content.Headers)) Headers[h.Key] = string.Join(", ", h.Value);
				}
			}
			catch (OperationCanceledException)
			{
				NetworkError = "Request timeout";
			}
			catch (Exception ex)
			{
				NetworkError = "Cannot connect to destination host (" + (ex.InnerException ?? ex).Message + ")";
			}
		}

		internal bool Wait(int milliseconds) { return m_Task.Wait(milliseconds); }
		internal void Abort() { m_Cancel.Cancel(); }

		internal bool HttpFailed { get { return NetworkError == null && (Status < 200 || Status >= 300); } }

		internal void Finish()
		{
			Done = true;
		}
	}

	internal static class Net
	{
		static readonly List<WebCall> s_Pending = new List<WebCall>();

		internal static void Add(WebCall call) { lock (s_Pending) s_Pending.Add(call); }

		// Before the coroutine phase: a request started earlier is waited for once (up to 5 s), then only polled.
		internal static void Settle()
		{
			WebCall[] calls;
			lock (s_Pending) calls = s_Pending.ToArray();
			foreach (WebCall c in calls)
			{
				if (!c.Wait(c.Waited ? 0 : 5000))
				{
					c.Waited = true;
					continue;
				}
				lock (s_Pending) s_Pending.Remove(c);
				c.Finish();
			}
		}

		internal static void Reset() { lock (s_Pending) s_Pending.Clear(); }
	}
}
