// Stand-in for the JsonOrg JSON helper of Kii's push plugin: reads one JSON object through System.Text.Json.
using System.Text.Json;

namespace JsonOrg
{
    public class JsonObject
    {
        readonly JsonElement root;

        public JsonObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                root = document.RootElement.Clone();
            }
        }

        /// <summary>
        /// The member's value as text (a string as itself, another value as its JSON); fallback
        /// when the member is missing or null.
        /// </summary>
        public string OptString(string name, string fallback)
        {
            JsonElement value;
            if (!root.TryGetProperty(name, out value) || value.ValueKind == JsonValueKind.Null)
            {
                return fallback;
            }
            if (value.ValueKind == JsonValueKind.String)
            {
                return value.GetString();
            }
            return value.GetRawText();
        }
    }
}
