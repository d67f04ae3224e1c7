// Stand-in for the Unity engine: Screen, the size of a window that is never shown.
namespace UnityEngine
{
    public static class Screen
    {
        static int s_width = 1280;
        static int s_height = 720;

        public static int width { get { return s_width; } }

        public static int height { get { return s_height; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_width = width;
            s_height = height;
        }
    }
}
