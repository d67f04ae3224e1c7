// Stand-in for the Unity engine: Instantiator, which copies objects and GameObject hierarchies for Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Instantiator
    {
        static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (!Object.IsAlive(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            Component component = original as Component;
            GameObject go = component != null ? component.m_gameObject : original as GameObject;
            if (go == null)
            {
                Object copy = original.ShallowCopy();
                copy.Register();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyNode(go, null, map);
            root.name = go.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Component && !(o is Transform))
                    Remap(o, map);
            }
            if (place)
            {
                root.m_transform.position = position;
                root.m_transform.rotation = rotation;
            }
            Activation.Changed(root, false);
            return component != null ? map[component] : root;
        }

        // The copy starts inactive-free of messages; Activation.Changed wakes it once it is complete.
        static GameObject CopyNode(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.m_activeSelf = source.m_activeSelf;
            go.layer = source.layer;
            go.hideFlags = source.hideFlags;
            Transform st = source.m_transform;
            Transform t = go.m_transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component copy = (Component)c.ShallowCopy();
                copy.Register();
                MonoBehaviour mb = copy as MonoBehaviour;
                if (mb != null)
                {
                    mb.m_awoken = false;
                    mb.m_started = false;
                    mb.m_coroutines = new List<Coroutine>();
                }
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_children)
                CopyNode(child.m_gameObject, t, map);
            return go;
        }

        // References into the copied hierarchy point at the copies; arrays and lists get their own copy;
        // events and delegates are not carried over.
        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in FieldsOf(copy.GetType()))
            {
                object value = f.GetValue(copy);
                if (value == null)
                    continue;
                if (value is Delegate)
                {
                    f.SetValue(copy, null);
                    continue;
                }
                Object o = value as Object;
                if (o != null)
                {
                    Object mapped;
                    if (map.TryGetValue(o, out mapped))
                        f.SetValue(copy, mapped);
                    continue;
                }
                Array array = value as Array;
                if (array != null)
                {
                    Array arrayCopy = (Array)array.Clone();
                    // Elements that are not engine objects, such as instances of a plain
                    // serializable class, stay shared with the original in this stub, while Unity
                    // gives the clone its own copies.
                    if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                    {
                        for (int i = 0; i < arrayCopy.Length; i++)
                            arrayCopy.SetValue(MapElement(arrayCopy.GetValue(i), map), i);
                    }
                    f.SetValue(copy, arrayCopy);
                    continue;
                }
                Type vt = value.GetType();
                if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList listCopy = (IList)Activator.CreateInstance(vt);
                    foreach (object item in (IList)value)
                        listCopy.Add(MapElement(item, map));
                    f.SetValue(copy, listCopy);
                }
            }
        }

        static object MapElement(object item, Dictionary<Object, Object> map)
        {
            Object o = item as Object;
            Object mapped;
            if (o != null && map.TryGetValue(o, out mapped))
                return mapped;
            return item;
        }

        // Instance fields declared by the component's own classes, not by the engine's base classes.
        static List<FieldInfo> FieldsOf(Type type)
        {
            List<FieldInfo> fields;
            if (s_fields.TryGetValue(type, out fields))
                return fields;
            fields = new List<FieldInfo>();
            // Public and private fields are all visited, whether or not they carry SerializeField;
            // Unity clones only serialized fields and leaves the clone's other fields at their
            // initial values.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                fields.AddRange(t.GetFields(flags));
            s_fields[type] = fields;
            return fields;
        }
    }
}
