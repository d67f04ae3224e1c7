/*
 * Serializable holder for an array of purchasable count entries, one field.
 */
using System;

[Serializable]
public class PurchasableCountEntryData
{
	public PurchasableCountEntry[] entries;
}
