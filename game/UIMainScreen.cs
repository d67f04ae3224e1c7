using UnityEngine;

/// <summary>
/// The title screen shown before a planet is loaded.
/// </summary>
public class UIMainScreen : MonoBehaviour {
	public static UIMainScreen instance { get { return DisabledSingleton<UIMainScreen>.instance; } }

	public MUIButton[] mainButtons;

	// Turns off the button that opened a screen, once that screen has closed.
	public void ResetMainButtons() {
		foreach(MUIButton button in mainButtons) {
			button.SetOn(false);
		}
	}

	// Blocks the buttons, for instance while the player is signing in.
	public void DisableMainButtons( bool disable ) {
		foreach(MUIButton button in mainButtons) {
			button.SetDisabled(disable);
		}
	}
}
