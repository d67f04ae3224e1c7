using UnityEngine;

/// <summary>
/// A clickable element that hands its events to the callbacks set on it. A click turns the button
/// on; its owner turns it off again (SetOn(false)), as radio buttons or a selected slot need.
/// </summary>
public class MUIButton : MUIElement {
	// Shown while the button is on, hidden while it is off.
	public GameObject onState;

	private MUICallback clickCallback;
	private MUICallback doubleClickCallback;
	private MUIMouseOverCallback mouseOverCallback;
	private MUIMouseLeaveCallback mouseLeaveCallback;
	private MUIDragBeginCallback dragBeginCallback;
	private MUIDragEndCallback dragEndCallback;

	private bool disabled;

	public void SetClickCallback( MUICallback callback ) {
		clickCallback = callback;
	}

	public void SetDoubleClickCallback( MUICallback callback ) {
		doubleClickCallback = callback;
	}

	public void SetMouseOverCallback( MUIMouseOverCallback callback ) {
		mouseOverCallback = callback;
	}

	public void SetMouseLeaveCallback( MUIMouseLeaveCallback callback ) {
		mouseLeaveCallback = callback;
	}

	// A button with a drag callback asks MUISystem for drags.
	public void SetDragBeginCallback( MUIDragBeginCallback callback ) {
		dragBeginCallback = callback;
		inputFlags |= MUIInputFlags.Draggable;
	}

	public void SetDragEndCallback( MUIDragEndCallback callback ) {
		dragEndCallback = callback;
		inputFlags |= MUIInputFlags.Draggable;
	}

	public void SetCustomData( object data ) {
		customData = data;
	}

	public void SetOn( bool on ) {
		if(onState != null) {
			Util.SetActive(onState, on);
		}
	}

	// A disabled button ignores every event, which then goes on to whatever lies behind it.
	public void SetDisabled( bool disable ) {
		disabled = disable;
	}

	public override bool DoEvent( MUIEvent ev ) {
		if(disabled) {
			return false;
		}

		switch(ev) {
		case MUIEvent.Click:
			SetOn(true);
			if(clickCallback != null) clickCallback(this);
			break;
		case MUIEvent.DoubleClick:
			if(doubleClickCallback != null) doubleClickCallback(this);
			break;
		case MUIEvent.NewMouseOver:
			// Only the frame the pointer comes onto the button; MouseOver repeats every frame.
			if(mouseOverCallback != null) mouseOverCallback(this);
			break;
		case MUIEvent.MouseLeave:
			if(mouseLeaveCallback != null) mouseLeaveCallback(this);
			break;
		case MUIEvent.DragBegin:
			if(dragBeginCallback != null) dragBeginCallback(this);
			break;
		case MUIEvent.DragEnd:
			if(dragEndCallback != null) dragEndCallback(this);
			break;
		}

		base.DoEvent(ev);
		return true;
	}
}
