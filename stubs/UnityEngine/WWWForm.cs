// Stand-in for Unity's WWWForm (UnityEngine.dll): form fields encoded as application/x-www-form-urlencoded, or multipart/form-data once binary data is added.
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
		readonly List<string> m_FileNames = new List<string>();
		readonly List<string> m_Types = new List<string>();
		bool m_Multipart;
		readonly string m_Boundary = "BumperFormBoundary7MA4YWxkTrZu0gW";

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e) { Add(fieldName, e.GetBytes(value ?? ""), null, null); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			m_Multipart = true;
			Add(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
		}

		void Add(string name, byte[] value, string fileName, string type)
		{
			m_Names.Add(name);
			m_Values.Add(value);
			m_FileNames.Add(fileName);
			m_Types.Add(type);
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> d = new Dictionary<string, string>();
				d["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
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
					if (!m_Multipart)
					{
						if (i > 0) ms.WriteByte((byte)'&');
						Write(ms, WebUtility.UrlEncode(m_Names[i]) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(m_Values[i])));
						continue;
					}
					Write(ms, "--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + m_Names[i] + "\"");
					if (m_FileNames[i] != null) Write(ms, "; filename=\"" + m_FileNames[i] + "\"\r\nContent-Type: " + m_Types[i]);
					Write(ms, "\r\n\r\n");
					ms.Write(m_Values[i], 0, m_Values[i].Length);
					Write(ms, "\r\n");
				}
				if (m_Multipart) Write(ms, "--" + m_Boundary + "--\r\n");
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
