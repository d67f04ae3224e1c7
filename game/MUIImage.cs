/*
 * Draws a texture as a flat Unity mesh on its own GameObject, either as a single quad or as a
 * nine-slice panel whose borders keep a fixed world size, at 100 texture pixels per world unit. A
 * texture asset supplies the texture, its UV rectangle and four border widths, which are copied
 * into fields before a rebuild is flagged. LateUpdate calls SpriteUpdate, which on its first call
 * finds or adds the MeshRenderer and MeshFilter, and afterwards regenerates the mesh only when the
 * rebuild flag is set. Materials come from MUIMaterialManager, keyed by texture and opacity, and
 * are handed back on rebuild, Nuke and destroy. Replace lets a keyed string, asset reference or
 * raw texture swap, hide or restore the image.
 */
using UnityEngine;

/// <summary>
/// The component also runs in the editor, so OnEnable and LateUpdate build the mesh while a scene
/// is being edited.
/// </summary>
[ExecuteInEditMode]
public class MUIImage : Replaceable
{
	public MUITextureAsset textureAsset;
	/// <summary>
	/// Copied from textureAsset; while it is null, RebuildMesh empties the mesh instead of drawing.
	/// </summary>
	private Texture2D texture;
	public bool isOpaque;
	public bool isScale9 = false;
	
	public MeshRenderer mr;
	public MeshFilter mf;

	private Mesh mesh;
	
	/// <summary>
	/// Size in world units; a zero width or height makes RebuildMesh derive both from the texture's
	/// pixel size.
	/// </summary>
	public float width;
	public float height;
	private Color color = Color.white;
	[SerializeField]
	private Rect texCoords = new Rect(0,0,1,1);
	private float alpha = 1;
	/// <summary>
	/// Starts at zero, so the first LateUpdate of a scale-9 image with a nonzero scale flags a
	/// rebuild.
	/// </summary>
	private Vector3 lastScale = Vector3.zero;
	
	private string replaceName = string.Empty;
	
	/// <summary>
	/// Border widths in texture pixels, used for UV insets.
	/// </summary>
	private int scale9borderLeft = 0;
	private int scale9borderRight = 0;
	private int scale9borderTop = 0;
	private int scale9borderBottom = 0;
	
	/// <summary>
	/// The same borders in world units at 0.01 per pixel, so a 20-pixel border becomes 0.2.
	/// </summary>
	private float scale9borderLeftAdjusted =  0;
	private float scale9borderRightAdjusted =  0;
	private float scale9borderTopAdjusted =  0;
	private float scale9borderBottomAdjusted =  0;
	
	private bool scale9hideCenter = false;
	
	private bool hasMaterial = false;
	private MUISpriteMaterialDesc materialDesc;
	private bool initialized = false;
	
	private bool _needsRebuild = false;
	private bool needsRebuild { 
		get { return _needsRebuild; }
		set { _needsRebuild = value;}
	}
	
	public Rect clippingRect;
	
	/// <summary>
	/// Captured on the first Replace call so that "mui_show" can restore the image as it was.
	/// </summary>
	private MUITextureAsset originalTexAsset;
	
	public MUIImage ()
	{
	}

	/// <summary>
	/// A null asset changes nothing here, because InitTextureFromTexAsset skips null and the
	/// previous texture and borders stay.
	/// </summary>
	public void SetImageTexture(MUITextureAsset textureAssetIn)
	{
		textureAsset = textureAssetIn;
		InitTextureFromTexAsset();
	}

	protected void OnEnable()
	{
		InitTextureFromTexAsset();
	}

	public void LateUpdate()
	{
		// Scale-9 vertices divide the border widths by the lossy scale, so any change in world
		// scale needs new positions; a plain quad just scales with its transform.
		if(isScale9 && transform.lossyScale != lastScale)
		{
			lastScale = transform.lossyScale;
			needsRebuild = true;
		}
		SpriteUpdate();

	}

