/*
 * ScriptableObject asset wrapping upgradable item entry data together with a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class UpgradableItemEntryDataWrapper : ScriptableObject
{
	public String path;
	public UpgradableItemEntryData data;
}
