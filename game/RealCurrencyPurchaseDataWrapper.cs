/*
 * ScriptableObject asset wrapping real-currency purchase data together with a path string.
 */
using UnityEngine;
using System;

[Serializable]
public class RealCurrencyPurchaseDataWrapper : ScriptableObject {

	public String path;
    public RealCurrencyPurchaseData data;

}
