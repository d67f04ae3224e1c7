using UnityEngine;

//this is a hack to make it look like the assetmanager thinks a resource is in a bundle, even though it isn't.
//constant assets are precalculated and are put into bundles.  since some gameobjects are never imported 
//into bundles, as they are never saved as assets, they can be referenced using resources 
//this class exposes an array of them to the assetmanager
public class ResourceReferencer : MonoBehaviour {
	public Object[] allAssets;

	// Use this for initialization
	void Start () {
		AssetManager am = AssetManager.instance;
		for (int i = 0; i < allAssets.Length; i++) {
			am.AddAsset(allAssets[i]);
		}

	}

}
