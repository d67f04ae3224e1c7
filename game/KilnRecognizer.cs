using System.Collections.Generic;

/// <summary>
/// Two Clay Brick cubes stacked as a chamber with a Clay Brick pyramid on top as its chimney.
/// The formation becomes a kiln, a Forge that fires clay and sand.
/// </summary>
public class KilnRecognizer : FormationRecognizer
{
	public KilnRecognizer() : base(FormationId.KILN_BASIC)
	{
	}

	protected override void FillFormationDescription(FormationDescription fd)
	{
		fd.SetShapeCount(3);

		Substance.Type brick = Substance.ByName("Clay Brick");

		// Base cube, upper cube and the pyramid chimney.
		fd.shapeDetails[0] = new ShapeDetail(6, brick, 4);
		fd.shapeDetails[1] = new ShapeDetail(6, brick, 4);
		fd.shapeDetails[2] = new ShapeDetail(5, brick, 3);

		// The base meets the upper cube on any face.
		for (int i = 0; i < 6; ++i)
		{
			fd.shapeConnectionSets[0].Add(SetupConnection(6, i, 1));
		}

		// The upper cube holds the base and the chimney on opposite faces.
		List<ShapeConnection[]> chamber = fd.shapeConnectionSets[1];
		chamber.Add(SetupConnection(6, 1, 3, 0, 2));
		chamber.Add(SetupConnection(6, 3, 1, 0, 2));
		chamber.Add(SetupConnection(6, 2, 4, 0, 2));
		chamber.Add(SetupConnection(6, 4, 2, 0, 2));
		chamber.Add(SetupConnection(6, 0, 5, 0, 2));
		chamber.Add(SetupConnection(6, 5, 0, 0, 2));

		// The chimney stands on its square base, face 0.
		fd.shapeConnectionSets[2].Add(SetupConnection(5, 0, 1));
	}

	/// <summary>
	/// The Forge reads the formation id to work as a kiln.
	/// </summary>
	protected override bool ReplaceWithFormation(Construct c)
	{
		c.gameObject.AddComponent<Forge>();
		c.transform.parent = WorldConstructionBench.instance.worldInteractiveObjectParent.transform;
		return false;
	}
}
