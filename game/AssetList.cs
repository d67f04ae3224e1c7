using UnityEngine;
using System.Collections.Generic;

// A named group of assets. A list flagged bundle ships as the asset bundle of its name and reaches
// AssetManager when BundleManager loads that bundle; any other list is part of the player.
public class AssetList : ScriptableObject {
	public bool bundle = false;
	public List<Object> assets = new List<Object>();
}
