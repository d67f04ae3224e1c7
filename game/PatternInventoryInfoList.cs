/// <summary>
/// Wraps an array of PatternInventoryInfo records in a single object.
/// </summary>
public class PatternInventoryInfoList {
	public PatternInventoryInfo[] infos;
}
