/*
 * Serializable holder for an array of equippable entries, stored as one field.
 */
using UnityEngine;

[System.Serializable]
public class EquippableEntryData
{
	public EquippableEntry[] entries;
	
}
