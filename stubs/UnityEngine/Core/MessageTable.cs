// Stand-in for the Unity engine: MessageTable, which finds and calls script messages (Awake, Update...) by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class MessageTable
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // Public or private, declared on the type or any base below the engine's own classes.
        internal static MethodInfo Find(Type type, string message, Type[] parameters)
        {
            Dictionary<string, MethodInfo> methods;
            if (!s_cache.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                s_cache[type] = methods;
            }
            string key = parameters.Length == 0 ? message : message + "/" + parameters.Length;
            MethodInfo m;
            if (methods.TryGetValue(key, out m))
                return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t.Assembly != typeof(MessageTable).Assembly; t = t.BaseType)
            {
                m = t.GetMethod(message, flags, null, parameters, null);
                if (m != null)
                    break;
            }
            methods[key] = m;
            return m;
        }

        internal static void Send(object target, string message)
        {
            Invoke(target, Find(target.GetType(), message, Type.EmptyTypes), null);
        }

        internal static void Send(object target, string message, bool arg)
        {
            MethodInfo m = Find(target.GetType(), message, new Type[] { typeof(bool) });
            Invoke(target, m, new object[] { arg });
        }

        // An exception in a message is logged and the caller goes on, as in the engine.
        static void Invoke(object target, MethodInfo m, object[] args)
        {
            if (m == null)
                return;
            try
            {
                // A message written as a coroutine (IEnumerator Start) runs as one.
                IEnumerator routine = m.Invoke(target, args) as IEnumerator;
                MonoBehaviour mb = target as MonoBehaviour;
                if (routine != null && mb != null)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
