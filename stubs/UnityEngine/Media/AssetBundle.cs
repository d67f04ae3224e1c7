// Stand-in for the Unity engine: AssetBundle, whose contents are registered by name instead of read.
using System.Collections.Generic;

namespace UnityEngine
{
    // Bundle files have no format here. The host or a test registers a main asset under a bundle's
    // file name (no folder, no extension); a bundle read from a file of that name gets it, and any
    // other bundle has a null mainAsset.
    public class AssetBundle : Object
    {
        private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public Object mainAsset { get; private set; }

        public static void Register(string bundleName, Object mainAsset)
        {
            registered[bundleName] = mainAsset;
        }

        internal static AssetBundle ForFile(string bundleName)
        {
            Object main;
            registered.TryGetValue(bundleName, out main);
            AssetBundle bundle = new AssetBundle();
            bundle.name = bundleName;
            bundle.mainAsset = main;
            return bundle;
        }

        // Objects already taken from the bundle stay alive either way; the bundle lets go of them.
        public void Unload(bool unloadAllLoadedObjects)
        {
            mainAsset = null;
        }
    }
}
