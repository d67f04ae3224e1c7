/*
 * A serializable ManagedEntry kind that adds no fields or behaviour of its own.
 */
using System;

[Serializable]
public class UpgradableItemEntry : ManagedEntry {
}
