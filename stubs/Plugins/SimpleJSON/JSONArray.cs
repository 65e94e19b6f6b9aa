// Stand-in for the SimpleJSON plug-in: a JSON array node.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONArray : JSONNode
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		/// <summary>
		/// Read-only, unlike SimpleJSON's array indexer, which also sets an item.
		/// </summary>
		public override JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= m_List.Count)
					return new JSONLazyCreator(this, null);
				return m_List[aIndex];
			}
		}

		public override int Count
		{
			get { return m_List.Count; }
		}

		internal void Add(JSONNode aItem)
		{
			m_List.Add(aItem);
		}

		internal override void Write(Utf8JsonWriter aWriter)
		{
			aWriter.WriteStartArray();
			foreach (JSONNode item in m_List)
				item.Write(aWriter);
			aWriter.WriteEndArray();
		}
	}
}
