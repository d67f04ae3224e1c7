/*
 * Stores generic Item entries in a ScriptableObject asset with a path.
 */
using System;
using UnityEngine;

[Serializable]
public class GenericItemData {
	public Item[] entries;
}

[Serializable]
public class GenericItemDataWrapper : ScriptableObject {
	public string path;
	public GenericItemData data;
}
