using UnityEngine;

[ExecuteInEditMode]
public class CreateHybridSignedDistanceTexture : MonoBehaviour {

	public Texture2D signedDistanceTexture;
	public Texture2D normalMippedTexture;

	internal Texture2D controlTex;


	// Use this for initialization
	void Start () {
		// Both textures must be the same size, or the component is disabled and Start ends.
		if (signedDistanceTexture.width != normalMippedTexture.width) {
			GeneratedPlugin.DebugLogError("width needs to be the same");
			this.enabled = false;
		}
		if (signedDistanceTexture.height != normalMippedTexture.height) {
			GeneratedPlugin.DebugLogError("height needs to be the same");
			this.enabled = false;
		}
		if (!this.enabled) return;
		
		// Copies only mip 0 of the distance texture. Apply(false) leaves the other mips of the
		// normal texture unchanged.
		normalMippedTexture.SetPixels(signedDistanceTexture.GetPixels(0),0);
		normalMippedTexture.Apply(false);

		
		controlTex = new Texture2D(signedDistanceTexture.width, signedDistanceTexture.height, TextureFormat.Alpha8, true);

		Color fullOn = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		Color fullOff = new Color(0.0f, 0.0f, 0.0f, 0.0f);

		Color[] colors = null;
		// Full at mip 0 and zero on mips 1 to 7, so trilinear sampling fades from 1 toward 0 as
		// the texture shrinks. This needs at least 8 mip levels, so textures of 128 pixels or
		// more.
		for (int i = 0; i < 8; i ++) {
			colors = controlTex.GetPixels(i);
			for (int j = 0; j < colors.Length; j ++) {
				if (i == 0) {
					colors[j] = fullOn;
				} else {
					colors[j] = fullOff;
				}

			}
			controlTex.SetPixels(colors,i);
		}
		controlTex.Apply(false);

		
		controlTex.filterMode = FilterMode.Trilinear;

		// Outside play mode the shared material is set, as reading material there makes a copy each time.
		Material mat = Application.isPlaying ? this.renderer.material : this.renderer.sharedMaterial;
		mat.SetTexture ("_MainTex", normalMippedTexture);
		mat.SetTexture ("_ControlTex", controlTex);

	}

	void OnDestroy() {
		DestroyImmediate(controlTex);
	}

	private void Update() {
		transform.Rotate(new Vector3(0,1,0));
	}

}
