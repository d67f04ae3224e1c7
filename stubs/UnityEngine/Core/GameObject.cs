// Stand-in for the Unity engine: GameObject, a named holder of components with one Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        // Set by EngineLoop.MakePrefab: the hierarchy is an asset, outside the scene.
        internal bool m_prefab;
        string m_name;

        /// <summary>
        /// This is a plain field here, so any int is kept; Unity accepts only layers 0 to 31 and
        /// logs an error for any other value.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        internal override string GetName() { return m_name; }
        internal override void SetName(string value) { m_name = value; }

        public Transform transform { get { return m_transform; } }

        public bool activeSelf { get { return m_activeSelf; } }

        // Active itself, all its parents active, and not part of a prefab.
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    GameObject go = t.m_gameObject;
                    if (!go.m_activeSelf || go.m_prefab)
                        return false;
                }
                return true;
            }
        }

        // Like activeInHierarchy, but a prefab's own active flags count (for GetComponentsInChildren).
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf)
                        return false;
                }
                return true;
            }
        }

        // The Unity 4 property: reads activeSelf, sets like SetActive.
        public bool active
        {
            get { return m_activeSelf; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            // In this stub a destroyed object is skipped without a word, while Unity throws a
            // MissingReferenceException on any use of a destroyed GameObject.
            if (m_activeSelf == value || m_destroyed)
                return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            Activation.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Required components are added first; Awake and OnEnable run at once if the object is active.
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
                return m_transform;
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent: cannot add " + componentType.Name);
                return null;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new Type[] { rc.m_type0, rc.m_type1 })
                {
                    if (required != null && GetComponent(required) == null)
                        AddComponent(required);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy)
                Activation.Wake(mb);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
                EngineLoop.AddBehaviour(mb);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            List<Component> found = new List<Component>();
            Collect(type, false, true, found);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(typeof(T), includeInactive, false, found);
            T[] result = new T[found.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = (T)(object)found[i];
            return result;
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(type, includeInactive, false, found);
            Component[] result = (Component[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < result.Length; i++)
                result[i] = found[i];
            return result;
        }

        // Depth first, this object first; inactive objects are skipped unless asked for.
        void Collect(Type type, bool includeInactive, bool firstOnly, List<Component> found)
        {
            if (!includeInactive && !ActiveChain)
                return;
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                {
                    found.Add(c);
                    if (firstOnly)
                        return;
                }
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.m_gameObject.Collect(type, includeInactive, firstOnly, found);
                if (firstOnly && found.Count > 0)
                    return;
            }
        }

        // The first active scene object with this name.
        public static GameObject Find(string name)
        {
            foreach (Object o in LiveObjects())
            {
                GameObject go = o as GameObject;
                // Only whole names match in this stub; Unity reads a name that contains '/' as a
                // path down the hierarchy.
                if (go != null && go.m_name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        // The Unity 4 shortcut properties.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }
}
