/*
 * ScriptableObject asset wrapping purchasable count entry data together with a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class PurchasableCountEntryDataWrapper : ScriptableObject
{
	public String path;
	public PurchasableCountEntryData data;
}
