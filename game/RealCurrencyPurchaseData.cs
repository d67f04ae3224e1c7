/*
 * Serializable holder for an array of real-currency purchase entries, one field.
 */
using UnityEngine;

[System.Serializable]
public class RealCurrencyPurchaseData{

    public RealCurrencyPurchaseEntry[] entries;

}
