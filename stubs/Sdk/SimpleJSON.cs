// Replacement for SimpleJSON: a small JSON tree that really parses and writes JSON. As the original
// library does, reading a missing key or index gives an empty node (Value "", AsInt 0, Count 0).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// One JSON value. A fresh node is empty; Add with a key makes it an object. Scalars keep their
    /// text (numbers as written, true/false, null).
    /// </summary>
    public class JSONNode
    {
        protected enum Kind { Empty, String, Number, Bool, Null, Array, Object }

        protected Kind kind;
        string text = "";
        readonly List<KeyValuePair<string, JSONNode>> children = new List<KeyValuePair<string, JSONNode>>();

        public JSONNode()
        {
        }

        protected JSONNode(Kind kind, string text)
        {
            this.kind = kind;
            this.text = text ?? "";
        }

        /// <summary>The text of a string, number, bool or null; "" for an array, an object or an empty node.</summary>
        public string Value => kind == Kind.Array || kind == Kind.Object ? "" : text;

        /// <summary>The number in Value, whole part; 0 when Value is not a number.</summary>
        public int AsInt
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
        }

        public int Count => children.Count;

        public JSONNode this[int index] =>
            index >= 0 && index < children.Count ? children[index].Value : new JSONNode();

        public JSONNode this[string key]
        {
            get
            {
                int i = IndexOf(key);
                return i >= 0 ? children[i].Value : new JSONNode();
            }
        }

        /// <summary>
        /// Adds a member; an empty node becomes an object. An existing key is replaced. A string,
        /// number, bool or null takes nothing.
        /// </summary>
        public void Add(string key, JSONNode item)
        {
            if (kind == Kind.Empty) kind = Kind.Object;
            if (kind != Kind.Object && kind != Kind.Array) return;
            item = item ?? new JSONNode(Kind.Null, "null");
            int i = key == null ? -1 : IndexOf(key);
            if (i >= 0) children[i] = new KeyValuePair<string, JSONNode>(key, item);
            else children.Add(new KeyValuePair<string, JSONNode>(key, item));
        }

        /// <summary>Adds an element; an empty node becomes an array.</summary>
        public void Add(JSONNode item)
        {
            if (kind == Kind.Empty) kind = Kind.Array;
            Add(null, item);
        }

        int IndexOf(string key)
        {
            if (kind != Kind.Object) return -1;
            return children.FindIndex(c => c.Key == key);
        }

        public static implicit operator string(JSONNode node)
        {
            return node?.Value;
        }

        public static implicit operator JSONNode(string s)
        {
            return s == null ? new JSONNode(Kind.Null, "null") : new JSONNode(Kind.String, s);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        void Write(StringBuilder sb)
        {
            switch (kind)
            {
                case Kind.Number:
                case Kind.Bool:
                case Kind.Null:
                    sb.Append(text);
                    break;
                case Kind.Array:
                    sb.Append('[');
                    for (int i = 0; i < children.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        children[i].Value.Write(sb);
                    }
                    sb.Append(']');
                    break;
                case Kind.Object:
                    sb.Append('{');
                    for (int i = 0; i < children.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        WriteString(sb, children[i].Key ?? "");
                        sb.Append(':');
                        children[i].Value.Write(sb);
                    }
                    sb.Append('}');
                    break;
                default:
                    WriteString(sb, text);
                    break;
            }
        }

        static readonly JsonSerializerOptions writeOptions =
            new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append(JsonSerializer.Serialize(s, writeOptions));
        }

        /// <summary>Reads JSON text; empty or blank text gives an empty node, malformed text throws.</summary>
        public static JSONNode Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return new JSONNode();
            var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (var doc = JsonDocument.Parse(json, options))
            {
                return From(doc.RootElement);
            }
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONObject();
                    foreach (var p in e.EnumerateObject()) obj.Add(p.Name, From(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JSONArray();
                    foreach (var item in e.EnumerateArray()) arr.Add(From(item));
                    return arr;
                case JsonValueKind.String:
                    return new JSONNode(Kind.String, e.GetString());
                case JsonValueKind.Number:
                    return new JSONNode(Kind.Number, e.GetRawText());
                case JsonValueKind.True:
                    return new JSONNode(Kind.Bool, "true");
                case JsonValueKind.False:
                    return new JSONNode(Kind.Bool, "false");
                default:
                    return new JSONNode(Kind.Null, "null");
            }
        }
    }

    public class JSONArray : JSONNode
    {
        public JSONArray() : base(Kind.Array, "")
        {
        }
    }

    public class JSONObject : JSONNode
    {
        public JSONObject() : base(Kind.Object, "")
        {
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string json)
        {
            return JSONNode.Parse(json);
        }
    }
}
