// Stand-in for the Unity engine: GUILayout, laid-out controls that draw nothing. Each OnGUI lays its
// controls out top to bottom from the screen's top-left corner, one row each; a button reports a
// press when the left mouse button goes down inside its rect.
namespace UnityEngine
{
    public static class GUILayout
    {
        const float RowHeight = 20f, Spacing = 4f, CharWidth = 7f, Padding = 8f;
        static float s_nextY;

        // Called before each OnGUI: its layout starts again at the top.
        internal static void Begin()
        {
            s_nextY = 0f;
        }

        public static void Label(string text)
        {
            Next(text);
        }

        public static bool Button(string text)
        {
            Rect r = Next(text);
            Vector3 mouse = Input.mousePosition;
            float x = mouse.x, y = Screen.height - mouse.y;
            return Input.GetMouseButtonDown(0) && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
        }

        static Rect Next(string text)
        {
            Rect r = new Rect(0f, s_nextY, text.Length * CharWidth + 2 * Padding, RowHeight);
            s_nextY += RowHeight + Spacing;
            return r;
        }
    }
}
