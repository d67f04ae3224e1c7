/// <summary>
/// An empty base type with no members; MaterialInventory derives from it.
/// </summary>
public class MaterialInventoryBase {
}
