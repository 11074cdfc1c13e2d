// Stand-in for SimpleJSON: the members the scripts call (JSON.Parse / JSONNode.Parse, indexers by key
// and index, Value, Count, AsInt, ToString). Parsing is handed on to System.Text.Json; the tree is
// built from its JsonDocument. A missing key or index gives an empty node: its Value is "", AsInt is 0,
// indexing it gives empty nodes again, and it compares equal to null, as in SimpleJSON.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[string aKey] { get { return new JSONNode(); } }
		public virtual JSONNode this[int aIndex] { get { return new JSONNode(); } }
		public virtual string Value { get { return ""; } }
		public virtual int Count { get { return 0; } }

		public int AsInt {
			get {
				int v;
				return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
			}
		}

		// Leaves give their text unquoted, as the scripts' int.Parse(node.ToString()) needs.
		public override string ToString()
		{
			return Value;
		}

		// Only the empty node of a missing key or index equals null.
		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null && (object)a != null && a.GetType() == typeof(JSONNode))
				return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON))
			{
				return From(doc.RootElement);
			}
		}

		static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				JSONClass c = new JSONClass();
				foreach (JsonProperty p in e.EnumerateObject())
					c.dict[p.Name] = From(p.Value);
				return c;
			case JsonValueKind.Array:
				JSONArray a = new JSONArray();
				foreach (JsonElement item in e.EnumerateArray())
					a.list.Add(From(item));
				return a;
			case JsonValueKind.String:
				return new JSONData(e.GetString());
			default:
				// Numbers as written, true/false, null.
				return new JSONData(e.GetRawText());
			}
		}
	}

	public class JSONClass : JSONNode
	{
		internal Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey] {
			get {
				JSONNode n;
				return dict.TryGetValue(aKey, out n) ? n : new JSONNode();
			}
		}

		// A field by its place in the text, as send.postLogIn reads the sign-in reply's uid.
		public override JSONNode this[int aIndex] {
			get {
				if (aIndex < 0 || aIndex >= dict.Count)
					return new JSONNode();
				return dict.Values.ElementAt(aIndex);
			}
		}

		public override int Count { get { return dict.Count; } }
	}

	public class JSONArray : JSONNode
	{
		internal List<JSONNode> list = new List<JSONNode>();

		public override JSONNode this[int aIndex] {
			get {
				if (aIndex < 0 || aIndex >= list.Count)
					return new JSONNode();
				return list[aIndex];
			}
		}

		public override int Count { get { return list.Count; } }
	}

	public class JSONData : JSONNode
	{
		string data;

		public JSONData(string aData)
		{
			data = aData;
		}

		public override string Value { get { return data; } }
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
