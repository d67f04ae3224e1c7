using System;

[Serializable]
public class AssetStorageEntry : ManagedEntry {
}
