// Stand-in for the Unity engine: Activation, the Awake/OnEnable/OnDisable bookkeeping when objects turn on or off.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Activation
    {
        // Awake once, then OnEnable if the behaviour is enabled and its object still active.
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                MessageTable.Send(mb, "Awake");
            }
            if (mb.enabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
                MessageTable.Send(mb, "OnEnable");
        }

        // Called after go's active flag, parent or prefab mark changed.
        internal static void Changed(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now != wasActive)
                Propagate(go, now, true);
        }

        static void Propagate(GameObject go, bool activating, bool isRoot)
        {
            if (!isRoot && (!go.m_activeSelf || go.m_prefab))
                return;
            foreach (Component c in new List<Component>(go.m_components))
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed || go.activeInHierarchy != activating)
                    continue;
                if (activating)
                {
                    Wake(mb);
                }
                else
                {
                    if (mb.m_awoken && mb.enabled)
                        MessageTable.Send(mb, "OnDisable");
                    mb.StopCoroutines();
                }
            }
            foreach (Transform child in new List<Transform>(go.m_transform.m_children))
                Propagate(child.m_gameObject, activating, false);
        }
    }
}
