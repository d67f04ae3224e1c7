/*
 * A ManagedEntry kind that adds no fields; JsonManager keeps its entries in their own table, keyed
 * by id.
 */
using System;

[Serializable]
public class ListHeadingEntry : ManagedEntry {
}
