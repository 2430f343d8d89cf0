// Stand-in for SimpleJSON, as AVScoreboards reads the scoreboard replies, over System.Text.Json:
// objects index by key, arrays (JSONArray) by position; a missing key or index gives an empty node whose Value is "".
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return JSONNode.From(doc.RootElement);
		}
	}

	public class JSONNode
	{
		Dictionary<string, JSONNode> m_Fields;
		string m_Value = "";

		public string Value { get { return m_Value; } }

		public virtual int Count { get { return m_Fields != null ? m_Fields.Count : 0; } }

		public JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				// A missing key gives a plain empty node here, which is not equal to null, unlike
				// SimpleJSON's lazy node, which compares equal to null.
				return m_Fields != null && m_Fields.TryGetValue(key, out node) ? node : new JSONNode();
			}
		}

		public virtual JSONNode this[int index] { get { return new JSONNode(); } }

		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.m_Value;
		}

		internal static JSONNode From(JsonElement e)
		{
			JSONNode node;
			if (e.ValueKind == JsonValueKind.Array)
			{
				JSONArray array = new JSONArray();
				foreach (JsonElement item in e.EnumerateArray())
					array.m_Items.Add(From(item));
				node = array;
			}
			else
			{
				// A JSON null keeps Value "" here, where SimpleJSON's null node gives "null".
				node = new JSONNode();
				if (e.ValueKind == JsonValueKind.Object)
				{
					node.m_Fields = new Dictionary<string, JSONNode>();
					foreach (JsonProperty p in e.EnumerateObject())
						node.m_Fields[p.Name] = From(p.Value);
				}
				else if (e.ValueKind == JsonValueKind.String)
					node.m_Value = e.GetString();
				else if (e.ValueKind != JsonValueKind.Null)
					node.m_Value = e.GetRawText();
			}
			return node;
		}
	}

	public class JSONArray : JSONNode
	{
		internal List<JSONNode> m_Items = new List<JSONNode>();

		public override int Count { get { return m_Items.Count; } }

		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < m_Items.Count ? m_Items[index] : new JSONNode(); }
		}
	}
}
