// Stand-in for the Unity engine: Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool m_enabled = true;

        // Switching a MonoBehaviour on or off on an active object sends OnEnable or OnDisable.
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.m_awoken && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy)
                    MessageTable.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }
}
