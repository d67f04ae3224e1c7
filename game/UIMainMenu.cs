using UnityEngine;
using System.Collections;

/// <summary>
/// The in-game menu, switched on and off by the HUD's menu button. It tells the player when a
/// save has gone through.
/// </summary>
public class UIMainMenu : MonoBehaviour {
	public static UIMainMenu instance { get { return DisabledSingleton<UIMainMenu>.instance; } }

	// Shown for dialogTime seconds after a save.
	public GameObject saveSuccessfulDialog;
	public float dialogTime = 2f;

	public void SaveSuccessfulDialog() {
		Util.SetActive(saveSuccessfulDialog, true);
		StartCoroutine(HideAfter(saveSuccessfulDialog, dialogTime));
	}

	private IEnumerator HideAfter( GameObject dialog, float seconds ) {
		yield return new WaitForSeconds(seconds);
		Util.SetActive(dialog, false);
	}
}
