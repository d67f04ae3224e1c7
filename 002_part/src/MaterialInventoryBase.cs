public class MaterialInventoryBase {
}
