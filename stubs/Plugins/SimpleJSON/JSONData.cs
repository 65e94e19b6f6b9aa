// Stand-in for the SimpleJSON plug-in: a scalar node. Its Value is the text: a string's characters,
// or a number's or literal's own text as written ("12", "1.50", "true", "null").
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONData : JSONNode
	{
		private string m_Data;
		private bool m_IsString;

		internal JSONData(string aData, bool aIsString)
		{
			m_Data = aData;
			m_IsString = aIsString;
		}

		public override string Value
		{
			get { return m_Data; }
			set
			{
				m_Data = value;
				m_IsString = true;
			}
		}

		internal override void Write(Utf8JsonWriter aWriter)
		{
			if (m_IsString)
				aWriter.WriteStringValue(m_Data);
			else
				aWriter.WriteRawValue(m_Data);
		}
	}
}
