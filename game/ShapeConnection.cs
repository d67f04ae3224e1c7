/// <summary>
/// Holds one link record: shape index, construct index, twist and a back-reference face. Both
/// constructors set the indexes to -1 and twist to zero, and Clone copies all four fields.
/// </summary>
public class ShapeConnection {
	public int shapeIndex;
	public int constructIndex;
	public int twist;
	public int faceBackToMe;

	public ShapeConnection() {
		shapeIndex = -1;
		constructIndex = -1;
		twist = 0;
		faceBackToMe = -1;
	}

	public ShapeConnection(int iShapeIndex) {
		shapeIndex = iShapeIndex;
		constructIndex = -1;
		twist = 0;
		faceBackToMe = -1;
	}

	public ShapeConnection Clone() {
		return new ShapeConnection() {
			shapeIndex = shapeIndex,
			constructIndex = constructIndex,
			twist = twist,
			faceBackToMe = faceBackToMe
		};
	}
}
