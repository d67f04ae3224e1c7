public class ConstructionInfoListBase {
}
