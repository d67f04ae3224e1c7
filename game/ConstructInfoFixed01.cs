/// <summary>
/// ConstructInfo01's fields with ShapeInfo02 shapes, plus tile covers, myIndex, a formation index
/// and the ugLayer flag.
/// </summary>
public class ConstructInfoFixed01 : ConstructInfoBase {
	public int artMeshConnection;
	public int connectionIndex;
	public int connectedShapeIndex;
	public int offset;
	public int faceOfConnectedPrim;
	public SerializableQuat rotation;
	public SerializableVector3 positionOffset;
	public int numShapes;
	public ShapeInfo02[] shapes;
	public TileCoverInfo01[] tileCovers;
	public int myIndex;
	/// <summary>
	/// FormationId values start at 0, so the default of -1 names no formation.
	/// </summary>
	public int formationIndex = -1;
	public bool ugLayer;
}