	private void InitTextureFromTexAsset()
	{
		if(textureAsset != null)
		{
			texture = textureAsset.texture;
			texCoords = textureAsset.GetTexCoord();
			scale9borderLeft = textureAsset.scale9GridBorderLeft;
			scale9borderLeftAdjusted = scale9borderLeft * 0.01f;
			scale9borderRight = textureAsset.scale9GridBorderRight;
			scale9borderRightAdjusted = scale9borderRight * 0.01f;
			scale9borderTop = textureAsset.scale9GridBorderTop;
			scale9borderTopAdjusted  = scale9borderTop * 0.01f;
			scale9borderBottom = textureAsset.scale9GridBorderBottom;
			scale9borderBottomAdjusted = scale9borderBottom * 0.01f;
			scale9hideCenter = textureAsset.scale9GridHideCenter;

			isOpaque = textureAsset.useOpaqueShader;
			// Any nonzero border turns on nine-slice mode; for example, borders 0, 0, 8, 0 give
			// true.
			isScale9 = !(scale9borderLeft == 0 && scale9borderRight == 0 && scale9borderTop == 0 && scale9borderBottom == 0);

			needsRebuild = true;
		}

	}

	public void SpriteUpdate()
	{
		// The first call sets up components and builds the mesh whatever the flag says.
		if (!initialized) SpriteOnEnable();
		
		if (needsRebuild)
		{
			RebuildMesh();
			needsRebuild = false;
		}
	} 
	
	void SpriteOnEnable () 
	{
		// In play mode a repeat call returns at once; outside play mode it redoes setup and the
		// rebuild.
		if (initialized && Application.isPlaying) return;
		
		// Find the renderer
		if (mr == null)
		{
			mr = (MeshRenderer)GetComponent(typeof(MeshRenderer));
			if (mr == null) mr = gameObject.AddComponent<MeshRenderer>();
		}
		
		// DontSave keeps the generated components from being written to the scene.
		mr.hideFlags = HideFlags.DontSave;
		mr.enabled = true;

		// Find the mesh filter
		if (mf == null)
		{
			mf = (MeshFilter)GetComponent(typeof(MeshFilter));
			if (mf == null) mf = gameObject.AddComponent<MeshFilter>();
		}

		mf.hideFlags = HideFlags.DontSave;

		RebuildMesh();
		needsRebuild = false;
		initialized = true;
		
	}

	void OnDestroy() 
	{
		ReleaseMaterial();
	}

	private void ReleaseMaterial()
	{
//		If the mesh renderer is created,
//		the material is not null, and
//		the texture is not null
		if(mr != null && mr.sharedMaterial != null && texture != null)
		{
			MUIMaterialManager.ReleaseMaterial(materialDesc);		
		}
	}

	// Adjust the scale of the widget to make pixels match the screen
	public void ResizeToTexture ()
	{
		MakeSpriteSizeBasedOnTextureSize();
		RebuildMesh();
	}
	
	// Adjust the scale of the widget to make pixels match the screen
	void MakeSpriteSizeBasedOnTextureSize ()
	{
		// For example, a 256-pixel-wide texture with a UV width of 0.5 gives 256 × 0.5 × 0.01 =
		// 1.28 units.
		width = texture.width * texCoords.width * 0.01f;
		height = texture.height * texCoords.height * 0.01f;
	}

	/// <summary>
	/// Folds the local scale into width and height and resets the scale to one, so width 2 at scale
	/// x 3 becomes width 6 at scale 1.
	/// </summary>
	public void ApplyTransform()
	{
		Vector3 localScale = this.transform.localScale;
		width *= localScale.x;
		height *= localScale.y;
		this.transform.localScale = Vector3.one;
		needsRebuild = true;
	}


