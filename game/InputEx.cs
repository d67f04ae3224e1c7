using UnityEngine;

// The game's own reading of the input: the engine's answers, with the player's mouse sensitivity.
public static class InputEx {
	public const float defaultSensitivity = 0.5f;

	static float sensitivity = defaultSensitivity;

	public static Vector3 mousePosition {
		get { return Input.mousePosition; }
	}

	public static bool GetKeyDown(KeyCode key) {
		return Input.GetKeyDown(key);
	}

	// Takes up the sensitivity the options slider saved.
	public static void SetSensitivity() {
		sensitivity = PlayerPrefs.GetFloat("Mouse Sensitivity", defaultSensitivity);
	}
}
