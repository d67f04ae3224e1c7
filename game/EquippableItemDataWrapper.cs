/*
 * Stores equippable item entries in a ScriptableObject asset alongside a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class EquippableItemData {
	public EquippableItem[] entries;
}

[Serializable]
public class EquippableItemDataWrapper : ScriptableObject {
	public string path;
	public EquippableItemData data;
}
