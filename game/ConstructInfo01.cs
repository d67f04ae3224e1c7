/// <summary>
/// Same fields as ConstructInfo, except that its shapes are ShapeInfo01 records instead of
/// ShapeInfo.
/// </summary>
public class ConstructInfo01 : ConstructInfoBase {
	public int artMeshConnection;
	public int connectionIndex;
	public int connectedShapeIndex;
	public int offset;
	public int faceOfConnectedPrim;
	public SerializableQuat rotation;
	public SerializableVector3 positionOffset;
	public int numShapes;
	public ShapeInfo01[] shapes;
}
