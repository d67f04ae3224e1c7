/// <summary>
/// Compact shape record in bytes and shorts; it does not derive from ShapeInfoBase.
/// </summary>
public class ShapeInfo02 {
	public byte numFaces;
	public short[] connections;
	public byte[] twists;
	public byte substanceIndex;
	public byte shapeIndex;
	public int[] constructIds;
	public short indexInConstruct;
	public byte[] faceBackToMe;
}
