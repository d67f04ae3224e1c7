public class ClusterInfo01 : ConstructInfoBase {
	public int myIndex;
	public ConstructInfoBase[] constructs;
	public short anchorConstructSeqIndex;
}
