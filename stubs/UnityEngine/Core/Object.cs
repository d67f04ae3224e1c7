// Stand-in for the Unity engine: Object, the base of every engine object (name, null-on-destroy, Instantiate, Destroy).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        // Every object that is not destroyed, in creation order; destroyed ones are dropped lazily.
        internal static readonly List<Object> s_live = new List<Object>();

        string m_name = "";
        int m_id;
        internal bool m_destroyed;
        internal bool m_dying;
        internal bool m_dontDestroyOnLoad;

        public HideFlags hideFlags;

        public Object()
        {
            Register();
        }

        internal void Register()
        {
            m_id = ++s_nextId;
            m_destroyed = false;
            m_dying = false;
            s_live.Add(this);
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value; }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        public int GetInstanceID()
        {
            return m_id;
        }

        internal static bool IsAlive(Object o)
        {
            return (object)o != null && !o.m_destroyed;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !IsAlive(a);
            bool bNull = !IsAlive(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        // Reference identity, except that a destroyed object also equals null; the hash is the id.
        public override bool Equals(object other)
        {
            if (other == null)
                return m_destroyed;
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static Object Instantiate(Object original)
        {
            return Instantiator.Instantiate(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiator.Instantiate(original, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // Takes effect at the end of the frame in which the delay has run out.
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj))
                return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroyer.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsAlive(target))
                target.m_dontDestroyOnLoad = true;
        }

        // Scene objects only: components and GameObjects must be active; prefabs are left out.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (Object o in LiveObjects())
            {
                if (!type.IsInstanceOfType(o))
                    continue;
                GameObject go = o as GameObject;
                Component c = o as Component;
                if (c != null)
                    go = c.gameObject;
                if ((go != null || c != null) && (go == null || !go.activeInHierarchy))
                    continue;
                found.Add(o);
            }
            return ToTypedArray(found, type);
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        // A fresh list, so callers may create or destroy objects while going through it.
        internal static List<Object> LiveObjects()
        {
            List<Object> alive = new List<Object>(s_live.Count);
            foreach (Object o in s_live)
            {
                if (!o.m_destroyed)
                    alive.Add(o);
            }
            if (alive.Count < s_live.Count)
            {
                s_live.Clear();
                s_live.AddRange(alive);
            }
            return alive;
        }

        // An Object[] whose runtime element type is the requested type, so callers may cast it.
        internal static Object[] ToTypedArray(List<Object> items, Type type)
        {
            Object[] result = (Object[])Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
                result[i] = items[i];
            return result;
        }
    }
}
