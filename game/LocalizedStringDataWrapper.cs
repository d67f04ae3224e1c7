/*
 * Stores localized string entries in a ScriptableObject asset, paired with a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalizedStringData {
	public LocalizedStringEntry[] entries;
}

[Serializable]
public class LocalizedStringDataWrapper : ScriptableObject {
	public string path;
	public LocalizedStringData data;
}
