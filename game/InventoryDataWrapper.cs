using System;
using UnityEngine;

[Serializable]
public class InventoryData {
#if UNITY_EDITOR
	[RequireType(typeof(Item))]
#endif
	public ItemListing[] defaultItems;
	public int defaultBaseCurrency = 0;
	public int defaultPremiumCurrency = 0;
}

[Serializable]
public class ItemListing {
#if UNITY_EDITOR
	[RequireType(typeof(Item))]
#endif
	public ManagedEntryRef id = new ManagedEntryRef();
	public int numberOfItems = 1;
	
	public ItemListing() {
	}
	
	public ItemListing(int idIn, int numberOfItemsIn) {
		id = idIn;
		numberOfItems = numberOfItemsIn;
	}
}

[System.Serializable]
public class Item : ManagedEntry {
#if UNITY_EDITOR
	[RequireType(typeof(Transform))]
#endif
	public AssetManagerRef prefab;
}

[System.Serializable]
public class EquippableSkin : EquippableItem {
#if UNITY_EDITOR
	[RequireType(typeof(Transform))]
#endif
	public AssetManagerRef skin;
#if UNITY_EDITOR
	[RequireType(typeof(Material))]
#endif
	public AssetManagerRef material;
#if UNITY_EDITOR
	[RequireType(typeof(Mesh))]
#endif
	public AssetManagerRef mesh;
#if UNITY_EDITOR
	[RequireType(typeof(Mesh))]
#endif
	public AssetManagerRef mesh_alt;
}

[System.Serializable]
public class EquippableItem : Item {
#if UNITY_EDITOR
	[RequireType(typeof(EquippableSlot))]
#endif
	public ManagedEntryRef slot;
}

[System.Serializable]
public class EquippableSlot : ManagedEntry {
#if UNITY_EDITOR
	[RequireType(typeof(EquippableItem))]
#endif
	public ManagedEntryRef defaultItem;
}

[Serializable]
public class InventoryDataWrapper : ScriptableObject {
	public string path;
	public InventoryData data;
}
