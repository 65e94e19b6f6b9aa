// Stand-in for Unity's WWW (UnityEngine.dll): a real HTTP request (GET, or POST with data), finished by the next frame; a coroutine may yield on it.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly WebCall m_Call;
		readonly string m_Url;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			m_Call = new WebCall(url, postData == null ? "GET" : "POST", postData, headers, 0);
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Call.Done; } }
		public float progress { get { return m_Call.Done ? 1f : 0f; } }

		public string error
		{
			get
			{
				if (!m_Call.Done) return null;
				if (m_Call.NetworkError != null) return m_Call.NetworkError;
				return m_Call.HttpFailed ? m_Call.StatusLine.Substring(m_Call.StatusLine.IndexOf(' ') + 1) : null;
			}
		}

		public byte[] bytes { get { return m_Call.Done && m_Call.Body != null ? m_Call.Body : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// header names upper-cased, plus STATUS, as Unity's WWW gives them
		public Dictionary<string, string> responseHeaders
		{
			get
			{
				Dictionary<string, string> d = new Dictionary<string, string>();
				if (!m_Call.Done || m_Call.NetworkError != null) return d;
				d["STATUS"] = m_Call.StatusLine;
				foreach (KeyValuePair<string, string> h in m_Call.Headers) d[h.Key.ToUpperInvariant()] = h.Value;
				return d;
			}
		}

		public AssetBundle assetBundle { get { return AssetBundle.LoadFromMemory(bytes); } }

		public override bool keepWaiting { get { return !m_Call.Done; } }

		public void Dispose() { }
	}
}
