/*
 * Fades the attached light linearly with distance from the main camera: full intensity up to
 * startFadeDistance, switched off at endFadeDistance.
 */
using UnityEngine;

public class LightDiminisher : MonoBehaviour {
	
	public float startFadeDistance = 10.0f;
	public float endFadeDistance = 40.0f;
	
	private float intensity;
	
	void Start () {
		intensity = light.intensity;
	}
	
	private void Update() {
		if (Camera.main == null) {
			return;
		}
		float dist = (Camera.main.transform.position - transform.position).magnitude;
		if (dist >= endFadeDistance) {
			light.enabled = false;
		} else if (dist <= startFadeDistance) {
			light.enabled = true;
			light.intensity = intensity;
		} else {
			light.enabled = true;
			// E.g. with 10 and 40 at distance 25, intensity × 15/30 gives half.
			light.intensity = intensity * (endFadeDistance - dist)/(endFadeDistance - startFadeDistance);
		}
	}
}
