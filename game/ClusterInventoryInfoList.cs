public class ClusterInventoryInfoList {
	public ClusterInventoryInfo[] infos;
}
