// Stand-in for the MiniJSON parser that ships with the Facebook SDK: Deserialize gives what MiniJSON
// gives (Dictionary<string, object>, List<object>, string, long, double, bool or null); the parsing is
// System.Text.Json's.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using(JsonDocument document = JsonDocument.Parse(json))
				return Value(document.RootElement);
		}

		static object Value(JsonElement e)
		{
			switch(e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> members = new Dictionary<string, object>();
					foreach(JsonProperty p in e.EnumerateObject())
						members[p.Name] = Value(p.Value);
					return members;
				case JsonValueKind.Array:
					List<object> items = new List<object>();
					foreach(JsonElement item in e.EnumerateArray())
						items.Add(Value(item));
					return items;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long n;
					return e.TryGetInt64(out n) ? n : (object)e.GetDouble();
				case JsonValueKind.True:
				case JsonValueKind.False:
					return e.GetBoolean();
				default:
					return null;
			}
		}
	}
}