	public void RebuildMesh ()
	{
		// Without both components nothing can be drawn, so a call made before SpriteOnEnable
		// returns without effect.
		if (mf == null || mr == null) return;
		
		// A new mesh is made when there is none or the filter no longer holds one.
		if (mesh == null || mf.sharedMesh == null)
		{
			mesh = new Mesh();
			mesh.name = "Sprite";
			if (mf != null) mf.sharedMesh = mesh;
		}
		if (texture != null)
		{		
			if (width == 0 || height == 0)
			{
				MakeSpriteSizeBasedOnTextureSize();
			}

			var ls = transform.lossyScale;
			
			var x0 = 0f;
			var y0 = 0f;
			var x1 = 0f; //as interpolated to screen dimensions
			var y1 = 0f; //as interpolated to screen dimensions
			var u0 = 0f; //as interpolated to texture dimensions
			var v0 = 0f; //as interpolated to texture dimensions
			var u1 = 1f; //as interpolated to texture dimensions
			var v1 = 1f; //as interpolated to texture dimensions
			

				// The quad is centred on the pivot, so a width of 4 gives x0 = -2 and x1 = 2.
				x0 = 0 * width - width *.5f;
				x1 = 1 * width - width * .5f;
				y0 = 0 * height- height *.5f;
				y1 = 1 * height  - height *.5f;
				
				u0 = texCoords.xMin + 0 * texCoords.width;
				u1 = texCoords.xMin + 1 * texCoords.width;
				v0 = texCoords.yMin + 0 * texCoords.height;
				v1 = texCoords.yMin + 1 * texCoords.height;
			
			Vector3[] tempVectors; 
			int[] tempIndices;
			Vector2[] tempUvs;
			Color[] tempColors;
			// The alpha of color is replaced by the separate alpha field.
			var generatedColor = new Color(color.r, color.g, color.b, alpha);
			
			if(!isScale9)
			{
				tempVectors = new Vector3[] {
					new Vector3(x0, y0, 0),
					new Vector3(x1, y0, 0),
					new Vector3(x1,  y1, 0),
					new Vector3(x0, y1, 0),
				};
				
				// Two triangles that share the 1–3 diagonal.
				tempIndices = new int[] {
					1,0,3,
					1,3,2
				};
	
				tempUvs = new Vector2[] {
					new Vector2(u0, v0),
					new Vector2(u1, v0),
					new Vector2(u1, v1),
					new Vector2(u0, v1),
				};
				
				tempColors = new Color[4];
				
			} else{

				// Sixteen vertices in four corner groups (top-left, top-right, bottom-left,
				// bottom-right). Laid out as a grid, the rows read 0 1 4 5, 2 3 6 7, 8 9 12 13 and
				// 10 11 14 15. Inner edges are inset by the border divided by lossy scale, so a
				// 0.2 border at scale 2 is 0.1 locally and 0.2 in the world.
				tempVectors = new Vector3[] {
					new Vector3(x0, y1, 0),
					new Vector3(x0 + scale9borderLeftAdjusted/ls.x, y1, 0),
					new Vector3(x0,  y1 - scale9borderTopAdjusted/ls.y, 0),
					new Vector3(x0 + scale9borderLeftAdjusted/ls.x,  y1 - scale9borderTopAdjusted/ls.y, 0),

					new Vector3(x1 - scale9borderRightAdjusted/ls.x, y1 , 0),
					new Vector3(x1 , y1, 0),
					new Vector3(x1 - scale9borderRightAdjusted/ls.x,  y1 - scale9borderTopAdjusted/ls.y, 0),
					new Vector3(x1,  y1 - scale9borderTopAdjusted/ls.y, 0),

					new Vector3(x0,  y0 + scale9borderBottomAdjusted/ls.y, 0),
					new Vector3(x0 + scale9borderLeftAdjusted/ls.x,  y0 + scale9borderBottomAdjusted/ls.y, 0),
					new Vector3(x0, y0, 0),
					new Vector3(x0 + scale9borderLeftAdjusted/ls.x, y0, 0),

					new Vector3(x1 - scale9borderRightAdjusted/ls.x,  y0 + scale9borderBottomAdjusted/ls.y, 0),
					new Vector3(x1,  y0 + scale9borderBottomAdjusted/ls.y, 0),
					new Vector3(x1 - scale9borderRightAdjusted/ls.x, y0 , 0),
					new Vector3(x1 , y0, 0),
				};

				// The full grid has 18 triangles, so 54 indices; hiding the center drops its 2
				// triangles, leaving 48.
				var numIndices = 54;
				if(scale9hideCenter)
				{
					numIndices = 48;
				}

				tempIndices = new int[numIndices];
				
				// Write position in tempIndices; each grid cell adds two triangles, so index
				// advances by 6 per cell.
				var index = 0;
				
				//row 1
				tempIndices[index] = 0;
				tempIndices[index + 1] = 1;
				tempIndices[index + 2] = 2;
				index+=3;
				
				tempIndices[index] = 1;
				tempIndices[index + 1] = 3;
				tempIndices[index + 2] = 2;
				index+=3;
				
				tempIndices[index] = 1;
				tempIndices[index + 1] = 4;
				tempIndices[index + 2] = 3;
				index+=3;
				
				tempIndices[index] = 4;
				tempIndices[index + 1] = 6;
				tempIndices[index + 2] = 3;
				index+=3;
				
				tempIndices[index] = 4;
				tempIndices[index + 1] = 5;
				tempIndices[index + 2] = 6;
				index+=3;
				
				tempIndices[index] = 5;
				tempIndices[index + 1] = 7;
				tempIndices[index + 2] = 6;
				index+=3;
				
				//row 2
				tempIndices[index] = 2;
				tempIndices[index + 1] = 3;
				tempIndices[index + 2] = 8;
				index+=3;
				
				tempIndices[index] = 3;
				tempIndices[index + 1] = 9;
				tempIndices[index + 2] = 8;
				index+=3;

				// The centre cell is the quad 3, 6, 9, 12; skipping it leaves a hole, and the
				// final count matches the 48-entry array.
				if(!scale9hideCenter)
				{

					tempIndices[index] = 3;
					tempIndices[index + 1] = 6;
					tempIndices[index + 2] = 9;
					index+=3;
					
					tempIndices[index] = 6;
					tempIndices[index + 1] = 12;
					tempIndices[index + 2] = 9;
					index+=3;
				}
				
				tempIndices[index] = 6;
				tempIndices[index + 1] = 7;
				tempIndices[index + 2] = 12;
				index+=3;
				
				tempIndices[index] = 7;
				tempIndices[index + 1] = 13;
				tempIndices[index + 2] = 12;
				index+=3;
				
				//row 3
				tempIndices[index] = 8;
				tempIndices[index + 1] = 9;
				tempIndices[index + 2] = 10;
				index+=3;
				tempIndices[index] = 9;
				tempIndices[index + 1] = 11;
				tempIndices[index + 2] = 10;
				index+=3;
				
				tempIndices[index] = 9;
				tempIndices[index + 1] = 12;
				tempIndices[index + 2] = 11;
				index+=3;
				
				tempIndices[index] = 12;
				tempIndices[index + 1] = 14;
				tempIndices[index + 2] = 11;
				index+=3;
				
				tempIndices[index] = 12;
				tempIndices[index + 1] = 13;
				tempIndices[index + 2] = 14;
				index+=3;
				
				tempIndices[index] = 13;
				tempIndices[index + 1] = 15;
				tempIndices[index + 2] = 14;
				index+=3;


				// Pixel borders become UV offsets from the texCoords edges; for example, 16 pixels
				// on a 256-pixel texture gives 0.0625.
				var borderLeft = (float)scale9borderLeft / texture.width;
				var borderRight = (float)scale9borderRight / texture.width;
				var borderTop = (float)scale9borderTop / texture.height;
				var borderBottom = (float)scale9borderBottom / texture.height;

				// UVs follow the same order as the sixteen vertices, so each corner block samples
				// the matching corner of the texture.
				tempUvs = new Vector2[] {
					new Vector2(u0, v1),
					new Vector2(u0 + borderLeft, v1),
					new Vector2(u0,  v1 - borderTop),
					new Vector2(u0 + borderLeft,  v1 - borderTop),
					
					new Vector2(u1 - borderRight, v1),
					new Vector2(u1 , v1),
					new Vector2(u1 - borderRight,  v1 - borderTop),
					new Vector2(u1,  v1 - borderTop),

					new Vector2(u0,  v0 + borderBottom),
					new Vector2(u0 + borderLeft,  v0 + borderBottom),
					new Vector2(u0 , v0),
					new Vector2(u0 + borderLeft, v0),
					
					new Vector2(u1 - borderRight,  v0 + borderBottom),
					new Vector2(u1,  v0 + borderBottom),
					new Vector2(u1 - borderRight, v0),
					new Vector2(u1 , v0),
				};

				tempColors = new Color[16];
			}
			
			// Every vertex gets the same tint, so SetColor and SetAlpha take effect only through a
			// rebuild.
			for (int i=0; i<tempColors.Length; ++i) tempColors[i] = generatedColor;
				
			// Clearing first stops old triangle indices from pointing past a shorter vertex array,
			// as happens when switching from 16 vertices to 4.
			mesh.Clear();
			mesh.vertices = tempVectors;
			mesh.uv = tempUvs;
			mesh.colors = tempColors;
			mesh.triangles = tempIndices;
			mesh.RecalculateBounds();

			// Each GetMaterial is matched by one ReleaseMaterial with the description it acquired;
			// this releases the previous acquisition before a new one.
			if (hasMaterial && Application.isPlaying) ReleaseMaterial();
			// Each rebuild stores a new description in materialDesc, which is the one
			// ReleaseMaterial hands back later.
			mr.sharedMaterial = MUIMaterialManager.GetMaterial(materialDesc = new MUISpriteMaterialDesc(texture, isOpaque));
			hasMaterial = true;
			
		} else{
			// With no texture the mesh is emptied, and the renderer keeps whatever material it
			// had.
			mesh.Clear();
			mesh.RecalculateBounds();
		}
	}

