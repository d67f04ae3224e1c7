/*
 * Describes a seven-slot formation of Stone Brick shapes and turns a matched construct into a
 * forge. FillFormationDescription runs from the base FormationRecognizer constructor. It fills the
 * slot types and the candidate face-to-slot connection arrays that the base matcher walks. The
 * helper methods expand each candidate into every assignment of its neighbor slots to its faces.
 * After the base class has matched the shapes and gathered them into one construct,
 * ReplaceWithFormation attaches the Forge behaviour.
 */
using System.Collections.Generic;

public class ForgeRecognizer : FormationRecognizer
{
	public ForgeRecognizer() : base(FormationId.FORGE_BASIC)
	{
	}

	/// <summary>
	/// Adds the six orderings of three neighbor slots over three faces of a four-face shape, so the
	/// matcher accepts them in any rotation; each call grows the list by six arrays.
	/// </summary>
	void AddTetrahedronConnectionSet(List<ShapeConnection[]> scl, int face1, int face2, int face3, int shape1, int shape2, int shape3)
	{
		scl.Add( SetupConnection(4, face1, face2, face3, shape1, shape2, shape3) );
		scl.Add( SetupConnection(4, face1, face2, face3, shape1, shape3, shape2) );
		scl.Add( SetupConnection(4, face1, face2, face3, shape2, shape1, shape3) );
		scl.Add( SetupConnection(4, face1, face2, face3, shape2, shape3, shape1) );
		scl.Add( SetupConnection(4, face1, face2, face3, shape3, shape1, shape2) );
		scl.Add( SetupConnection(4, face1, face2, face3, shape3, shape2, shape1) );
	}

	/// <summary>
	/// Five-face counterpart of the tetrahedron helper: six arrays, one for each ordering of the
	/// three slots on the three given faces.
	/// </summary>
	void AddPyramidConnectionSet(List<ShapeConnection[]> scl, int face1, int face2, int face3, int shape1, int shape2, int shape3)
	{
		scl.Add(SetupConnection(5, face1, face2, face3, shape1, shape2, shape3));
		scl.Add(SetupConnection(5, face1, face2, face3, shape1, shape3, shape2));
		scl.Add(SetupConnection(5, face1, face2, face3, shape2, shape1, shape3));
		scl.Add(SetupConnection(5, face1, face2, face3, shape2, shape3, shape1));
		scl.Add(SetupConnection(5, face1, face2, face3, shape3, shape1, shape2));
		scl.Add(SetupConnection(5, face1, face2, face3, shape3, shape2, shape1));
	}

	/// <summary>
	/// Adds both orderings of two slots over two faces; each array requires both faces to be
	/// connected.
	/// </summary>
	void AddPyramidConnectionSet(List<ShapeConnection[]> scl, int face1, int face2, int shape1, int shape2)
	{
		scl.Add(SetupConnection(5, face1, face2, shape1, shape2));
		scl.Add(SetupConnection(5, face1, face2, shape2, shape1));
	}

	/// <summary>
	/// Adds one array that requires only the given face, connected to the given slot; a shape
	/// matched through it counts against singleConnectionLimit.
	/// </summary>
	void AddPyramidConnectionSet(List<ShapeConnection[]> scl, int face1, int shape1)
	{
		scl.Add(SetupConnection(5, face1, shape1));
	}

