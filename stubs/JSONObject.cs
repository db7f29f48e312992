// Stand-in for the JSON library's JSONObject; hands parsing to System.Text.Json.
using System.Text.Json;

public class JSONObject
{
    readonly JsonElement element;

    public JSONObject(string text)
    {
        try
        {
            using (var doc = JsonDocument.Parse((text ?? string.Empty).TrimEnd('\r')))
                element = doc.RootElement.Clone();
        }
        catch (JsonException)
        {
            using (var doc = JsonDocument.Parse("{}"))
                element = doc.RootElement.Clone();
        }
    }

    JSONObject(JsonElement element) { this.element = element; }

    public bool HasField(string name) =>
        element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out _);

    public JSONObject GetField(string name) =>
        element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out var value)
            ? new JSONObject(value) : null;

    public override string ToString() => element.GetRawText();
}
