// Stand-in for the Unity engine: Time; each frame lasts a fixed step of 1/30 s.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 30f;
        // Kept in double so that long runs do not drift.
        internal static double s_time;

        public static float deltaTime { get { return Step; } }

        public static float time { get { return (float)s_time; } }

        // Follows the frame clock too, so that runs are repeatable.
        public static float realtimeSinceStartup { get { return (float)s_time; } }

        public static int frameCount { get { return EngineLoop.FrameCount; } }

        internal static void Advance()
        {
            s_time += Step;
        }

        internal static void Reset()
        {
            s_time = 0.0;
        }
    }
}
