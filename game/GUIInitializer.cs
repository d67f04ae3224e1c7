using UnityEngine;
using System.Collections;

/// <summary>
/// Gets the UI ready once the master object has loaded its data, by making the shared UI materials.
/// The HUD and the loader wait for areListsInitialized before they fill their screens.
/// </summary>
public class GUIInitializer : MonoBehaviour {
	public static GUIInitializer instance { get { return Singleton<GUIInitializer>.instance; } }

	public bool areListsInitialized;

	IEnumerator Start() {
		while(!MasterObject.initialized) {
			yield return 0;
		}
		MUIMaterialManager.Initialize();
		areListsInitialized = true;
	}
}
