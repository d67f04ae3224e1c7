using UnityEngine;

//test for calculating blur based on camera coverage
public class CreateFilterWidthTexture
{
	public CreateFilterWidthTexture ()
	{
	}

	//creates a mipmapped texture whose value in each mip level encodes a filter width for that level
	public static Texture2D CreateTexture()
	{
		int miplevels = 10;
		// With 10 levels s is 512, so the chain runs 512 down to 1 and has exactly miplevels
		// levels.
		int s = (1 << (miplevels - 1)); //desired size (also width) of highest resolution mip of result texture

		Texture2D widthTex = new Texture2D (s, s, TextureFormat.Alpha8, true);

		for (int i = 0; i < miplevels; i++) {
			//set the mipmap to the same color
			Color[] cols = widthTex.GetPixels (i);
			// Level 0 gets 9*16/255 and level 9 gets 0, so the value falls as resolution drops.
			int desiredMip = miplevels - 1 - i; //16/255 per mip level
			float width = desiredMip * 16f / 255f;
			GeneratedPlugin.DebugLog ("setting level " + i + " " + width);
			for (int j = 0; j < cols.Length; j++) {
                cols[j] = new Color(width, width,width, width);
            }
			widthTex.SetPixels (cols, i);
		}
		widthTex.filterMode = FilterMode.Trilinear;
		// Passing false keeps the hand-filled mips instead of regenerating them from level 0.
		widthTex.Apply (false);
		for (int i = 0; i < miplevels; i++) {
			Color[] cols = widthTex.GetPixels ( i);
			GeneratedPlugin.DebugLog ("level " + i + " " + cols[0]);
		}
		// Kept across scene loads because the global shader texture below still points at it.
		GameObject.DontDestroyOnLoad (widthTex);
		Shader.SetGlobalTexture ("_FILTER_WIDTH_TEX", widthTex);
		return widthTex;
	}
}
