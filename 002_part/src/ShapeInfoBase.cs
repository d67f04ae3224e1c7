public class ShapeInfoBase {
}
