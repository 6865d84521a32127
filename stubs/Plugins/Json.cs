// Stand-ins for the LitJson library (JsonMapper) and the JSONObject script, handing on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj); }
        public static T ToObject<T>(string json) { return JsonSerializer.Deserialize<T>(json); }
    }
}

public class JSONObject
{
    readonly JsonElement element;

    public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement)
    {
    }

    JSONObject(JsonElement element) { this.element = element; }

    /// <summary>The items of an array; null for anything else, a JSON null among them.</summary>
    public List<JSONObject> list
    {
        get { return element.ValueKind == JsonValueKind.Array ? element.EnumerateArray().Select(e => new JSONObject(e)).ToList() : null; }
    }

    public JSONObject this[string key] { get { return new JSONObject(element.GetProperty(key)); } }
    public string str { get { return element.ValueKind == JsonValueKind.String ? element.GetString() : null; } }
    public float n { get { return element.ValueKind == JsonValueKind.Number ? element.GetSingle() : 0; } }
}
