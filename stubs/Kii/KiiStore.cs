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
            foreach (object item in (List<object>)Facebook.MiniJSON.Json.Deserialize(File.ReadAllText(path)))
            {
                records.Add((Dictionary<string, object>)item);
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
    }
}
