// Stand-in for Unity's UnityWebRequest (UnityEngine.dll): a real HTTP request through HttpClient, finished by the next frame; SendWebRequest's operation can be yielded on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbHEAD = "HEAD";
		public const string kHttpVerbPOST = "POST";
		public const string kHttpVerbPUT = "PUT";
		public const string kHttpVerbCREATE = "CREATE";
		public const string kHttpVerbDELETE = "DELETE";

		readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>();
		WebCall m_Call;

		public UnityWebRequest() : this(null, kHttpVerbGET) { }
		public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }
		public UnityWebRequest(string url, string method) : this(url, method, null, null) { }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
		{
			this.url = url;
			this.method = method;
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public bool chunkedTransfer { get; set; }
		public bool useHttpContinue { get; set; }
		public int redirectLimit { get; set; } = 32;
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public bool disposeDownloadHandlerOnDispose { get; set; } = true;
		public bool disposeUploadHandlerOnDispose { get; set; } = true;

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
		public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }
		public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }

		// the string is sent as it is, as a form body
		public static UnityWebRequest Post(string uri, string postData)
		{
			UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")));
			r.uploadHandler.contentType = "application/x-www-form-urlencoded";
			return r;
		}

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
			r.uploadHandler.contentType = formData.headers["Content-Type"];
			return r;
		}

		public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
		{
			WWWForm form = new WWWForm();
			foreach (KeyValuePair<string, string> f in formFields) form.AddField(f.Key, f.Value);
			return Post(uri, form);
		}

		public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
		public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }

		public void SetRequestHeader(string name, string value) { m_RequestHeaders[name] = value; }
		public string GetRequestHeader(string name) { string v; return m_RequestHeaders.TryGetValue(name, out v) ? v : null; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			Dictionary<string, string> headers = new Dictionary<string, string>(m_RequestHeaders);
			if (uploadHandler != null && uploadHandler.contentType != null && !headers.Keys.Any(k => k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)))
				headers["Content-Type"] = uploadHandler.contentType;
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation(this);
			m_Call = new WebCall(url, method, uploadHandler?.data, headers, timeout) { Operation = op };
			op.completed += _ => { if (downloadHandler != null && m_Call.Body != null) downloadHandler.Receive(m_Call.Body); };
			return op;
		}

		[Obsolete("Use SendWebRequest")]
		public AsyncOperation Send() { return SendWebRequest(); }

		public void Abort() { m_Call?.Abort(); }

		public bool isDone { get { return m_Call != null && m_Call.Done; } }
		public bool isNetworkError { get { return isDone && m_Call.NetworkError != null; } }
		public bool isHttpError { get { return isDone && m_Call.HttpFailed; } }
		public Result result
		{
			get
			{
				if (!isDone) return Result.InProgress;
				return isNetworkError ? Result.ConnectionError : isHttpError ? Result.ProtocolError : Result.Success;
			}
		}
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (m_Call.NetworkError != null) return m_Call.NetworkError;
				return m_Call.HttpFailed ? m_Call.StatusLine : null;
			}
		}
		public long responseCode { get { return isDone ? m_Call.Status : 0; } }
		public float downloadProgress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public ulong downloadedBytes { get { return isDone && m_Call.Body != null ? (ulong)m_Call.Body.Length : 0; } }

		public string GetResponseHeader(string name) { string v; return isDone && m_Call.Headers.TryGetValue(name, out v) ? v : null; }
		public Dictionary<string, string> GetResponseHeaders() { return isDone ? new Dictionary<string, string>(m_Call.Headers, StringComparer.OrdinalIgnoreCase) : null; }

		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
		public UnityWebRequest webRequest { get; }
	}

	public class DownloadHandler : IDisposable
	{
		byte[] m_Data;
		internal void Receive(byte[] data) { m_Data = data; }
		public bool isDone { get { return m_Data != null; } }
		public byte[] data { get { return GetData(); } }
		public string text { get { return GetText(); } }
		protected virtual byte[] GetData() { return m_Data; }
		protected virtual string GetText() { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); }
		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public class UploadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data { get { return m_Data; } }
		public string contentType { get; set; }
		public void Dispose() { }
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { m_Data = data; }
	}
}
