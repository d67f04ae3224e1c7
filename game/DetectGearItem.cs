using UnityEngine;

public class DetectGearItem {
	
	public DetectGearItem()
	{
	}
	
	/// <summary>
	/// An empty construct is never gear. Only PRYBAR is recognised, and every other type returns
	/// false.
	/// </summary>
	public static bool DetectGear(GearTypes gearType, Construct construct)
	{
		if(construct.GetFirstShape() == null)
			return false;
		
		switch(gearType)
		{
		case GearTypes.PRYBAR:
			return IsConstructCrowbarCoralwood(construct);
		}
		
		return false;
	}
	
	public static bool IsConstructCrowbarCoralwood(Construct tConstruct)
	{
		// The stack is built upward through face 5 from the first shape, and the top cube is
		// returned.
		Shape top_cube = ThreeCubesStackedWithTwoSubstances(tConstruct, Substance.Type.TYPE_11, Substance.Type.TYPE_10);
		//three cubes are coralwood at the bottom and coral at the top.
		if(top_cube == null)
			return false;
		
		//For the third cube, this should have one connection to a shape.
		int num_connections = top_cube.GetNumMyConstructShapeConnections();
		if(num_connections >= 1)
		{
			//This becomes the coralwood cube with conditions. Must have prism shaping and orientation along the same orthogonal as the stack.
			//All of this except the prism shapings happens in check for stack of three. Adding prism shape checking here.
			for(int i = 1; i < 5; ++i)
			{
				Shape checkShape = top_cube.GetConnectedShapeFromFace(i);
				if(checkShape != null)
				{
					bool hasPrismShape = PrimManager.instance.IsWedge(checkShape.tileInfos);
					int normal_twist = top_cube.GetTwistOfConnectFace(i);
					int twist_reduced = normal_twist %  2;
					if(hasPrismShape && checkShape.substance == Substance.Type.TYPE_10
						&& twist_reduced == 1)
							return true;
				}
			}
			//Otherwise, this is just another stack of three, which is fine, but not the Crowbar.
			return false;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// The base cube needs exactly one link, up through face 5. The cube above needs exactly three:
	/// the base on face 0, a pyramid on a side face i, and any shape on the opposite side face.
	/// </summary>
	public static bool IsConstructPick(Construct tConstruct)
	{
		Shape first_cube = tConstruct.GetFirstShape();
		bool is_first_cube = PrimManager.instance.IsCube(first_cube.tileInfos);
		int num_connections = first_cube.GetNumMyConstructShapeConnections();
		if(num_connections == 1 && is_first_cube) 
		{
			Shape second_cube = first_cube.GetConnectedShapeFromFace(5);
			if(second_cube != null)
			{
				bool is_second_cube = PrimManager.instance.IsCube(second_cube.tileInfos);
				if(is_second_cube) 
				{
					int second_cube_connections = second_cube.GetNumMyConstructShapeConnections();
					if(second_cube_connections == 3)
					{
						Shape check_cube = second_cube.GetConnectedShapeFromFace(0);
						if(first_cube != check_cube)
							return false;
						//Find the prisms here.	
						for(int i = 1; i < 5; ++i)
						{
							Shape pick_point = second_cube.GetConnectedShapeFromFace(i);
							if(pick_point != null)
							{
								bool pyramidShape = PrimManager.instance.IsPyramid(pick_point.tileInfos);
								Shape handle_point = second_cube.GetConnectedShapeFromFace((i+1)%4+1);
								if(handle_point != null && pyramidShape)
									return true;
							}
						}
						//wasn't diagonal pyramids
						return false;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the top cube, or null unless the first shape is a cube with a single link and two
	/// more cubes of the same substance follow it up through face 5.
	/// </summary>
	public static Shape ThreeCubesStackedWithSubstance(Construct tConstruct, Substance.Type substance)
	{
		if(tConstruct.GetNumShapes() < 3)
			return null;
		
		Shape first_cube = tConstruct.GetFirstShape();
		bool is_cube = PrimManager.instance.IsCube(first_cube.tileInfos);
		if(first_cube.substance != substance || !is_cube)
			return null;

		int num_connections = first_cube.GetNumMyConstructShapeConnections();
		if(num_connections == 1)
		{
			Shape second_cube = first_cube.GetConnectedShapeFromFace(5);
			if(second_cube == null)
				return null;
			
			bool is_second_cube = PrimManager.instance.IsCube(second_cube.tileInfos);
			if(is_second_cube && second_cube.substance == substance)
			{
				Shape third_cube = second_cube.GetConnectedShapeFromFace(5);
				if(third_cube == null)
					return null;
				
				bool is_third_cube = PrimManager.instance.IsCube(third_cube.tileInfos);
				if(is_third_cube && third_cube.substance == substance)
				{
					return third_cube;
				}
				else
					return null;
			}
			else
				return null;
		}
		else
			return null;
	}
	
	/// <summary>
	/// Same as ThreeCubesStackedWithSubstance, except the top cube must be substanceTwo.
	/// </summary>
	public static Shape ThreeCubesStackedWithTwoSubstances(Construct tConstruct, Substance.Type substanceOne, Substance.Type substanceTwo)
	{
		if(tConstruct.GetNumShapes() < 3)
			return null;
		
		Shape first_cube = tConstruct.GetFirstShape();
		bool is_cube = PrimManager.instance.IsCube(first_cube.tileInfos);
		if(first_cube.substance != substanceOne || !is_cube)
			return null;

		int num_connections = first_cube.GetNumMyConstructShapeConnections();
		if(num_connections == 1)
		{
			Shape second_cube = first_cube.GetConnectedShapeFromFace(5);
			if(second_cube == null)
				return null;
			
			bool is_second_cube = PrimManager.instance.IsCube(second_cube.tileInfos);
			if(is_second_cube && second_cube.substance == substanceOne)
			{
				Shape third_cube = second_cube.GetConnectedShapeFromFace(5);
				if(third_cube == null)
					return null;
				
				bool is_third_cube = PrimManager.instance.IsCube(third_cube.tileInfos);
				if(is_third_cube && third_cube.substance == substanceTwo)
				{
					return third_cube;
				}
				else
					return null;
			}
			else
				return null;
		}
		else
			return null;
	}
}
