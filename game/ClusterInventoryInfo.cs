public class ClusterInventoryInfo {
	public ClusterInfo01 clusterInfo;
	public int anchorConstructIndex;
	public short anchorShapeIndex;
	public short anchorShapeFace;
	public short anchorShapeTwist;
}
