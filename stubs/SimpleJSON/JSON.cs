// Stand-in for SimpleJSON's JSON entry point: reads JSON text into nodes; text that is not JSON throws.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return Read(doc.RootElement);
		}

		private static JSONNode Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				JSONClass obj = new JSONClass();
				foreach (JsonProperty p in e.EnumerateObject()) obj.Add(p.Name, Read(p.Value));
				return obj;
			case JsonValueKind.Array:
				JSONArray arr = new JSONArray();
				foreach (JsonElement item in e.EnumerateArray()) arr.items.Add(Read(item));
				return arr;
			case JsonValueKind.String:
				return new JSONData(e.GetString());
			case JsonValueKind.Null:
				return new JSONData("", "null");
			default:
				// Classic SimpleJSON writes numbers and booleans back quoted; here they keep their
				// raw text.
				return new JSONData(e.GetRawText(), e.GetRawText());
			}
		}
	}
}
