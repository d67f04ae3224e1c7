using UnityEngine;

/// <summary>
/// A part of a UI prefab whose content can be swapped at run time by name: Util.DoReplacements
/// hands it the value stored under its replacementKey. Each kind (image, text) overrides Replace
/// with its own way of taking the value.
/// </summary>
public class Replaceable : MonoBehaviour {
	public string replacementKey = string.Empty;

	// The base holds no content of its own, so there is nothing for it to swap.
	public virtual void Replace( string key, object replacement ) {
	}
}
