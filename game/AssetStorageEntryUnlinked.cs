using System;

[Serializable]
public class AssetStorageEntryUnlinked : ManagedEntry {
}
