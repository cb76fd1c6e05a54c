// Stands in for LitJson (LitJson.JsonMapper): ToObject reads JSON text into a JsonData tree (numbers as LitJson
// keeps them: int where it fits, else long, a fraction or exponent as double). System.Text.Json does the parsing;
// text that is not JSON throws its JsonException.
using System.Text.Json;

namespace LitJson
{
    public class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return Read(doc.RootElement);
        }

        static JsonData Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonData obj = new JsonData(JsonType.Object, null);
                    foreach (JsonProperty p in e.EnumerateObject()) obj.Add(p.Name, Read(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    JsonData array = new JsonData(JsonType.Array, null);
                    foreach (JsonElement item in e.EnumerateArray()) array.Add(Read(item));
                    return array;
                case JsonValueKind.String: return new JsonData(JsonType.String, e.GetString());
                case JsonValueKind.Number:
                    int i;
                    long l;
                    if (e.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
                    {
                        if (e.TryGetInt32(out i)) return new JsonData(JsonType.Int, i);
                        if (e.TryGetInt64(out l)) return new JsonData(JsonType.Long, l);
                    }
                    return new JsonData(JsonType.Double, e.GetDouble());
                case JsonValueKind.True: return new JsonData(JsonType.Boolean, true);
                case JsonValueKind.False: return new JsonData(JsonType.Boolean, false);
                default: return null;
            }
        }
    }
}
