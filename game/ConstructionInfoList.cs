/// <summary>
/// Holds construct records of any ConstructInfoBase kind, mixed together in one array.
/// </summary>
public class ConstructionInfoList : ConstructionInfoListBase {
	public ConstructInfoBase[] infos;
}
