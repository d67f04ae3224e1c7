public class ShapeInfoListBase {
}
