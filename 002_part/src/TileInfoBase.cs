public class TileInfoBase {
}
