using UnityEngine;

[ExecuteInEditMode]
// this is a bit of a hack right now
// we can't currently determine whether shadows are available
// in a webplayer, so shadow strength is used

public class SunController : MonoBehaviour {

	private float originalShadowStrength;
	public float forwardShadowStrength;

	// Use this for initialization
	void Start () {
		originalShadowStrength = light.shadowStrength;
	}
	

	/// <summary>
	/// Deferred rendering keeps the strength read in Start, and any other path uses
	/// forwardShadowStrength. Camera.main must exist.
	/// </summary>
	internal void UpdateShadowStrength() {
		
		if (Camera.main.renderingPath == RenderingPath.DeferredLighting) {
			light.shadowStrength = originalShadowStrength;
		} else {
			light.shadowStrength = forwardShadowStrength;
		}
	}
}
