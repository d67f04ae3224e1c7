// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts, with coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal List<Coroutine> m_coroutines = new List<Coroutine>();

        // The first step runs at once; the frame loop runs the rest.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (m_destroyed || (m_gameObject != null && !m_gameObject.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because '" + name + "' is inactive or destroyed");
                c.Finish();
                return c;
            }
            m_coroutines.Add(c);
            EngineLoop.AddCoroutine(c);
            c.Step();
            return c;
        }

        internal void StopCoroutines()
        {
            List<Coroutine> running = m_coroutines;
            m_coroutines = new List<Coroutine>();
            foreach (Coroutine c in running)
                c.Finish();
        }
    }
}
