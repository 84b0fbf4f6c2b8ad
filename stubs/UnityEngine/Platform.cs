// Stand-in for Unity's engine (UnityEngine): input, screen, logging, storage and resources. The
// host program sets the input and screen state; storage lives in a folder on this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Input state for the current frame, set by the host.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];

        /// <summary>
        /// Buttons pressed and released this frame.
        /// </summary>
        public static readonly HashSet<int> MouseButtonsPressed = new HashSet<int>();
        public static readonly HashSet<int> MouseButtonsReleased = new HashSet<int>();

        public static bool GetMouseButtonDown(int button)
        {
            return MouseButtonsPressed.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return MouseButtonsReleased.Contains(button);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void Log(object message, Object context)
        {
            Console.WriteLine(message);
        }

        public static void DebugBreak()
        {
            if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();
        }
    }

    public static class Application
    {
        /// <summary>
        /// The folder named by the PERSISTENT_DATA_PATH environment variable, else
        /// "PersistentData" under the working directory.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>
    /// Key/value settings kept in memory and written to playerprefs.txt under
    /// persistentDataPath on every change, one "key=type:value" line each.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = new Dictionary<string, string>();
                    loadedFrom = path;
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                                values[Uri.UnescapeDataString(line.Substring(0, split))] = Uri.UnescapeDataString(line.Substring(split + 1));
                        }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? Core.Convert.ToInt(value, 0) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Text assets shipped in the Resources folder beside the assembly, by name without extension.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, path + ".*").FirstOrDefault()
                : null;
            if (file == null || type != typeof(TextAsset))
                return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
