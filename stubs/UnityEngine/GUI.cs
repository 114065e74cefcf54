// Stand-in for the Unity engine (not Unity): immediate-mode GUI. Each frame's controls are recorded in
// order; the control the host clicked answers true, and the first text field takes the host's typing.
namespace UnityEngine
{
    public class GUIStyle
    {
        public RectOffset padding { get; } = new RectOffset();
        public int fontSize { get; set; }
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    public static class GUI
    {
        public static void Box(Rect position, string text)
        {
            Host.record("Box", text);
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Host.record("Box", text);
        }

        public static void Label(Rect position, string text)
        {
            Host.record("Label", text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Host.record("Label", text);
        }

        public static bool Button(Rect position, string text)
        {
            return Host.record("Button", text) == Host.clicked;
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Button(position, text);
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            Host.record("TextField", text);
            // The host's typing replaces the whole text, cut to maxLength. Unity's TextField
            // instead edits the text at a cursor from real keystrokes.
            if (Host.typed == null)
                return text;
            string typed = Host.typed.Length > maxLength ? Host.typed.Substring(0, maxLength) : Host.typed;
            Host.typed = null;
            return typed;
        }

        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            return TextField(position, text, maxLength);
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            // Returns the scroll position unchanged, unlike Unity, where the returned position
            // follows the user's scrolling.
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        // Each cell is recorded as a control of its own; clicking one selects it.
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            for (int i = 0; i < texts.Length; i++)
                if (Host.record("Cell " + i, texts[i]) == Host.clicked)
                    selected = i;
            return selected;
        }

        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
        {
            return SelectionGrid(position, selected, texts, xCount);
        }

        public static int SelectionGrid(Rect position, int selected, Texture[] images, int xCount, GUIStyle style)
        {
            return SelectionGrid(position, selected, System.Array.ConvertAll(images, t => t ? t.name : null), xCount);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Host.record("Texture", image ? image.name : null);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            DrawTexture(position, image);
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style)
        {
            Host.record("Label", text);
        }
    }
}
