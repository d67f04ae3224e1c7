using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Two Limewood small drums on opposite faces of a Limewood cube: a pair of wheels on an axle.
/// The formation becomes a free body that can roll.
/// </summary>
public class WheelRecognizer : FormationRecognizer
{
	public WheelRecognizer() : base(FormationId.WHEEL_BASIC)
	{
	}

	/// <summary>
	/// A small drum sits on the axle by one of its two square caps, faces 0 and 1.
	/// </summary>
	void AddWheelConnectionSets(List<ShapeConnection[]> scl)
	{
		scl.Add(SetupConnection(10, 0, 1));
		scl.Add(SetupConnection(10, 1, 1));
	}

	protected override void FillFormationDescription(FormationDescription fd)
	{
		fd.SetShapeCount(3);

		Substance.Type wood = Substance.ByName("Limewood");

		// Wheels are small drums (prim 10, ten faces), the axle a cube (prim 4).
		fd.shapeDetails[0] = new ShapeDetail(10, wood, 10);
		fd.shapeDetails[1] = new ShapeDetail(6, wood, 4);
		fd.shapeDetails[2] = new ShapeDetail(10, wood, 10);

		AddWheelConnectionSets(fd.shapeConnectionSets[0]);
		AddWheelConnectionSets(fd.shapeConnectionSets[2]);

		// The wheels take opposite faces of the axle, either way round.
		List<ShapeConnection[]> axle = fd.shapeConnectionSets[1];
		axle.Add(SetupConnection(6, 1, 3, 0, 2));
		axle.Add(SetupConnection(6, 3, 1, 0, 2));
		axle.Add(SetupConnection(6, 2, 4, 0, 2));
		axle.Add(SetupConnection(6, 4, 2, 0, 2));
		axle.Add(SetupConnection(6, 0, 5, 0, 2));
		axle.Add(SetupConnection(6, 5, 0, 0, 2));
	}

	/// <summary>
	/// The wheel gets a body weighing what its shapes weigh, so it rolls once nothing holds it.
	/// </summary>
	protected override bool ReplaceWithFormation(Construct c)
	{
		if (c.rigidbody == null)
		{
			Rigidbody body = c.gameObject.AddComponent<Rigidbody>();
			float mass = 0.0f;
			var shapes = c.GetShapeDetailEnumerator();
			while (shapes.MoveNext())
			{
				mass += Substance.Density(shapes.Current.Value.substance);
			}
			body.mass = Mathf.Max(1.0f, mass);
		}
		return false;
	}
}
