// Stand-in for MiniJSON, the JSON encoder that comes with the sharing kit: it hands on to
// System.Text.Json.
using System.Text.Json;

public static class MiniJSON
{
    public static string jsonEncode(object json) => JsonSerializer.Serialize(json);
}
