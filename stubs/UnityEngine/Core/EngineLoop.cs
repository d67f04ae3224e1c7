// Stand-in for the Unity engine: EngineLoop, the frame loop that the host and the tests drive.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        struct PendingDestroy
        {
            public Object target;
            public double due;
        }

        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> s_destroys = new List<PendingDestroy>();

        // Frames begun so far; during a frame, the number of that frame (the first is 1).
        public static int FrameCount { get; private set; }

        internal static void AddBehaviour(MonoBehaviour mb)
        {
            s_behaviours.Add(mb);
        }

        internal static void AddCoroutine(Coroutine c)
        {
            s_coroutines.Add(c);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            PendingDestroy p;
            p.target = obj;
            p.due = Time.s_time + delay;
            s_destroys.Add(p);
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_destroyed && mb.enabled && mb.m_gameObject != null && mb.m_gameObject.activeInHierarchy;
        }

        // Start for those not started, Update, coroutines, LateUpdate, OnGUI, end-of-frame coroutines,
        // pending destroys; then time moves on by one step. Objects added during the frame join the next one.
        public static void Frame()
        {
            FrameCount++;
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
            MonoBehaviour[] behaviours = s_behaviours.ToArray();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.m_started && mb.m_awoken && Runs(mb))
                {
                    mb.m_started = true;
                    MessageTable.Send(mb, "Start");
                }
            }
            SendToStarted(behaviours, "Update");
            s_coroutines.RemoveAll(c => c.m_done);
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.ReadyAfterUpdate(FrameCount, Time.s_time))
                    c.Step();
            }
            SendToStarted(behaviours, "LateUpdate");
            SendToStarted(behaviours, "OnGUI", GUILayout.Begin);
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.ReadyAtEndOfFrame)
                    c.Step();
            }
            RunDestroys();
            Time.Advance();
            Input.EndFrame();
        }

        static void SendToStarted(MonoBehaviour[] behaviours, string message, System.Action before = null)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.m_started || !Runs(mb))
                    continue;
                if (before != null)
                    before();
                MessageTable.Send(mb, message);
            }
        }

        // Destroys that come due, including those requested by OnDestroy while this runs.
        static void RunDestroys()
        {
            while (true)
            {
                List<Object> due = new List<Object>();
                s_destroys.RemoveAll(p =>
                {
                    if (p.due > Time.s_time + 1e-6)
                        return false;
                    due.Add(p.target);
                    return true;
                });
                if (due.Count == 0)
                    return;
                foreach (Object o in due)
                    Destroyer.DestroyNow(o);
            }
        }

        // Calls OnApplicationFocus(bool) on every MonoBehaviour of an active GameObject.
        public static void SendFocus(bool focus)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!mb.m_destroyed && mb.m_gameObject != null && mb.m_gameObject.activeInHierarchy)
                    MessageTable.Send(mb, "OnApplicationFocus", focus);
            }
        }

        // Turns a GameObject hierarchy into a prefab: it leaves the scene (no messages, not found by
        // GameObject.Find or FindObjectsOfType) and stays a source for Instantiate. Best called right
        // after new GameObject(), before components are added, so that they are never woken.
        public static void MakePrefab(GameObject go)
        {
            bool was = go.activeInHierarchy;
            go.m_prefab = true;
            Activation.Changed(go, was);
        }

        // For tests: destroys every live object at once and forgets all pending work and recorded state.
        public static void Reset()
        {
            s_destroys.Clear();
            foreach (Object o in Object.LiveObjects())
            {
                GameObject go = o as GameObject;
                if (go != null && go.m_transform.m_parent == null)
                    Destroyer.DestroyNow(go);
            }
            foreach (Object o in Object.LiveObjects())
                Destroyer.DestroyNow(o);
            foreach (Object o in Object.LiveObjects())
                o.m_destroyed = true;
            Object.s_live.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_destroys.Clear();
            FrameCount = 0;
            Time.Reset();
            Input.Reset();
            Application.LevelRequests.Clear();
            Resources.Reset();
        }
    }
}
