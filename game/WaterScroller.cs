using UnityEngine;


[ExecuteInEditMode]
public class WaterScroller : MonoBehaviour {

	public float scrollU1 = 0.1f;
	public float scrollV1 = 0.1f;

	public float scrollU2 = 0.1f;
	public float scrollV2 = 0.1f;

	
	private void Update() {
		// Offsets wrap at 1 so they stay small as Time.time grows. Time 25 at speed 0.1 gives 0.5.
		// The two normal maps scroll independently.
		float ftu1 = Time.time * scrollU1 % 1.0f;
		float ftv1 = Time.time * scrollV1 % 1.0f;
		
		// Outside play mode the shared material is scrolled, as reading material there makes a copy each time.
		Material mat = Application.isPlaying ? gameObject.renderer.material : gameObject.renderer.sharedMaterial;
		mat.SetTextureOffset ("_BumpMap", new Vector2 (ftu1, ftv1));
		float ftu2 = Time.time * scrollU2 % 1.0f;
		float ftv2 = Time.time * scrollV2 % 1.0f;
		mat.SetTextureOffset ("_BumpMap2", new Vector2 (ftu2, ftv2));
	}

}
