/// <summary>
/// Holds a snapped construct record and its anchor shape's index, face and twist as shorts.
/// </summary>
public class PatternInventoryInfo {
	public ConstructInfoSnapped01 constructInfo;
	public short anchorShapeIndex;
	public short anchorShapeFace;
	public short anchorShapeTwist;
}
