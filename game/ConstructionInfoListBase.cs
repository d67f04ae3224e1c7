/// <summary>
/// Empty base type that ConstructionInfoList derives from; it declares no members.
/// </summary>
public class ConstructionInfoListBase {
}
