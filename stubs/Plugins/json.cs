// Stand-in for the small JSON reader plug-in, handing the parsing to System.Text.Json.
using System.Text.Json;

public class json
{
	readonly JsonElement e;

	json (JsonElement e) { this.e = e; }

	public static json fromString (string text) { return new json(JsonDocument.Parse(text).RootElement.Clone()); }

	public json _get (string key)
	{
		return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out var v) ? new json(v) : null;
	}

	public string toString () { return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText(); }
}
