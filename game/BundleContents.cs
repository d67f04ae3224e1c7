using UnityEngine;
using System.Collections.Generic;

// The main asset of every asset bundle: the assets BundleManager hands to AssetManager.
public class BundleContents : ScriptableObject {
	public List<Object> assets = new List<Object>();
}
