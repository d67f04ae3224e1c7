using System;

// A reference to an asset by the name AssetManager knows it under.
[Serializable]
public class AssetManagerRef {
	public string name = string.Empty;

	public static implicit operator string(AssetManagerRef assetRef) {
		return assetRef.name;
	}
}
