using UnityEngine;

/// <summary>
/// Base of every widget that takes pointer input. MUISystem finds the elements under the pointer
/// by their colliders and hands them MUIEvents through DoEvent.
/// </summary>
public class MUIElement : MonoBehaviour {
	public MUIInputFlags inputFlags;
	// Anything the owner of the element wants back in its callbacks, such as a slot name.
	public object customData;

	public virtual void Start() {
		MUISystem.AddElement(this);
	}

	/// <summary>
	/// Returns true when the element used the event; MUISystem then stops passing it to elements
	/// further along the pointer ray. The base class uses none, so a list lets its buttons behind it
	/// get their clicks.
	/// </summary>
	public virtual bool DoEvent( MUIEvent ev ) {
		return false;
	}
}
