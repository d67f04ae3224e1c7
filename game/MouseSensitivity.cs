/*
 * Maps a settings slider's 0–1 position to a mouse sensitivity between 0.1 and 1.0, which is
 * stored in PlayerPrefs.
 */
using UnityEngine;


public class MouseSensitivity : SliderBase
{
	private float maxSensitivity = 1.0f;
	private float minSensitivity = 0.1f;

	public override float GetSliderValue ()
	{
		float	sensitivity		= PlayerPrefs.GetFloat("Mouse Sensitivity", InputEx.defaultSensitivity);
		// Inverse of the Lerp below: a stored 0.55 gives (0.55 − 0.1) / 0.9 = 0.5.
		return ( sensitivity - minSensitivity ) / ( maxSensitivity - minSensitivity );
	}
	
	public override void OnSliderUpdated (float val)
	{
		float	sensitivity		= Mathf.Clamp01(val);
		sensitivity = Mathf.Lerp(minSensitivity, maxSensitivity, sensitivity);
		PlayerPrefs.SetFloat("Mouse Sensitivity", sensitivity );	
		InputEx.SetSensitivity();
	}
}
