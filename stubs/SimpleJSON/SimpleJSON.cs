// Stand-in for SimpleJSON: JSON.Parse reads JSON text (with System.Text.Json) into a tree of JSONNode:
// JSONClass (object), JSONArray (array) and JSONData (a string, number or true/false, kept as its text).
// A node is read with the [key] and [index] indexers, Count, and its text through the implicit string
// conversion; a missing key or index, or a JSON null, reads as null. ToString() writes the node back as JSON.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        public virtual JSONNode this[int index] => null;
        public virtual JSONNode this[string key] => null;
        public virtual int Count => 0;
        public virtual string Value => "";

        public static implicit operator string(JSONNode node) => node?.Value;

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal abstract void Write(StringBuilder sb);

        static readonly JsonSerializerOptions quoting = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        internal static string Quote(string text) => JsonSerializer.Serialize(text, quoting);

        internal static void Write(StringBuilder sb, JSONNode node)
        {
            if (node == null) sb.Append("null");
            else node.Write(sb);
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> list = new List<JSONNode>();

        /// <summary>
        /// An index outside the list gives null in this stub, unlike SimpleJSON, which gives a
        /// placeholder node there that compares equal to null.
        /// </summary>
        public override JSONNode this[int index] => index >= 0 && index < list.Count ? list[index] : null;
        public override int Count => list.Count;
        internal void Add(JSONNode node) => list.Add(node);

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                Write(sb, list[i]);
            }
            sb.Append(']');
        }
    }

    public class JSONClass : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> pairs = new List<KeyValuePair<string, JSONNode>>();

        /// <summary>
        /// A key that is not present gives null in this stub, unlike SimpleJSON, which gives a
        /// placeholder node that compares equal to null and adds the key to the object when a value
        /// is assigned through it.
        /// </summary>
        public override JSONNode this[string key] => pairs.LastOrDefault(p => p.Key == key).Value;
        public override JSONNode this[int index] => index >= 0 && index < pairs.Count ? pairs[index].Value : null;
        public override int Count => pairs.Count;
        internal void Add(string key, JSONNode node)
        {
            pairs.RemoveAll(p => p.Key == key);
            pairs.Add(new KeyValuePair<string, JSONNode>(key, node));
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < pairs.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append(Quote(pairs[i].Key)).Append(':');
                Write(sb, pairs[i].Value);
            }
            sb.Append('}');
        }
    }

    public class JSONData : JSONNode
    {
        readonly string value;
        readonly bool isString;

        internal JSONData(string value, bool isString)
        {
            this.value = value;
            this.isString = isString;
        }

        public override string Value => value;

        internal override void Write(StringBuilder sb) => sb.Append(isString ? Quote(value) : value);
    }

    public static class JSON
    {
        static readonly JsonDocumentOptions options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON, options))
                return Read(document.RootElement);
        }

        static JSONNode Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONClass();
                    foreach (JsonProperty p in element.EnumerateObject()) obj.Add(p.Name, Read(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    var array = new JSONArray();
                    foreach (JsonElement e in element.EnumerateArray()) array.Add(Read(e));
                    return array;
                case JsonValueKind.String:
                    return new JSONData(element.GetString(), true);
                case JsonValueKind.Null:
                    return null;
                default:
                    return new JSONData(element.GetRawText(), false);
            }
        }
    }
}
