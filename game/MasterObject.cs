using UnityEngine;

// The object that carries the game's managers from level to level. On its first frame it runs
// Init on every Saveable on it or beneath it, in hierarchy order, and then sets initialized,
// which the splash, the HUD and the load sequence wait for.
public class MasterObject : MonoBehaviour {

	// The build's settings; remoteBundleURL is where BundleManager downloads bundles from.
	public static BuildSetting build = new BuildSetting();

	public static bool initialized = false;

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		Saveable[] saveables = GetComponentsInChildren<Saveable>();
		for (int i = 0; i < saveables.Length; i++) {
			saveables[i].Init();
		}
		initialized = true;
	}

	void OnDestroy() {
		initialized = false;
	}
}
