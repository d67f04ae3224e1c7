/// <summary>
/// Keeps an inventory as a plain int array on top of MaterialInventoryBase.
/// </summary>
public class MaterialInventory : MaterialInventoryBase {
	public int[] inventory;
}
