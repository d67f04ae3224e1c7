/*
 * Shares materials across sprites and text by caching one material per description with a
 * reference count. GetMaterial builds a copy of one of three base materials on a miss, or
 * increments the count on a hit, and ReleaseMaterial decrements it and destroys the material at
 * zero. Each GetMaterial call needs a matching ReleaseMaterial.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * This class manages MUI materials, used to prevent the engine from instancing a new material for each sprite/font/etc.
 * This is also useful so you don't have to fuss with keeping track of which materials you've instantiated yourself.
 */
public static class MUIMaterialManager {
	/// <summary>
	/// Templates copied for each new material, never handed out directly.
	/// </summary>
	private static Material _spriteMaterial;
	private static Material _opaqueSpriteMaterial;
	private static Material _textMaterial;
	private static bool initialized;

	/// <summary>
	/// Lookups depend on how MUISpriteMaterialDesc compares for equality.
	/// </summary>
	private static Dictionary<MUISpriteMaterialDesc, MUIMaterialPtr> materials
		= new Dictionary<MUISpriteMaterialDesc,MUIMaterialPtr>();

	public static void Initialize() {
		if(initialized)
			return;

		_spriteMaterial = new Material(Shader.Find("Particles/Alpha Blended Z-enabled"));
		_opaqueSpriteMaterial = new Material(Shader.Find("Particles/UI Opaque"));
		_textMaterial = new Material(Shader.Find("GUI/FRG DistanceField"));
		initialized = true;
	}

	public static Material GetMaterial( MUISpriteMaterialDesc matDesc ) {
		// A destroyed base material compares equal to null in Unity, so all three are rebuilt.
		if(_spriteMaterial == null || _textMaterial == null || _opaqueSpriteMaterial == null) {
			initialized = false;
		}

		if(!initialized) {
			Initialize();
		}

		MUIMaterialPtr matPtr;
		materials.TryGetValue(matDesc, out matPtr);

		Material material;
		// An entry whose material was destroyed is replaced, restarting its count at 1.
		if(matPtr == null || matPtr.material == null) {
			if(matDesc.isText) {
				material = new Material(_textMaterial);
				material.SetTexture("_ControlTex", matDesc.ctrlTexture);
				material.SetFloat("_AlphaMin", matDesc.distFieldAlphaMin);
				material.SetFloat("_AlphaMax", matDesc.distFieldAlphaMax);
				material.SetFloat("_OutlineAlphaMin", matDesc.distFieldOutlineMin);
				material.SetFloat("_OutlineAlphaMax", matDesc.distFieldOutlineMax);
				material.SetColor("_OutlineColor", matDesc.outlineColor);
			} else if(matDesc.isOpaque) {
				material = new Material(_opaqueSpriteMaterial);
			} else {
				material = new Material(_spriteMaterial);
			}

			material.mainTexture = matDesc.mainTexture;
			materials[matDesc] = new MUIMaterialPtr(material);
			material.hideFlags = HideFlags.HideInInspector;
		} else {
			matPtr.refCount++;
			material = matPtr.material;
		}

		return material;
	}
	
	/// <summary>
	/// Unknown descriptions are ignored. DestroyImmediate is used outside play mode because Destroy
	/// is not allowed there.
	/// </summary>
	public static void ReleaseMaterial( MUISpriteMaterialDesc matDesc ) {
		if(materials.ContainsKey(matDesc)) {
			MUIMaterialPtr matPtr = materials[matDesc];
			matPtr.refCount--;
			if(matPtr.refCount == 0) {
				if(!Application.isPlaying) { 
					Object.DestroyImmediate(matPtr.material);
				} else {
					Object.Destroy(matPtr.material);
				}
				materials.Remove(matDesc);
			}
		}
	}

}

/*
 * Material pointer with a ref count.
 */
public class MUIMaterialPtr {
	public Material material;
	/// <summary>
	/// Starts at 1 for the caller that created it.
	/// </summary>
	public int refCount = 1;
	
	public MUIMaterialPtr( Material mat ) {
		this.material = mat;
	}
}
