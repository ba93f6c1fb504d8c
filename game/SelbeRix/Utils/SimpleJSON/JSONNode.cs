using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SelbeRix.Utils.SimpleJSON
{
    /// <summary>
    /// SimpleJSON's node, read-only, over System.Text.Json's JsonNode. A missing key gives null.
    /// </summary>
    public class JSONNode
    {
        private readonly JsonNode _node;

        private JSONNode(JsonNode node)
        {
            _node = node;
        }

        /// <summary>The parsed text; null for the JSON literal null.</summary>
        public static JSONNode Parse(string json)
        {
            return Wrap(JsonNode.Parse(json));
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonObject obj = _node as JsonObject;
                JsonNode child;
                return obj != null && obj.TryGetPropertyValue(key, out child) ? Wrap(child) : null;
            }
        }

        /// <summary>An object's keys in order; none for any other node.</summary>
        public IEnumerable<string> Keys
        {
            get
            {
                JsonObject obj = _node as JsonObject;
                return obj == null ? Enumerable.Empty<string>() : obj.Select(pair => pair.Key);
            }
        }

        /// <summary>A string's text, or the JSON text of any other value (12, true, {...}).</summary>
        public string Value
        {
            get
            {
                return _node.GetValueKind() == JsonValueKind.String ? _node.GetValue<string>() : _node.ToJsonString();
            }
        }

        public override string ToString()
        {
            return _node.ToJsonString();
        }

        private static JSONNode Wrap(JsonNode node)
        {
            return node == null ? null : new JSONNode(node);
        }
    }
}
