using UnityEngine;

/// <summary>
/// What the player's gear is aimed at: a face of a shape in a construct. An enabled cover tile
/// on an open face is mined before the shape under it.
/// </summary>
public class MineableDetail {
	public Construct c;
	public ShapeDetail sd;
	public int face;

	public MineableDetail(Construct c, ShapeDetail sd, int face) {
		this.c = c;
		this.sd = sd;
		this.face = face;
	}

	public Substance.Type GetSubstance() {
		return sd.GetMineableSubstance(face);
	}

	public float GetDurability() {
		TileCoverDetail t = sd.GetTileCoverDetail(face);
		if (t != null && t.enabled && !sd.IsConnected(face)) {
			return t.GetDurability();
		}
		return sd.GetDurability();
	}

	/// <summary>
	/// The collectible tile for a shape face: the substance's tile prefab of the face's type, laid
	/// where the face is, facing out of the shape.
	/// </summary>
	public static void GetShapeFaceTile(ShapeDetail sd, int face, out Transform prefab, out Vector3 pos, out Quaternion rot) {
		Tile.TYPE type = sd.GetTypeOfFace(face);
		Substance.Type substance = sd.GetMineableSubstance(face);
		prefab = PrimManager.instance.GetSubstanceTilePrefab(type, substance);
		Vector3[] verts = sd.GetVertsForFace(face);
		Vector3 normal = sd.GetNormalForFace(face);
		pos = Shape.PolygonCenter(verts);
		// The tile's base edge runs from its corner 1 to its corner 0, its face normal along its
		// local forward axis.
		rot = Quaternion.LookRotation(normal, Vector3.Cross(normal, verts[0] - verts[1]).normalized);
	}
}
