using UnityEngine;
using System.Collections.Generic;

// Finds assets by name for the rest of the game. The assets of lists that are part of the player
// are registered on Awake; bundled lists arrive through BundleManager, and ResourceReferencer adds
// what no list holds.
public class AssetManager : MonoBehaviour {

	public static AssetManager instance {
		get {
			return Singleton<AssetManager>.instance;
		}
	}

	public List<AssetList> assetLists = new List<AssetList>();

	// Several assets may share a name (a texture and its sprite asset, say); the asked type picks one.
	private Dictionary<string, List<Object>> assetsByName = new Dictionary<string, List<Object>>();

	void Awake() {
		for (int i = 0; i < assetLists.Count; i++) {
			AssetList assetList = assetLists[i];
			if (!assetList.bundle) {
				for (int j = 0; j < assetList.assets.Count; j++) {
					AddAsset(assetList.assets[j]);
				}
			}
		}
	}

	public void AddAsset(Object asset) {
		List<Object> named;
		if (!assetsByName.TryGetValue(asset.name, out named)) {
			named = new List<Object>();
			assetsByName[asset.name] = named;
		}
		if (!named.Contains(asset)) {
			named.Add(asset);
		}
	}

	// A prefab kept as a GameObject also answers for its components, so GetAsset<Transform> finds it.
	public T GetAsset<T>(string name) where T : Object {
		List<Object> named;
		if (assetsByName.TryGetValue(name, out named)) {
			for (int i = 0; i < named.Count; i++) {
				T found = AsType<T>(named[i]);
				if (found != null) {
					return found;
				}
			}
		}
		GeneratedPlugin.DebugLogWarning("AssetManager has no " + typeof(T).Name + " named " + name);
		return null;
	}

	private static T AsType<T>(Object asset) where T : Object {
		T direct = asset as T;
		if (direct != null) {
			return direct;
		}
		GameObject go = asset as GameObject;
		Component component = asset as Component;
		if (component != null) {
			go = component.gameObject;
		}
		if (go == null) {
			return null;
		}
		if (typeof(T) == typeof(GameObject)) {
			return go as T;
		}
		if (typeof(Component).IsAssignableFrom(typeof(T))) {
			return go.GetComponent(typeof(T)) as T;
		}
		return null;
	}
}
