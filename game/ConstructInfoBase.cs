/// <summary>
/// Empty common base, so the single array in ConstructionInfoList can hold any construct record
/// kind.
/// </summary>
public class ConstructInfoBase {
}
