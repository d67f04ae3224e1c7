// One candidate pairing found while snapping: an edge of the tile in hand (edgeTIH) against an
// edge of a construct tile (edgeTC), with the distance used to sort the candidates.
public class TileToTileDist {
	public int constructTileIndex;
	public int edgeTIH;
	public int edgeTC;
	Tile tile;
	float dist;

	public TileToTileDist(int constructTileIndex, Tile tile, int edgeTIH, int edgeTC, float dist) {
		this.constructTileIndex = constructTileIndex;
		this.tile = tile;
		this.edgeTIH = edgeTIH;
		this.edgeTC = edgeTC;
		this.dist = dist;
	}

	public float GetDistance() {
		return dist;
	}

	public Tile GetTile() {
		return tile;
	}

	public int GetEdgeTIH() {
		return edgeTIH;
	}

	public int GetEdgeTC() {
		return edgeTC;
	}
}
