// Stand-in for Unity's engine (UnityEngine): the immediate-mode GUI draws nothing and is never
// clicked.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
    }

    public class RectOffset
    {
        public RectOffset(int left, int right, int top, int bottom)
        {
        }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public RectOffset padding { get; set; }
        public bool stretchWidth { get; set; }
        public bool stretchHeight { get; set; }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
        }

        /// <summary>
        /// Never true in this stub, unlike Unity, which returns true when the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }

    public static class GUILayout
    {
        public static GUILayoutOption MinHeight(float minHeight)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption MaxWidth(float maxWidth)
        {
            return new GUILayoutOption();
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return false;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
        }

        /// <summary>
        /// Gives back text unchanged, whereas Unity returns what the user typed.
        /// </summary>
        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return text;
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }
    }
}
