public class ConstructInfoBase {
}
