// Stand-in for Kii Cloud's storage side: a local store kept as JSON files under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace KiiCorp.Cloud.Storage
{
    /// <summary>
    /// Reads and writes one JSON file per kind of record (users, bucket objects, analytics
    /// events) under Application.persistentDataPath. Each call reads the file anew, so data
    /// written by an earlier run is seen.
    /// </summary>
    internal static class KiiStore
    {
        public static List<Dictionary<string, object>> Load(string fileName)
        {
            string path = PathOf(fileName);
            List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();
            if (!File.Exists(path))
            {
                return records;
            }
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonElement item in document.RootElement.EnumerateArray())
                {
                    records.Add((Dictionary<string, object>)ToObject(item));
                }
            }
            return records;
        }

        public static void Save(string fileName, List<Dictionary<string, object>> records)
        {
            File.WriteAllText(PathOf(fileName), JsonSerializer.Serialize(records, new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>
        /// Whether two values hold the same JSON value, so a value read back from the file
        /// matches the one that was saved (an int saved as 5 is read back as a long).
        /// </summary>
        public static bool SameValue(object a, object b)
        {
            return JsonSerializer.Serialize(a) == JsonSerializer.Serialize(b);
        }

        static string PathOf(string fileName)
        {
            return Path.Combine(UnityEngine.Application.persistentDataPath, fileName);
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        dict[property.Name] = ToObject(property.Value);
                    }
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    if (element.TryGetInt64(out whole))
                    {
                        return whole;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
