/*
 * A ManagedEntry kind with no extra fields; a NonSync file named LocalizedStringEntry.json would
 * fill its table.
 */
using System;

[Serializable]
public class LocalizedStringEntry : ManagedEntry {
}
