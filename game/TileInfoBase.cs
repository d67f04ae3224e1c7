/// <summary>
/// Empty base type from which both TileInfo and TileInfo01 derive.
/// </summary>
public class TileInfoBase {
}
