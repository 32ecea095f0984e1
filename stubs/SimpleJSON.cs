// Stand-in for SimpleJSON (JSONNode, JSONArray, JSON): the members the game's scripts call, on top
// of System.Text.Json, which does all parsing and writing. A child read from a node writes back
// into it, so node["Block"].AsInt++ changes the tree in place.
using System.Collections;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode : IEnumerable
    {
        JsonNode value;
        readonly JSONNode owner;
        readonly string key;
        readonly int index;

        internal JSONNode(JsonNode value, JSONNode owner = null, string key = null, int index = -1)
        {
            this.value = value;
            this.owner = owner;
            this.key = key;
            this.index = index;
        }

        /// <summary>Null or empty text gives an empty node that enumerates nothing.</summary>
        public static JSONNode Parse(string text)
        {
            return new JSONNode(string.IsNullOrEmpty(text) ? null : JsonNode.Parse(text));
        }

        public JSONNode this[string name]
        {
            get { return new JSONNode((value as JsonObject)?[name], this, name); }
        }

        public JSONNode this[int i]
        {
            get
            {
                JsonArray a = value as JsonArray;
                return new JSONNode(a != null && i >= 0 && i < a.Count ? a[i] : null, this, null, i);
            }
        }

        public int Count
        {
            get { return value is JsonArray a ? a.Count : value is JsonObject o ? o.Count : 0; }
        }

        public string Value
        {
            get
            {
                if (value is JsonValue v && v.TryGetValue(out string s)) return s;
                return value == null ? "" : value.ToJsonString();
            }
        }

        public int AsInt
        {
            get
            {
                if (value is JsonValue v)
                {
                    if (v.TryGetValue(out int i)) return i;
                    if (v.TryGetValue(out double d)) return (int)d;
                    int.TryParse(Value, out i);
                    return i;
                }
                return 0;
            }
            set { Set(JsonValue.Create(value)); }
        }

        void Set(JsonNode v)
        {
            value = v;
            if (owner?.value is JsonObject o) o[key] = v;
            else if (owner?.value is JsonArray a) a[index] = v;
        }

        public void Add(JSONNode item)
        {
            if (value == null) Set(new JsonArray());
            ((JsonArray)value).Add(item?.value?.DeepClone());
        }

        public IEnumerator GetEnumerator()
        {
            if (value is JsonArray a)
                for (int i = 0; i < a.Count; i++) yield return this[i];
            else if (value is JsonObject o)
                foreach (var pair in o) yield return this[pair.Key];
        }

        public override string ToString() { return value == null ? "" : value.ToJsonString(); }

        public static implicit operator string(JSONNode n) { return ReferenceEquals(n, null) || n.value == null ? null : n.Value; }
        public static implicit operator JSONNode(string s) { return s == null ? null : new JSONNode(JsonValue.Create(s)); }

        /// <summary>Compares the node's text with a string.</summary>
        public static bool operator ==(JSONNode a, string b) { return (string)a == b; }
        public static bool operator !=(JSONNode a, string b) { return !(a == b); }
    }

    public class JSONArray : JSONNode
    {
        public JSONArray() : base(new JsonArray()) { }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text) { return JSONNode.Parse(text); }
    }
}
