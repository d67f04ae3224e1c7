/*
 * Abstract serializable purchasable data adding integer base and premium currency costs.
 */
using System;

[Serializable]
public abstract class SimplePurchasableData : InGamePurchasableData
{
	public int baseCurrencyCost;
	
	public int premiumCurrencyCost;
}
