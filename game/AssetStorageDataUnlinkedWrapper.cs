/*
 * Stores an array of unlinked asset storage entries in a ScriptableObject asset, paired with a
 * path string.
 */
using System;
using UnityEngine;

[Serializable]
public class AssetStorageDataUnlinked {
	public AssetStorageEntryUnlinked[] entries;
}

[Serializable]
public class AssetStorageDataUnlinkedWrapper : ScriptableObject {
	public string path;
	public AssetStorageDataUnlinked data;
}
