/// <summary>
/// The content of one action-bar slot. indexForType is a shape index (SHAPE, TILE) or a pattern
/// index (PATTERN).
/// </summary>
public class ActionBarItem
{
	// EMPTY is 0: the saved type byte of an empty slot.
	public enum ActionBarItemType
	{
		EMPTY = 0,
		SHAPE,
		TILE,
		PATTERN
	}

	public ActionBarItemType itemType = ActionBarItemType.EMPTY;
	public int indexForType;
	public int substance;
	public int anchorShapeFace;
	public int anchorShapeTwist;
}
