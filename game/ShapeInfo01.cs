/// <summary>
/// Shape record with ShapeInfo's fields, plus construct ids and a one-byte shapeIndex.
/// </summary>
public class ShapeInfo01 : ShapeInfoBase {
	public int numFaces;
	public int[] connections;
	public int[] twists;
	public int substanceIndex;
	public TileInfo01[] tiles;
	public int[] constructIds;
	public byte shapeIndex;
}
