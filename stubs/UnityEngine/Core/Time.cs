// Stand-in for the Unity engine: Time; each frame lasts a fixed step of 1/30 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 30f;
        // Kept in double so that long runs do not drift.
        internal static double s_time;
        static double s_realTime;
        static float s_timeScale = 1f;

        // Game time stands still at 0: deltaTime is 0 and WaitForSeconds and delayed destroys hold.
        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        public static float deltaTime { get { return Step * s_timeScale; } }

        public static float time { get { return (float)s_time; } }

        // Follows the frame clock too, so that runs are repeatable; timeScale does not affect it.
        public static float realtimeSinceStartup { get { return (float)s_realTime; } }

        public static int frameCount { get { return EngineLoop.FrameCount; } }

        internal static void Advance()
        {
            s_time += Step * s_timeScale;
            s_realTime += Step;
        }

        internal static void Reset()
        {
            s_time = 0.0;
            s_realTime = 0.0;
            s_timeScale = 1f;
        }
    }
}
