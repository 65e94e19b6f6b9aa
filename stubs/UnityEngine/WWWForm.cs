// Stand-in for Unity's WWWForm (UnityEngine.dll): form fields encoded as application/x-www-form-urlencoded.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<string> m_Names = new List<string>();
		readonly List<byte[]> m_Values = new List<byte[]>();

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e) { m_Names.Add(fieldName); m_Values.Add(e.GetBytes(value ?? "")); }

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> d = new Dictionary<string, string>();
				d["Content-Type"] = "application/x-www-form-urlencoded";
				return d;
			}
		}

		public byte[] data
		{
			get
			{
				MemoryStream ms = new MemoryStream();
				for (int i = 0; i < m_Names.Count; i++)
				{
					if (i > 0) ms.WriteByte((byte)'&');
					// Each value is decoded back as UTF-8 before URL-encoding, so an Encoding
					// other than UTF-8 given to AddField does not shape the sent bytes. Unity
					// instead percent-encodes the bytes of that Encoding.
					Write(ms, WebUtility.UrlEncode(m_Names[i]) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(m_Values[i])));
				}
				return ms.ToArray();
			}
		}

		static void Write(MemoryStream ms, string s)
		{
			byte[] b = Encoding.UTF8.GetBytes(s);
			ms.Write(b, 0, b.Length);
		}
	}
}
