/*
 * Stores asset storage entries in a ScriptableObject asset alongside a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetStorageData {
	public AssetStorageEntry[] entries;
}

[Serializable]
public class AssetStorageDataWrapper : ScriptableObject {
	public string path;
	public AssetStorageData data;
}
