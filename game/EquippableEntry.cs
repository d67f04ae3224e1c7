/*
 * A ManagedEntry kind with no fields of its own; JsonManager still gives it its own table, keyed
 * by id.
 */
using System;

[Serializable]
public class EquippableEntry : ManagedEntry {
}
