/*
 * ScriptableObject asset wrapping equippable entry data together with a path string.
 */
using UnityEngine;
using System;

[Serializable]
public class EquippableEntryDataWrapper : ScriptableObject
{
	public String path;
	public EquippableEntryData data;
}
