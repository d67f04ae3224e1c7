/// <summary>
/// A fixed row of slots. An empty slot holds an EMPTY item, never null.
/// </summary>
public class ActionBar
{
	private ActionBarItem[] slots;

	public ActionBar(int length)
	{
		slots = new ActionBarItem[length];
		Clear();
	}

	public int Length { get { return slots.Length; } }

	public ActionBarItem GetItemInSlot(int slot)
	{
		return slots[slot];
	}

	public void SetItemInSlot(int slot, ActionBarItem item)
	{
		slots[slot] = item;
	}

	// -1 when every slot is taken.
	public int FirstEmptySlot()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i].itemType == ActionBarItem.ActionBarItemType.EMPTY)
				return i;
		}
		return -1;
	}

	public void Clear()
	{
		for (int i = 0; i < slots.Length; i++)
			slots[i] = new ActionBarItem();
	}
}
