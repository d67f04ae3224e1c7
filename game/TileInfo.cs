/// <summary>
/// Tile record of a type, its connections and angles, under TileInfoBase.
/// </summary>
public class TileInfo : TileInfoBase {
	public int type;
	public int[] connections;
	public float[] angles;
}
