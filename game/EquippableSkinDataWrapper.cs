/*
 * Stores equippable skin entries in a ScriptableObject asset alongside a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class EquippableSkinData {
	public EquippableSkin[] entries;
}

[Serializable]
public class EquippableSkinDataWrapper : ScriptableObject {
	public string path;
	public EquippableSkinData data;
}