	protected override void FillFormationDescription(FormationDescription fd)
	{
		// Must come first: it allocates shapeDetails and an empty connection list for each slot,
		// and every later line indexes those.
		fd.SetShapeCount(7);

		// Across the whole match, at most four connected faces may lie outside the chosen arrays,
		// and at most four slots may be matched through a one-connection array. The four outer
		// slots use only such arrays, so a forge spends the single budget exactly, 4 down to 0.
		fd.extraConnectionLimit = 4;
		fd.singleConnectionLimit = 4;

		//stone bricks!
		Substance.Type sbrick = Substance.ByName("Stone Brick");

		//pyramid base (1) and exterior base shapes (3)
		fd.shapeDetails[0] = new ShapeDetail(5, sbrick, 3);
		fd.shapeDetails[2] = new ShapeDetail(5, sbrick, 3);
		fd.shapeDetails[4] = new ShapeDetail(5, sbrick, 3);
		fd.shapeDetails[6] = new ShapeDetail(5, sbrick, 3);

		//pyramid apexes (2) and interior base shape (1)
		fd.shapeDetails[1] = new ShapeDetail(4, sbrick, 1);
		fd.shapeDetails[3] = new ShapeDetail(4, sbrick, 1);
		fd.shapeDetails[5] = new ShapeDetail(5, sbrick, 3);

		//shape 3 attachment to shape 2
		AddPyramidConnectionSet(fd.shapeConnectionSets[5], 1, 3, 1, 3);
		// Slot 5 gets four arrays: faces 1 and 3, or faces 2 and 4, joined to slots 1 and 3 in
		// either order.
		AddPyramidConnectionSet(fd.shapeConnectionSets[5], 2, 4, 1, 3);

		//shape 1 connecting to shape 0, shape 2, and shape 5
		List<int> tetrahedra = new List<int>() { 1, 3 };
		foreach (int ti in tetrahedra)
		{
			List<ShapeConnection[]> scl = fd.shapeConnectionSets[ti];

			// Every call pairs slot 5 with two of the outer slots 0, 2, 4 and 6. The four face
			// triples below cover every choice of three of the four faces, giving 4 x 6 x 6 = 144
			// arrays for each tetrahedron slot.
			AddTetrahedronConnectionSet(scl, 0, 1, 2, 0, 2, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 2, 0, 4, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 2, 0, 6, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 2, 2, 4, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 2, 2, 6, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 2, 4, 6, 5);

			AddTetrahedronConnectionSet(scl, 0, 1, 3, 0, 2, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 3, 0, 4, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 3, 0, 6, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 3, 2, 4, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 3, 2, 6, 5);
			AddTetrahedronConnectionSet(scl, 0, 1, 3, 4, 6, 5);

			AddTetrahedronConnectionSet(scl, 0, 2, 3, 0, 2, 5);
			AddTetrahedronConnectionSet(scl, 0, 2, 3, 0, 4, 5);
			AddTetrahedronConnectionSet(scl, 0, 2, 3, 0, 6, 5);
			AddTetrahedronConnectionSet(scl, 0, 2, 3, 2, 4, 5);
			AddTetrahedronConnectionSet(scl, 0, 2, 3, 2, 6, 5);
			AddTetrahedronConnectionSet(scl, 0, 2, 3, 4, 6, 5);

			AddTetrahedronConnectionSet(scl, 1, 2, 3, 0, 2, 5);
			AddTetrahedronConnectionSet(scl, 1, 2, 3, 0, 4, 5);
			AddTetrahedronConnectionSet(scl, 1, 2, 3, 0, 6, 5);
			AddTetrahedronConnectionSet(scl, 1, 2, 3, 2, 4, 5);
			AddTetrahedronConnectionSet(scl, 1, 2, 3, 2, 6, 5);
			AddTetrahedronConnectionSet(scl, 1, 2, 3, 4, 6, 5);
		}

		//shapes 0, 2, 4, and 6 connecting to shapes 1, 3, and 5
		List<int> outerPyramids = new List<int>() { 0, 2, 4, 6 };
		// Each outer slot needs one connection, on any of faces 1 to 4, to slot 1 or slot 3. Face
		// 0 never appears, so anything connected there counts against extraConnectionLimit.
		foreach (int pbi in outerPyramids)
		{
			List<ShapeConnection[]> scl = fd.shapeConnectionSets[pbi];

			AddPyramidConnectionSet( scl, 1, 1 );
			AddPyramidConnectionSet( scl, 1, 3 );
			AddPyramidConnectionSet( scl, 2, 1 );
			AddPyramidConnectionSet( scl, 2, 3 );
			AddPyramidConnectionSet( scl, 3, 1 );
			AddPyramidConnectionSet( scl, 3, 3 );
			AddPyramidConnectionSet( scl, 4, 1 );
			AddPyramidConnectionSet( scl, 4, 3 );
		}
	}

	/// <summary>
	/// Returning false keeps the gathered construct, which the base class then locks, registers and
	/// tags with a Formation component; it is first moved under the bench's interactive object
	/// parent.
	/// </summary>
	protected override bool ReplaceWithFormation(Construct c)
	{
		c.gameObject.AddComponent<Forge>();
		c.transform.parent = WorldConstructionBench.instance.worldInteractiveObjectParent.transform;
		return false;
	}
}
