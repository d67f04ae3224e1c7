using System;

// A reference to a ManagedEntry by its id.
[Serializable]
public class ManagedEntryRef {
	public int id;

	public ManagedEntryRef() {
	}

	public static implicit operator ManagedEntryRef(int id) {
		ManagedEntryRef entryRef = new ManagedEntryRef();
		entryRef.id = id;
		return entryRef;
	}
}
