// Stand-in for SimpleJSON: a JSON node with a key indexer, Add, Keys, Value, AsInt and ToString,
// handing the parsing and writing to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;
        JSONNode(JsonNode node) { this.node = node; }

        /// <summary>
        /// A missing key gives a node wrapping null. It reads as empty but, unlike SimpleJSON's
        /// lazy creator, cannot be added to.
        /// </summary>
        public JSONNode this[string key] => new JSONNode(node is JsonObject o ? o[key] : null);
        public IEnumerable<JSONNode> Keys => node is JsonObject o ? o.Select(p => (JSONNode)p.Key).ToList() : new List<JSONNode>();

        public string Value => node == null ? "" : node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
        public int AsInt => int.TryParse(Value, out var i) ? i : 0;

        public void Add(string key, JSONNode item) => node.AsObject()[key] = item.node?.Parent == null ? item.node : item.node.DeepClone();

        public static implicit operator JSONNode(string s) => new JSONNode(JsonValue.Create(s));
        public override string ToString() => node?.ToJsonString() ?? "";
        internal static JSONNode From(string json) => new JSONNode(JsonNode.Parse(json));
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => JSONNode.From(json);
    }
}
