// Stand-in for the SimpleJSON plug-in: a JSON object node, its keys in the order they were read.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONClass : JSONNode
	{
		private OrderedDictionary<string, JSONNode> m_Dict = new OrderedDictionary<string, JSONNode>();

		/// <summary>
		/// Read-only, unlike SimpleJSON's, which also sets keys; here only a lazy node's Value adds
		/// one.
		/// </summary>
		public override JSONNode this[string aKey]
		{
			get
			{
				JSONNode node;
				if (m_Dict.TryGetValue(aKey, out node))
					return node;
				return new JSONLazyCreator(this, aKey);
			}
		}

		public override int Count
		{
			get { return m_Dict.Count; }
		}

		public override IEnumerable<string> Keys
		{
			get { return new List<string>(m_Dict.Keys); }
		}

		internal void Add(string aKey, JSONNode aItem)
		{
			m_Dict[aKey] = aItem;
		}

		internal override void Write(Utf8JsonWriter aWriter)
		{
			aWriter.WriteStartObject();
			foreach (KeyValuePair<string, JSONNode> pair in m_Dict)
			{
				aWriter.WritePropertyName(pair.Key);
				pair.Value.Write(aWriter);
			}
			aWriter.WriteEndObject();
		}
	}
}
