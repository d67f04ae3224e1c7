using UnityEngine;

/// <summary>
/// Marks a gatherable piece (debris, placed pickups) with what it gives the dude that collects
/// it. The nested SubstanceInventory is the player's count of each substance.
/// </summary>
public class GatherableTypes : MonoBehaviour
{
	// Gatherables keeps one total per value, so there are exactly three.
	public enum ItemType
	{
		SUBSTANCE = 0,
		TILE,
		SHAPE
	}

	public ItemType itemType = ItemType.SUBSTANCE;
	public Substance.Type substance;

	public void SetSubstance(Substance.Type substance)
	{
		this.substance = substance;
	}

	/// <summary>
	/// amount[Substance.Index(type)] is how much of that substance the player holds.
	/// </summary>
	public class SubstanceInventory
	{
		public int[] amount;

		public SubstanceInventory()
		{
			amount = new int[(int)Substance.Type.COUNT];
		}

		public void ResetAmounts(int value)
		{
			for (int i = 0; i < amount.Length; i++)
				amount[i] = value;
		}
	}
}
