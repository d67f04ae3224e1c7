/*
 * Serializable holder for an array of upgradable item entries, one field.
 */
using System;

[Serializable]
public class UpgradableItemEntryData
{
	public UpgradableItemEntry[] entries;
}
