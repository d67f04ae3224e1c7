/// <summary>
/// Empty base type for ShapeInfoList, which declares nothing of its own.
/// </summary>
public class ShapeInfoListBase {
}