	public void Nuke()
	{
		// Acts only after Replace has loaded an asset by name, because only that path sets
		// replaceName.
		if(!string.IsNullOrEmpty(replaceName))
		{
			SetImageTexture(null);
			renderer.enabled = false;
			// The shared material is given back and taken off, rather than copied to clear its texture.
			if (hasMaterial) ReleaseMaterial();
			hasMaterial = false;
			renderer.sharedMaterial = null;
		}
	}

	public override void Replace(string keyIn, object replacement)
	{
		base.Replace(keyIn, replacement);

		// The first Replace records the asset in place before any swap.
		if(originalTexAsset == null)
		{
			originalTexAsset = textureAsset;
		}

		// replacementKey comes from the base class; a different key leaves the image untouched.
		if(string.Equals(replacementKey, keyIn))
		{
			if(replacement.GetType() != typeof(Texture2D))
			{
				var name = string.Empty;

				if(replacement.GetType() == typeof(string))
				{
					name = (string)replacement;

					if(name == "mui_hide")
					{
						// Makes sure the renderer exists before it is disabled.
						SpriteOnEnable();
						renderer.enabled = false;
						return;
					} 

					if(name == "mui_show")
					{
						renderer.enabled = true;
						// Re-enables drawing and restores the asset captured on the first Replace.
						SetImageTexture(originalTexAsset);
						return;
					}
					name = (string)replacement;
				}
				else if(replacement.GetType() == typeof(AssetManagerRef))
				{
					var assetManagerRef = (AssetManagerRef)replacement;
					// Uses AssetManagerRef's conversion to string; any other type leaves name
					// empty.
					name = (string)assetManagerRef;            		             
				}


				MUITextureAsset newTexAsset = null;
				newTexAsset = AssetManager.instance.GetAsset<MUITextureAsset>(name);
				// A null lookup result leaves the current texture in place, because
				// SetImageTexture ignores null.
				SetImageTexture(newTexAsset);
				replaceName = name;
			}
			else
			{
				var tex = (Texture2D)replacement;
				// A raw texture is wrapped in a fresh asset so that it goes through the same setup
				// path.
				var tempTexAsset = new MUITextureAsset();
				tempTexAsset.texture = tex;
				SetImageTexture(tempTexAsset);
			}
		}
	}

	public void SetColor(Color color)
	{
		this.color = color;
		// Only flags the change; the mesh picks up the new color on the next SpriteUpdate.
		needsRebuild = true;
	}

	public void SetAlpha(float alpha)
	{
		this.alpha = alpha;
		needsRebuild = true;
	}

	public float GetAlpha()
	{
		return alpha;
	}

	public void ApplyScale(Vector3 scale)
	{
		// Unlike ApplyTransform, this scales the size and leaves the transform untouched.
		width = width * scale.x;
		height = height * scale.y;
		needsRebuild = true;
	}

}
