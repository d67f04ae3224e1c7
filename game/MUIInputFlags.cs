// What kinds of pointer input an element asks MUISystem for, beyond the clicks and hovers every
// element gets.
[System.Flags]
public enum MUIInputFlags {
	None = 0,
	// Moving the pointer while pressed turns into DragBegin and DragEnd for this element.
	Draggable = 1
}
