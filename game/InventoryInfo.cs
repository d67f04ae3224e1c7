/// <summary>
/// One record of five narrow fields: index is a short, and the other four are bytes from 0 to 255.
/// </summary>
public class InventoryInfo {
	public byte type;
	public short index;
	public byte val;
	public byte anchorShapeFace;
	public byte anchorShapeTwist;
}
