using System;
using System.Collections.Generic;
using UnityEngine;

public class GearInventory 
{
    private GearItem _activeItem;
	private List<GearItem> _gearItems = new List<GearItem>();
	
	public GearInventory()
	{
	}
	
	/// <summary>
	/// Adding one gearItem to the inventory. 
	/// </summary>
	/// <returns>Always true.</returns>
	/// <param name="newItem">New item.</param>
	public bool AddItem (GearItem newItem)
	{
		// Null and duplicate items are both accepted.
		_gearItems.Add(newItem);
		return true;
	}
	
	/// <summary>
	/// Removes a gear item from inventory.
	/// </summary>
	/// <param name="dropItem">Drop item.</param>
	public void RemoveItem(GearItem dropItem)
	{
		_gearItems.Remove(dropItem);
	}
	
	/// <summary>
	/// Gets an item. It's done mod the Count for safety.
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="index">Index.</param>
	public GearItem Item(int index)
	{
		// Example: index 5 with 3 items gives 2. An empty list throws DivideByZeroException, and a
		// negative index gives a negative remainder that is out of range.
		int wrapped_index = index%_gearItems.Count;
		return _gearItems[wrapped_index];
	}
	
	public int Count
	{
		get { return _gearItems.Count; }
	}
	
	public MUITextureAsset[] GetTextures()
	{
		List<MUITextureAsset> textures = new List<MUITextureAsset>();
		// Icons keep item order, so texture i belongs to Item(i).
		foreach(GearItem gear in _gearItems)
		{
			textures.Add(gear.icon);
		}
		return textures.ToArray();
	}
	
	public bool Load()
	{
		return true;
	}
	public void Save()
	{
		
	}
}
