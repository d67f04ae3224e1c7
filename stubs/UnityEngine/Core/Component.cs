// Stand-in for the Unity engine: Component, anything attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }

        public Transform transform { get { return m_gameObject != null ? m_gameObject.transform : null; } }

        internal override string GetName()
        {
            return m_gameObject != null ? m_gameObject.name : base.GetName();
        }

        internal override void SetName(string value)
        {
            if (m_gameObject != null)
                m_gameObject.name = value;
            else
                base.SetName(value);
        }

        // The Unity 4 shortcut properties.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>()
        {
            return m_gameObject != null ? m_gameObject.GetComponent<T>() : default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject != null ? m_gameObject.GetComponent(type) : null;
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject != null ? m_gameObject.GetComponentInChildren<T>() : default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            return m_gameObject != null ? m_gameObject.GetComponentInChildren(type) : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentsInChildren<T>(includeInactive) : new T[0];
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentsInChildren(type, includeInactive) : (Component[])Array.CreateInstance(type, 0);
        }
    }
}
