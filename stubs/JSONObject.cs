// Replacement for the JSONObject library: the members SettingDialog calls. Parsing is handed to
// System.Text.Json; the depth and the two flags of the constructor are not used.
using System.Text.Json;

public class JSONObject
{
    private readonly JsonElement element;

    public JSONObject(string json, int depth, bool firstFlag, bool secondFlag)
    {
        element = JsonDocument.Parse(json).RootElement;
    }

    private JSONObject(JsonElement element)
    {
        this.element = element;
    }

    public bool HasField(string name)
    {
        JsonElement field;
        return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out field);
    }

    public JSONObject this[string name]
    {
        get { return new JSONObject(element.GetProperty(name)); }
    }

    // The value's JSON text: a string keeps its quotes.
    public override string ToString()
    {
        return element.GetRawText();
    }
}
