// Stand-in for the Unity 4 engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, GUISkin). Nothing is
// drawn and nothing is clicked: buttons answer false, toggles and scroll views give back what they were given.
namespace UnityEngine
{
    public class GUIContent
    {
        public GUIContent(string text) { this.text = text; }

        public string text { get; private set; } = "";
    }

    public class GUIStyle
    {
        public Font font { get; set; }
        public int fontSize { get; set; }

        // No font is rasterised: a line of text is measured at 0.6 of the font size per character (13 by default).
        public Vector2 CalcSize(GUIContent content)
        {
            float size = fontSize > 0 ? fontSize : 13f;
            string text = content != null && content.text != null ? content.text : "";
            return new Vector2(text.Length * size * 0.6f, size * 1.2f);
        }
    }

    public sealed class GUISkin : Object
    {
        public Font font { get; set; }
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle toggle { get; set; } = new GUIStyle();
    }

    // A layout option; nothing is laid out.
    public sealed class GUILayoutOption { }

    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color contentColor { get; set; } = Color.white;

        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Toggle(Rect position, bool value, string text) { return value; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }

        public static void Label(string text, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
    }
}
