// Stand-in for Unity's engine (UnityEngine): input, screen and device state (set by the host),
// logging, storage, resources, web forms and Android calls. Storage lives in a folder on this
// machine; Android calls reach nothing.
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

    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        O = 111,
    }

    /// <summary>
    /// Input state for the current frame, set by the host.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        /// <summary>
        /// Mouse buttons and keys held, pressed this frame and released this frame.
        /// </summary>
        public static readonly HashSet<int> MouseButtonsPressed = new HashSet<int>();
        public static readonly HashSet<int> MouseButtonsReleased = new HashSet<int>();
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysPressed = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysReleased = new HashSet<KeyCode>();

        public static bool GetMouseButtonDown(int button)
        {
            return MouseButtonsPressed.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return MouseButtonsReleased.Contains(button);
        }

        public static bool GetKey(KeyCode key)
        {
            return KeysHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return KeysPressed.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return KeysReleased.Contains(key);
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        Landscape = 3,
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = Environment.MachineName;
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

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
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

        public static int loadedLevel
        {
            get { return Engine.LoadedLevel; }
        }

        /// <summary>
        /// At the end of this frame the scene is destroyed and the host builds the level.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.RequestLevel(index);
        }

        /// <summary>
        /// At the end of this frame the scripts get OnApplicationQuit and the loop ends.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>
    /// Key/value settings kept in memory and written to playerprefs.txt under
    /// persistentDataPath on every change, one escaped "key=value" line each. A missing number
    /// reads 0 and a missing string "".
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
            return Core.Convert.ToInt(GetString(key), 0);
        }

        public static float GetFloat(string key)
        {
            return Core.Convert.ToFloat(GetString(key), 0);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value ?? "")));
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

    /// <summary>
    /// The fields of a web form post.
    /// </summary>
    public class WWWForm
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public void AddField(string fieldName, string value)
        {
            fields[fieldName] = value;
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            fields[fieldName] = contents;
        }
    }

    /// <summary>
    /// There is no Java runtime here: calls reach nothing and answer nothing.
    /// </summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
