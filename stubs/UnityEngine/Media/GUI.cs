// Stand-in for the Unity engine: GUI, immediate-mode controls that draw nothing.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
        }
    }
}
