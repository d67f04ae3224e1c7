using UnityEngine;

/// <summary>
/// A UI image as an asset: the texture, the part of it the image uses (all of it unless the image
/// sits in an atlas), the nine-slice borders in texture pixels and the shader choice.
/// </summary>
public class MUITextureAsset : ScriptableObject {
	[SerializeField]
	private Texture2D _texture;
	[SerializeField]
	private Rect texCoord = new Rect(0, 0, 1, 1);

	public int scale9GridBorderLeft;
	public int scale9GridBorderRight;
	public int scale9GridBorderTop;
	public int scale9GridBorderBottom;
	// The centre cell of a nine-slice image is left out, for frames.
	public bool scale9GridHideCenter;
	public bool useOpaqueShader;

	public Texture2D texture {
		get { return _texture; }
		set { _texture = value; }
	}

	public Rect GetTexCoord() {
		return texCoord;
	}
}
