/// <summary>
/// Construct record placed by face, shape-index and twist fields instead of a rotation and position
/// offset, with ShapeInfo01 shapes and myIndex.
/// </summary>
public class ConstructInfo02 : ConstructInfoBase {
	public int numShapes;
	public ShapeInfo01[] shapes;
	public int constructConnection;
	public int constructConnectionShapeIndex;
	public int faceOfOtherShape;
	public int connectedShapeIndex;
	public int faceOfConnectedShape;
	public int twistOfSingleConnection;
	public int myIndex;
}
