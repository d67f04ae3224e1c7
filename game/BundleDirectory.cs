using UnityEngine;

// The directory asset of the bundles (BundleManager.directoryName); the bundle list itself is
// rebuilt by BundleManager.Init from the asset lists and the scenes to build.
public class BundleDirectory : ScriptableObject {
}
