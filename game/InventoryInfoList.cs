/// <summary>
/// Wraps an array of InventoryInfo records in a single object.
/// </summary>
public class InventoryInfoList {
	public InventoryInfo[] infos;
}
