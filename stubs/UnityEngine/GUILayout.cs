// Stand-in for Unity's immediate-mode GUI: layout does nothing; labels and buttons are written to Engine.Drawn.
namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
        public string name = "";
    }

    public class GUILayoutOption
    {
    }

    public struct Rect
    {
        /// <summary>
        /// The arguments are dropped, unlike Unity's Rect, which stores the position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void Space(float pixels) { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            // The style and options are ignored; only the text is recorded.
            Engine.Drawn.Add(text);
        }

        // An empty text shows the style's name; true once when Engine.Click named the button.
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            string label = text == "" ? style.name : text;
            Engine.Drawn.Add("[" + label + "]");
            if (Engine.clicked != label)
            {
                return false;
            }
            Engine.clicked = null;
            return true;
        }
    }
}
