using UnityEngine;

/// <summary>
/// The screen covering the world while a planet loads; PrimManager hides it when loading is done.
/// </summary>
public class UILoadingScreen : MonoBehaviour {
	public static UILoadingScreen instance { get { return DisabledSingleton<UILoadingScreen>.instance; } }
}
