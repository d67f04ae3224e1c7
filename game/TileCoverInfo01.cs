/// <summary>
/// Cover tile record: type, substance, index in construct, connections and construct ids.
/// </summary>
public class TileCoverInfo01 {
	public byte type;
	public byte substance;
	public short indexInConstruct;
	public short[] connections;
	public int[] constructIds;
}
