// Stand-in for the Unity engine: Input, answering with the keys, mouse and axes the host set.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        // Key presses and releases, each with the frame in which they are seen.
        static readonly Dictionary<KeyCode, int> s_down = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> s_up = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        static Vector3 s_mousePosition;

        public static Vector3 mousePosition { get { return s_mousePosition; } }

        public static bool GetKey(KeyCode key)
        {
            return s_held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Seen(s_down, key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Seen(s_up, key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set gives 0 here, and the value comes back without smoothing;
            // Unity throws an ArgumentException for an axis missing from the Input Manager and
            // smooths keyboard axes.
            return s_axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        static bool Seen(Dictionary<KeyCode, int> events, KeyCode key)
        {
            int frame;
            return events.TryGetValue(key, out frame) && frame <= EngineLoop.FrameCount;
        }

        // Host side. A press or release is seen by GetKeyDown/GetKeyUp during the next frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down == s_held.Contains(key))
                return;
            if (down)
            {
                s_held.Add(key);
                s_down[key] = EngineLoop.FrameCount + 1;
            }
            else
            {
                s_held.Remove(key);
                s_up[key] = EngineLoop.FrameCount + 1;
            }
        }

        public static void SetMouseButton(int button, bool down)
        {
            SetKey(KeyCode.Mouse0 + button, down);
        }

        public static void SetMousePosition(Vector3 position)
        {
            s_mousePosition = position;
        }

        public static void SetAxis(string axisName, float value)
        {
            s_axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            Forget(s_down);
            Forget(s_up);
        }

        static void Forget(Dictionary<KeyCode, int> events)
        {
            List<KeyCode> old = new List<KeyCode>();
            foreach (KeyValuePair<KeyCode, int> e in events)
            {
                if (e.Value <= EngineLoop.FrameCount)
                    old.Add(e.Key);
            }
            foreach (KeyCode k in old)
                events.Remove(k);
        }

        internal static void Reset()
        {
            s_held.Clear();
            s_down.Clear();
            s_up.Clear();
            s_axes.Clear();
            s_mousePosition = Vector3.zero;
        }
    }
}
