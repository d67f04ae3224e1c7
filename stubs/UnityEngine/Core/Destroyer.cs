// Stand-in for the Unity engine: Destroyer, which carries out a destroy (OnDisable, OnDestroy, then detach).
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Destroyer
    {
        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj) || obj.m_dying)
                return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
                DestroyGameObject(go);
            else if (c is Transform && c.m_gameObject != null)
                Debug.LogError("Destroying a Transform is not allowed; destroy its GameObject instead");
            else if (c != null)
                DestroyComponent(c);
            else
            {
                obj.m_dying = true;
                if (obj is ScriptableObject)
                {
                    MessageTable.Send(obj, "OnDisable");
                    MessageTable.Send(obj, "OnDestroy");
                }
                obj.m_destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            c.m_dying = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.m_awoken)
            {
                if (mb.enabled && c.m_gameObject != null && c.m_gameObject.activeInHierarchy)
                    MessageTable.Send(mb, "OnDisable");
                MessageTable.Send(mb, "OnDestroy");
            }
            if (mb != null)
                mb.StopCoroutines();
            if (c.m_gameObject != null)
                c.m_gameObject.m_components.Remove(c);
            c.m_destroyed = true;
        }

        // The object, its children and all their components; OnDisable for all, then OnDestroy for all.
        static void DestroyGameObject(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            Collect(root, all);
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            List<MonoBehaviour> enabled = new List<MonoBehaviour>();
            foreach (GameObject go in all)
            {
                go.m_dying = true;
                bool active = go.activeInHierarchy;
                foreach (Component c in go.m_components)
                {
                    c.m_dying = true;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_destroyed || !mb.m_awoken)
                        continue;
                    behaviours.Add(mb);
                    if (active && mb.enabled)
                        enabled.Add(mb);
                }
            }
            foreach (MonoBehaviour mb in enabled)
                MessageTable.Send(mb, "OnDisable");
            foreach (MonoBehaviour mb in behaviours)
                MessageTable.Send(mb, "OnDestroy");
            Transform parent = root.m_transform.m_parent;
            if (parent != null)
                parent.m_children.Remove(root.m_transform);
            root.m_transform.m_parent = null;
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                        mb.StopCoroutines();
                    c.m_destroyed = true;
                }
                go.m_destroyed = true;
            }
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_transform.m_children)
                Collect(child.m_gameObject, all);
        }
    }
}
