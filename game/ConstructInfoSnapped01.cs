/// <summary>
/// ConstructInfo02's fields with ShapeInfo02 shapes, plus the tile covers, formationIndex and
/// ugLayer that ConstructInfoFixed01 also carries.
/// </summary>
public class ConstructInfoSnapped01 : ConstructInfoBase {
	public int numShapes;
	public ShapeInfo02[] shapes;
	public int constructConnection;
	public int constructConnectionShapeIndex;
	public int faceOfOtherShape;
	public int connectedShapeIndex;
	public int faceOfConnectedShape;
	public int twistOfSingleConnection;
	public int myIndex;
	public TileCoverInfo01[] tileCovers;
	public int formationIndex = -1;
	public bool ugLayer;
}
