/*
 * Holds a gear item's numbers: 100 damage, 100 durability and 1.5 range by default.
 */
using UnityEngine;

public class GearAttributes
{
	internal float damage = 100;
	internal float durability = 100;
	internal float range = 1.5f;
}
