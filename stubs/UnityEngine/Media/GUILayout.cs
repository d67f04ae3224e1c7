// Stand-in for the Unity engine: GUILayout, laid-out controls that draw nothing and are never clicked.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text)
        {
        }

        public static bool Button(string text)
        {
            return false;
        }
    }
}
