// Stand-in for the Unity engine: Resources, answering from assets the host registered by path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            s_assets[path] = asset;
        }

        internal static void Reset()
        {
            s_assets.Clear();
        }

        public static Object Load(string path)
        {
            Object asset;
            return s_assets.TryGetValue(path, out asset) && asset != null ? asset : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        // Nothing is ever unloaded here.
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        // Every live object of the type, prefabs and inactive ones included, in an array of that type.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (Object o in Object.LiveObjects())
            {
                if (type.IsInstanceOfType(o))
                    found.Add(o);
            }
            return Object.ToTypedArray(found, type);
        }
    }
}
