using UnityEngine;

/// <summary>
/// A horizontal slider: pressing or dragging on its collider sets a value from 0 at the left edge
/// to 1 at the right edge and moves the thumb there. A subclass says where the value comes from
/// (GetSliderValue, read at Start) and what a new value does (OnSliderUpdated).
/// </summary>
public abstract class SliderBase : MUIElement {
	// Moved along the slider to show the value.
	public Transform thumb;

	protected float sliderValue;
	private bool sliding;

	public abstract float GetSliderValue();

	public abstract void OnSliderUpdated( float val );

	public override void Start() {
		base.Start();
		inputFlags = MUIInputFlags.Draggable;
		sliderValue = Mathf.Clamp01(GetSliderValue());
		PlaceThumb();
	}

	public override bool DoEvent( MUIEvent ev ) {
		switch(ev) {
		case MUIEvent.MouseDown:
		case MUIEvent.DragBegin:
			sliding = true;
			SlideToPointer();
			break;
		case MUIEvent.MouseUp:
		case MUIEvent.DragEnd:
			SlideToPointer();
			sliding = false;
			break;
		}
		base.DoEvent(ev);
		return true;
	}

	void Update() {
		if(sliding) {
			SlideToPointer();
		}
	}

	private void SlideToPointer() {
		Camera cam = MUISystem.instance.camera;
		Vector3 screenPoint = Input.mousePosition;
		// At the slider's own distance from the camera, so a perspective camera maps it right too.
		screenPoint.z = Vector3.Dot(transform.position - cam.transform.position, cam.transform.forward);
		Vector3 pointer = cam.ScreenToWorldPoint(screenPoint);
		Bounds b = collider.bounds;
		float val = Mathf.Clamp01((pointer.x - b.min.x) / b.size.x);
		if(val != sliderValue) {
			sliderValue = val;
			PlaceThumb();
			OnSliderUpdated(val);
		}
	}

	private void PlaceThumb() {
		if(thumb != null) {
			Bounds b = collider.bounds;
			Vector3 p = thumb.position;
			p.x = Mathf.Lerp(b.min.x, b.max.x, sliderValue);
			thumb.position = p;
		}
	}
}
