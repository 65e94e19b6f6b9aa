// Stand-in for the SimpleJSON plug-in: JSON.Parse, reading the text with System.Text.Json into SimpleJSON nodes.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Returns null for empty or malformed text, so callers take their "null" branch.
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				{
					return ToNode(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				// SimpleJSON's own parser throws on unbalanced quotes or brackets; this stub
				// returns null.
				return null;
			}
		}

		static JSONNode ToNode(JsonElement aElement)
		{
			switch (aElement.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty property in aElement.EnumerateObject())
						obj.Add(property.Name, ToNode(property.Value));
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in aElement.EnumerateArray())
						array.Add(ToNode(item));
					return array;
				case JsonValueKind.String:
					return new JSONData(aElement.GetString(), true);
				default:
					// numbers, true, false and null keep their literal text ("12", "1.50", "true", "null")
					return new JSONData(aElement.GetRawText(), false);
			}
		}
	}
}
