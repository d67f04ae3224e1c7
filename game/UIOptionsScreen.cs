using UnityEngine;

/// <summary>
/// The options screen. Some of its controls (saving, leaving the planet) only make sense once a
/// planet is loaded; LoadPlanet shows or hides them.
/// </summary>
public class UIOptionsScreen : MonoBehaviour {
	public static UIOptionsScreen instance { get { return DisabledSingleton<UIOptionsScreen>.instance; } }

	public GameObject[] planetControls;

	public void LoadPlanet( bool loaded ) {
		foreach(GameObject control in planetControls) {
			Util.SetActive(control, loaded);
		}
	}
}
