/// <summary>
/// Tile record with TileInfo's fields, plus backEdgeToMe beside connections and angles.
/// </summary>
public class TileInfo01 : TileInfoBase {
	public int type;
	public int[] connections;
	public int[] backEdgeToMe;
	public float[] angles;
}
