using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the UI camera (instance.camera) and turns the mouse into MUIEvents. Each frame it casts
/// a ray from the camera through the pointer against the colliders of the started elements.
/// Everything under the pointer gets the hover events; presses, clicks and scrolls go to the
/// elements nearest first until one uses the event.
/// </summary>
[RequireComponent(typeof(Camera))]
public class MUISystem : MonoBehaviour {
	public static MUISystem instance { get { return Singleton<MUISystem>.instance; } }

	// Pixels the pointer moves while pressed before a press becomes a drag.
	public float dragThreshold = 8f;
	// Seconds between two clicks on one element for the second to count as a double click.
	public float doubleClickTime = 0.3f;
	public float rayLength = 1000f;

	private static List<MUIElement> elements = new List<MUIElement>();

	private List<MUIElement> hovered = new List<MUIElement>();
	private List<MUIElement> pressed = new List<MUIElement>();
	private List<MUIElement> dragged = new List<MUIElement>();
	private Vector3 downPosition;
	private bool dragging;
	private MUIElement lastClicked;
	private float lastClickTime;

	public static void AddElement( MUIElement element ) {
		if(!elements.Contains(element)) {
			elements.Add(element);
		}
	}

	void Update() {
		Vector3 mousePosition = Input.mousePosition;
		List<MUIElement> hits = ElementsUnder(mousePosition);

		UpdateHover(hits);

		if(Input.GetMouseButtonDown(0)) {
			Press(hits, mousePosition);
		} else if(Input.GetMouseButton(0) && !dragging && pressed.Count > 0) {
			if((mousePosition - downPosition).magnitude > dragThreshold) {
				BeginDrag();
			}
		}

		if(Input.GetMouseButtonUp(0)) {
			Release(hits);
		}

		float scroll = Input.GetAxis("Mouse ScrollWheel");
		if(scroll > 0f) {
			SendUntilUsed(hits, MUIEvent.ScrollUp);
		} else if(scroll < 0f) {
			SendUntilUsed(hits, MUIEvent.ScrollDown);
		}
	}

	// The live, active elements whose colliders the pointer ray meets, nearest first.
	private List<MUIElement> ElementsUnder( Vector3 mousePosition ) {
		elements.RemoveAll(e => e == null);

		Ray ray = camera.ScreenPointToRay(mousePosition);
		List<MUIElement> hits = new List<MUIElement>();
		List<float> distances = new List<float>();
		foreach(MUIElement element in elements) {
			if(!element.enabled || !element.gameObject.activeInHierarchy || element.collider == null) {
				continue;
			}
			RaycastHit hit;
			if(element.collider.Raycast(ray, out hit, rayLength)) {
				int i = 0;
				while(i < distances.Count && distances[i] <= hit.distance) {
					++i;
				}
				distances.Insert(i, hit.distance);
				hits.Insert(i, element);
			}
		}
		return hits;
	}

	private void UpdateHover( List<MUIElement> hits ) {
		foreach(MUIElement element in hovered) {
			if(element != null && !hits.Contains(element)) {
				element.DoEvent(MUIEvent.MouseLeave);
			}
		}
		foreach(MUIElement element in hits) {
			if(!hovered.Contains(element)) {
				element.DoEvent(MUIEvent.NewMouseOver);
			}
			element.DoEvent(MUIEvent.MouseOver);
		}
		hovered = hits;
	}

	private bool SendUntilUsed( List<MUIElement> hits, MUIEvent ev ) {
		foreach(MUIElement element in hits) {
			if(element.DoEvent(ev)) {
				return true;
			}
		}
		return false;
	}

	// Every element down to the first that uses the press counts as pressed.
	private void Press( List<MUIElement> hits, Vector3 mousePosition ) {
		pressed.Clear();
		dragged.Clear();
		dragging = false;
		downPosition = mousePosition;
		foreach(MUIElement element in hits) {
			pressed.Add(element);
			if(element.DoEvent(MUIEvent.MouseDown)) {
				break;
			}
		}
	}

	private void BeginDrag() {
		dragging = true;
		foreach(MUIElement element in pressed) {
			if(element != null && (element.inputFlags & MUIInputFlags.Draggable) != 0) {
				dragged.Add(element);
				element.DoEvent(MUIEvent.DragBegin);
			}
		}
	}

	/// <summary>
	/// A dragged element gets DragEnd instead of MouseUp, never both, and a drag makes no click.
	/// A click goes to the nearest element still under the pointer that was pressed; a second click
	/// on the same element within doubleClickTime is sent as DoubleClick instead.
	/// </summary>
	private void Release( List<MUIElement> hits ) {
		foreach(MUIElement element in pressed) {
			if(element == null) {
				continue;
			}
			if(dragged.Contains(element)) {
				element.DoEvent(MUIEvent.DragEnd);
			} else {
				element.DoEvent(MUIEvent.MouseUp);
			}
		}

		if(!dragging) {
			foreach(MUIElement element in hits) {
				if(!pressed.Contains(element)) {
					continue;
				}
				bool used;
				float now = Time.realtimeSinceStartup;
				if(element == lastClicked && now - lastClickTime <= doubleClickTime) {
					used = element.DoEvent(MUIEvent.DoubleClick);
					lastClicked = null;
				} else {
					used = element.DoEvent(MUIEvent.Click);
					lastClicked = element;
					lastClickTime = now;
				}
				if(used) {
					break;
				}
			}
		}

		pressed.Clear();
		dragged.Clear();
		dragging = false;
	}
}
