/*
 * Stores list heading entries in a ScriptableObject asset alongside a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class ListHeadingData {
	public ListHeadingEntry[] entries;
}

[Serializable]
public class ListHeadingDataWrapper : ScriptableObject {
	public string path;
	public ListHeadingData data;
}
