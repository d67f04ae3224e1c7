/*
 * Packs myIndex and indexInConstruct as myIndex*1000+index: 3 and 42 give 3042.
 */
using UnityEngine;

class ShapeId
{
	internal static int Calculate(Construct c, ShapeDetail sd)
	{
		return c.myIndex * 1000 + sd.indexInConstruct;
	}
	
	internal static int ExtractConstructIndex (int id)
	{
		return id / 1000;
	}
	
	internal static int ExtractIndexOfShape(int id)
	{
		return id % 1000;
	}
}
