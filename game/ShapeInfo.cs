/// <summary>
/// Record of one shape: its face count, per-face connections and twists, substance index and tile
/// records.
/// </summary>
public class ShapeInfo : ShapeInfoBase {
	public int numFaces;
	public int[] connections;
	public int[] twists;
	public int substanceIndex;
	public TileInfo[] tiles;
}
