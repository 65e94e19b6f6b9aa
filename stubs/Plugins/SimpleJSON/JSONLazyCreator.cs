// Stand-in for the SimpleJSON plug-in: what a missing key or index gives. It compares equal to null,
// its Value is "", and setting its Value adds the key to the object it came from.
using System.Text.Json;

namespace SimpleJSON
{
	internal class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;
		private string m_Key;

		public JSONLazyCreator(JSONNode aNode, string aKey)
		{
			m_Node = aNode;
			m_Key = aKey;
		}

		public override string Value
		{
			get { return ""; }
			set
			{
				JSONClass parent = m_Node as JSONClass;
				// A missing array index is dropped when set; SimpleJSON's lazy node appends it.
				if (parent != null && m_Key != null)
					parent.Add(m_Key, new JSONData(value, true));
			}
		}

		public override string ToString()
		{
			return "";
		}

		internal override void Write(Utf8JsonWriter aWriter)
		{
			aWriter.WriteNullValue();
		}
	}
}
