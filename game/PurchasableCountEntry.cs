using System;

/// <summary>
/// Adds no fields. [Serializable] is not inherited, so it is repeated here.
/// </summary>
[Serializable]
public class PurchasableCountEntry : ManagedEntry {
}
