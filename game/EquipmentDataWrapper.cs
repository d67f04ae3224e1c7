/*
 * Stores equippable slot definitions in a ScriptableObject asset alongside a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class EquipmentData {
	public EquippableSlot[] entries;
}

[Serializable]
public class EquipmentDataWrapper : ScriptableObject {
	public string path;
	public EquipmentData data;
}
