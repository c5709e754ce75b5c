// Stand-in for the JsonFx.Json package, handing on to System.Text.Json. A JSON object comes back as
// Dictionary<string, object>, nested ones too; numbers as long or double.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace JsonFx.Json
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string i_json)
		{
			using(JsonDocument doc = JsonDocument.Parse(i_json)) return (T)Convert(doc.RootElement);
		}

		static object Convert(JsonElement e)
		{
			switch(e.ValueKind)
			{
			case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
			case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToArray();
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}
	}

	public static class JsonWriter
	{
		public static string Serialize(object i_value) { return JsonSerializer.Serialize(i_value); }
	}
}
