// Stand-in for the SimpleJSON parser, handing on to System.Text.Json: a missing key or index gives a node
// that converts to a null string, and a value converts to its text.
using System.Text.Json;

namespace SimpleJSON {
	public class JSONNode {
		readonly JsonElement? element;
		public JSONNode(JsonElement? element) { this.element = element; }

		public JSONNode this[int index] => element?.ValueKind == JsonValueKind.Array && index < element.Value.GetArrayLength()
			? new JSONNode(element.Value[index]) : new JSONNode(null);
		public JSONNode this[string key] => element?.ValueKind == JsonValueKind.Object && element.Value.TryGetProperty(key, out var v)
			? new JSONNode(v) : new JSONNode(null);
		public int Count => element?.ValueKind == JsonValueKind.Array ? element.Value.GetArrayLength() : 0;

		public static implicit operator string(JSONNode node) => node.element switch {
			null => null,
			{ ValueKind: JsonValueKind.String } e => e.GetString(),
			{ ValueKind: JsonValueKind.Null } => null,
			JsonElement e => e.GetRawText()
		};
	}

	public static class JSON {
		public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement.Clone());
	}
}
