using UnityEngine;

/// <summary>
/// Everything that makes one UI material differ from another. MUIMaterialManager keys its shared
/// materials by it, so two descriptions with the same values are equal and hash alike.
/// </summary>
public class MUISpriteMaterialDesc {
	public Texture mainTexture;
	public bool isOpaque;

	// Distance-field text; the values go to the text shader's parameters.
	public bool isText;
	public Texture ctrlTexture;
	public float distFieldAlphaMin;
	public float distFieldAlphaMax;
	public float distFieldOutlineMin;
	public float distFieldOutlineMax;
	public Color outlineColor;

	public MUISpriteMaterialDesc( Texture2D mainTexture, bool isOpaque ) {
		this.mainTexture = mainTexture;
		this.isOpaque = isOpaque;
	}

	public override bool Equals( object obj ) {
		MUISpriteMaterialDesc other = obj as MUISpriteMaterialDesc;
		if(other == null) {
			return false;
		}
		return SameTexture(mainTexture, other.mainTexture)
			&& isOpaque == other.isOpaque
			&& isText == other.isText
			&& SameTexture(ctrlTexture, other.ctrlTexture)
			&& distFieldAlphaMin == other.distFieldAlphaMin
			&& distFieldAlphaMax == other.distFieldAlphaMax
			&& distFieldOutlineMin == other.distFieldOutlineMin
			&& distFieldOutlineMax == other.distFieldOutlineMax
			&& outlineColor.Equals(other.outlineColor);
	}

	public override int GetHashCode() {
		int hash = TextureHash(mainTexture);
		hash = hash * 31 + (isOpaque ? 1 : 0);
		hash = hash * 31 + (isText ? 1 : 0);
		hash = hash * 31 + TextureHash(ctrlTexture);
		hash = hash * 31 + distFieldAlphaMin.GetHashCode();
		hash = hash * 31 + distFieldAlphaMax.GetHashCode();
		hash = hash * 31 + distFieldOutlineMin.GetHashCode();
		hash = hash * 31 + distFieldOutlineMax.GetHashCode();
		hash = hash * 31 + outlineColor.GetHashCode();
		return hash;
	}

	// The same texture object, not one with equal contents.
	private static bool SameTexture( Texture a, Texture b ) {
		return ReferenceEquals(a, b);
	}

	private static int TextureHash( Texture t ) {
		return ReferenceEquals(t, null) ? 0 : t.GetInstanceID();
	}
}
