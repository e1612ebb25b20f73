// Replacement of the SimpleJSON library: a tree of JSON nodes that the scripts read, build and turn
// back into JSON text; the parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        public virtual JSONNode this[string key] => null;
        public virtual JSONNode this[int index] => null;
        public virtual int Count => 0;
        public virtual string Value => "";
        public int AsInt => int.TryParse(Value, out var v) ? v : 0;
        public bool AsBool => bool.TryParse(Value, out var v) && v;
        public JSONArray AsArray => this as JSONArray;
        public JSONClass AsObject => this as JSONClass;

        public static implicit operator string(JSONNode node) => node?.Value;

        public static JSONNode Parse(string json)
        {
            using var doc = JsonDocument.Parse(json);
            return From(doc.RootElement);
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONClass();
                    foreach (var p in e.EnumerateObject()) obj.Add(p.Name, From(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JSONArray();
                    foreach (var item in e.EnumerateArray()) arr.Add(From(item));
                    return arr;
                case JsonValueKind.String:
                    return new JSONData(e.GetString());
                default:
                    return new JSONData(e.GetRawText(), true);
            }
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => JSONNode.Parse(json);
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> items = new List<JSONNode>();
        public override JSONNode this[int index] => index >= 0 && index < items.Count ? items[index] : null;
        public override int Count => items.Count;
        public void Add(JSONNode item) => items.Add(item);
        public override string ToString() => "[" + string.Join(",", items) + "]";
    }

    public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
    {
        readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();
        public override JSONNode this[string key] => items.FirstOrDefault(p => p.Key == key).Value;
        public override int Count => items.Count;
        public void Add(string key, JSONNode item) => items.Add(new KeyValuePair<string, JSONNode>(key, item));
        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => "{" + string.Join(",", items.Select(p => JsonSerializer.Serialize(p.Key) + ":" + p.Value.ToString())) + "}";
    }

    public class JSONData : JSONNode
    {
        readonly string value;
        readonly bool raw;

        public JSONData(string value) { this.value = value; }
        public JSONData(int value) : this(value.ToString(), true) { }
        public JSONData(bool value) : this(value ? "true" : "false", true) { }
        internal JSONData(string value, bool raw) { this.value = value; this.raw = raw; }

        public override string Value => value;
        public override string ToString() => raw ? value : JsonSerializer.Serialize(value);
    }
}
