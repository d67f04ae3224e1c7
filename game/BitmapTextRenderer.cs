using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws a string with a bitmap font: one textured quad per glyph, laid out from the transform's
/// origin rightwards and down, line by line. As a Replaceable it shows the value handed to its key.
/// </summary>
public class BitmapTextRenderer : Replaceable {
	public BitmapFontData font;
	// The font's page; glyph regions are in its pixels, measured from its top left.
	public Texture2D fontTexture;
	// World units per font pixel, the 100 pixels per unit of the UI images.
	public float pixelScale = 0.01f;
	public Color color = Color.white;

	[SerializeField]
	private string _text = string.Empty;

	private Dictionary<int, SerializableBitmapCharInfo> glyphs;
	private MeshFilter mf;
	private MeshRenderer mr;
	private Mesh mesh;
	private bool hasMaterial;

	public string text {
		get { return _text; }
		set { SetText(value); }
	}

	public void SetText( string newText ) {
		_text = newText ?? string.Empty;
		RebuildMesh();
	}

	public override void Replace( string key, object replacement ) {
		base.Replace(key, replacement);
		if(string.Equals(replacementKey, key)) {
			SetText(System.Convert.ToString(replacement));
		}
	}

	void OnDestroy() {
		ReleaseMaterial();
	}

	private void RebuildMesh() {
		if(mf == null) {
			mf = GetComponent<MeshFilter>();
			if(mf == null) mf = gameObject.AddComponent<MeshFilter>();
			mr = GetComponent<MeshRenderer>();
			if(mr == null) mr = gameObject.AddComponent<MeshRenderer>();
		}
		if(mesh == null) {
			mesh = new Mesh();
			mesh.name = "Text";
			mf.sharedMesh = mesh;
		}
		mesh.Clear();
		if(font == null || fontTexture == null) {
			mesh.RecalculateBounds();
			return;
		}

		if(glyphs == null) {
			glyphs = new Dictionary<int, SerializableBitmapCharInfo>();
			foreach(SerializableBitmapCharInfo info in font.charInfos) {
				glyphs[info.Character] = info;
			}
		}

		List<Vector3> vertices = new List<Vector3>();
		List<Vector2> uvs = new List<Vector2>();
		List<int> triangles = new List<int>();
		float texWidth = fontTexture.width;
		float texHeight = fontTexture.height;
		// The pen, in font pixels; y grows downwards from the first line's top.
		float penX = 0f;
		float penY = 0f;
		int previous = -1;

		foreach(char c in _text) {
			if(c == '\n') {
				penX = 0f;
				penY += font.lineSpacing;
				previous = -1;
				continue;
			}
			SerializableBitmapCharInfo glyph;
			if(!glyphs.TryGetValue(c, out glyph)) {
				continue;
			}
			penX += Kerning(glyph, previous, c);

			Rect region = glyph.Region;
			float left = (penX + glyph.XOffset) * pixelScale;
			float right = left + region.width * pixelScale;
			float top = -(penY + glyph.YOffset) * pixelScale;
			float bottom = top - region.height * pixelScale;

			float u0 = region.x / texWidth;
			float u1 = (region.x + region.width) / texWidth;
			float v1 = 1f - region.y / texHeight;
			float v0 = 1f - (region.y + region.height) / texHeight;

			int first = vertices.Count;
			vertices.Add(new Vector3(left, bottom, 0));
			vertices.Add(new Vector3(right, bottom, 0));
			vertices.Add(new Vector3(right, top, 0));
			vertices.Add(new Vector3(left, top, 0));
			uvs.Add(new Vector2(u0, v0));
			uvs.Add(new Vector2(u1, v0));
			uvs.Add(new Vector2(u1, v1));
			uvs.Add(new Vector2(u0, v1));
			triangles.Add(first + 1); triangles.Add(first); triangles.Add(first + 3);
			triangles.Add(first + 1); triangles.Add(first + 3); triangles.Add(first + 2);

			penX += glyph.XAdvance;
			previous = c;
		}

		Color[] colors = new Color[vertices.Count];
		for(int i = 0; i < colors.Length; ++i) colors[i] = color;

		mesh.vertices = vertices.ToArray();
		mesh.uv = uvs.ToArray();
		mesh.colors = colors;
		mesh.triangles = triangles.ToArray();
		mesh.RecalculateBounds();

		if(!hasMaterial) {
			mr.sharedMaterial = MUIMaterialManager.GetMaterial(new MUISpriteMaterialDesc(fontTexture, false));
			hasMaterial = true;
		}
	}

	// The pixels a kerning pair of the previous and this character adds between them.
	private static int Kerning( SerializableBitmapCharInfo glyph, int previous, char c ) {
		if(previous < 0 || glyph.KerningPairs == null) {
			return 0;
		}
		foreach(SerializableKerningPair pair in glyph.KerningPairs) {
			if(pair.LeftChar == previous && pair.RightChar == c) {
				return pair.Amount;
			}
		}
		return 0;
	}

	private void ReleaseMaterial() {
		if(hasMaterial) {
			MUIMaterialManager.ReleaseMaterial(new MUISpriteMaterialDesc(fontTexture, false));
			hasMaterial = false;
		}
	}
}
