using UnityEngine;

/*
 * ActionBars
 * Purpose: the player's item bars. Bar 0 is the quick-slot bar shown on the HUD, bar 1 the shape
 * and tile inventory, bar 2 the pattern inventory and bar 3 the hotkey bar. PrimManager saves
 * and loads each bar under its own key, "items_" + bar.
 */
public class ActionBars
{
	public const int NUM_BARS = 4;

	public const int QUICK_BAR = 0;
	public const int SHAPE_INVENTORY_BAR = 1;
	public const int PATTERN_INVENTORY_BAR = 2;
	public const int HOTKEY_BAR = 3;

	// Bar 0 matches the HUD's ten quick slots.
	static readonly int[] barLengths = new int[] { 10, 64, 64, 10 };

	// UI buttons carry their kind and slot number as custom data, e.g. "quickslot3".
	const string QUICKSLOT = "quickslot";

	private static ActionBars _instance;
	public static ActionBars instance {
		get {
			if (_instance == null)
				_instance = new ActionBars();
			return _instance;
		}
	}

	private ActionBar[] bars;

	public ActionBars()
	{
		bars = new ActionBar[NUM_BARS];
		for (int b = 0; b < NUM_BARS; b++)
			bars[b] = new ActionBar(barLengths[b]);
	}

	public ActionBar GetBar(int bar)
	{
		return bars[bar];
	}

	public int GetBarLength(int bar)
	{
		return bars[bar].Length;
	}

	public ActionBarItem GetItemInSlot(int bar, int slot)
	{
		return bars[bar].GetItemInSlot(slot);
	}

	public void SetItemInSlot(int bar, int slot, ActionBarItem item)
	{
		bars[bar].SetItemInSlot(slot, item);
	}

	public void Reset()
	{
		foreach (ActionBar ab in bars)
			ab.Clear();
	}

	/// <summary>
	/// True when any bar holds the shape or tile with this index.
	/// </summary>
	public bool HasShape(int primdex)
	{
		foreach (ActionBar ab in bars)
		{
			for (int i = 0; i < ab.Length; i++)
			{
				ActionBarItem item = ab.GetItemInSlot(i);
				if ((item.itemType == ActionBarItem.ActionBarItemType.SHAPE || item.itemType == ActionBarItem.ActionBarItemType.TILE)
					&& item.indexForType == primdex)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Puts the shape into the first empty quick slot, if there is one, and into the first empty
	/// slot of the shape inventory. Indices from EQUILATERAL (251) up are tiles.
	/// </summary>
	public void LoadShapeIntoFirstQuickSlotAndInventory(int primdex)
	{
		ActionBarItem.ActionBarItemType type = ActionBarItem.ActionBarItemType.SHAPE;
		if (primdex >= (int)PrimManager.BasicPrimitive.EQUILATERAL)
			type = ActionBarItem.ActionBarItemType.TILE;

		int quickSlot = bars[QUICK_BAR].FirstEmptySlot();
		if (quickSlot >= 0)
		{
			bars[QUICK_BAR].SetItemInSlot(quickSlot, NewItem(type, primdex));
			// Lets the HUD play its new-item effect on this slot.
			if (UIInGameHud.instance != null)
				UIInGameHud.instance.newestItemIndex = quickSlot;
		}

		int inventorySlot = bars[SHAPE_INVENTORY_BAR].FirstEmptySlot();
		if (inventorySlot >= 0)
			bars[SHAPE_INVENTORY_BAR].SetItemInSlot(inventorySlot, NewItem(type, primdex));
		else
			Debug.Log("shape inventory full, shape " + primdex + " not added");
	}

	/// <summary>
	/// Returns false when the pattern inventory has no empty slot.
	/// </summary>
	public bool LoadPatternIntoFirstEmptyInventorySlot(int patternIndex)
	{
		int slot = bars[PATTERN_INVENTORY_BAR].FirstEmptySlot();
		if (slot < 0)
		{
			Debug.Log("pattern inventory full, pattern " + patternIndex + " not added");
			return false;
		}
		bars[PATTERN_INVENTORY_BAR].SetItemInSlot(slot, NewItem(ActionBarItem.ActionBarItemType.PATTERN, patternIndex));
		return true;
	}

	public int GetButtonIndex(MUIElement elem)
	{
		string data = (string)elem.customData;
		// The HUD names its quick slots in its Start, after its first OnEnable has already asked
		// for their items; until then a quick slot is found by its place in the HUD.
		if (data == null)
			return System.Array.IndexOf(UIInGameHud.instance.quickSlot, elem);
		return int.Parse(data.Substring(GetButtonType(elem).Length));
	}

	/// <summary>
	/// The kind of button, "quickslot" or "inventory": its custom data without the slot number.
	/// </summary>
	public string GetButtonType(MUIElement elem)
	{
		string data = (string)elem.customData;
		return data.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
	}

	public ActionBarItem GetItemFromQuickSlot(MUIElement elem)
	{
		return bars[QUICK_BAR].GetItemInSlot(GetButtonIndex(elem));
	}

	/// <summary>
	/// The slot gets a new item, so an item taken from it before (a drag in progress) is left
	/// as it was.
	/// </summary>
	public void SetItemInQuickSlot(MUIElement elem, ActionBarItem.ActionBarItemType type, int index)
	{
		bars[QUICK_BAR].SetItemInSlot(GetButtonIndex(elem), NewItem(type, index));
	}

	/// <summary>
	/// draggedItem, taken from the slot of elem, goes into the slot of target, and what target
	/// held goes into the slot of elem.
	/// </summary>
	public void SwapItemsInQuickSlot(MUIElement elem, MUIElement target, ActionBarItem draggedItem)
	{
		int from = GetButtonIndex(elem);
		int to = GetButtonIndex(target);
		ActionBarItem previous = bars[QUICK_BAR].GetItemInSlot(to);
		// Dropped back on its own slot (from == to), the item stays there.
		bars[QUICK_BAR].SetItemInSlot(from, previous);
		bars[QUICK_BAR].SetItemInSlot(to, draggedItem);
	}

	private static ActionBarItem NewItem(ActionBarItem.ActionBarItemType type, int index)
	{
		ActionBarItem item = new ActionBarItem();
		item.itemType = type;
		item.indexForType = index;
		return item;
	}
}
