/// <summary>
/// Empty base type, so ShapeInfo and ShapeInfo01 records can share one list.
/// </summary>
public class ShapeInfoBase {
}
