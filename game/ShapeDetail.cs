using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One shape inside a construct: which catalogue shape it is (shapeIndex, the prim index), its
/// substance, its key in the construct (indexInConstruct), one link per face to the shape it
/// touches there, and its pose in the construct's space. Face geometry comes from the shape
/// template of that prim index and is handed out in world space, as cover tiles keep theirs.
/// Recognizers also use ShapeDetails as bare templates with only a face count.
/// </summary>
public class ShapeDetail : Detail {
	public int shapeIndex;
	public Substance.Type substance;
	public int indexInConstruct = -1;
	public ShapeConnection[] connections;

	internal Construct construct;
	internal Vector3 localPosition;
	internal Quaternion localRotation = Quaternion.identity;
	internal TileCoverDetail[] tileCovers;
	// The live Shape standing for this detail: in its construct while shapes are active, or loose
	// after popping out.
	internal Shape shape;

	Shape template;
	Vector3 pendingPush;

	public ShapeDetail(int faceCount, Substance.Type substance, int shapeIndex) {
		this.shapeIndex = shapeIndex;
		this.substance = substance;
		connections = new ShapeConnection[faceCount];
		for (int i = 0; i < faceCount; i++) {
			connections[i] = new ShapeConnection();
		}
		tileCovers = new TileCoverDetail[faceCount];
		ResetDurability();
	}

	internal Shape Template {
		get {
			if (template == null) {
				template = PrimManager.instance.GetPrimTemplate(shapeIndex) as Shape;
			}
			return template;
		}
	}

	public override void ResetDurability() {
		maxDurability = Substance.Durability(substance) * Mathf.Max(1, connections.Length);
		base.ResetDurability();
	}

	public int GetNumFaces() {
		return connections.Length;
	}

	public bool IsConnected(int face) {
		return connections[face] != null && connections[face].shapeIndex != -1;
	}

	/// <summary>
	/// True when face is linked to a shape of the construct with that index.
	/// </summary>
	public bool IsConnectionInternal(int face, int constructIndex) {
		return IsConnected(face) && connections[face].constructIndex == constructIndex;
	}

	/// <summary>
	/// Shape space to world: the construct's transform after the pose in the construct, or the
	/// loose shape's own transform once popped out.
	/// </summary>
	public Matrix4x4 GetShapeTransform() {
		Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, Vector3.one);
		if (construct != null) {
			return construct.transform.localToWorldMatrix * local;
		}
		if (shape != null) {
			return shape.transform.localToWorldMatrix;
		}
		return local;
	}

	Quaternion WorldRotation() {
		if (construct != null) {
			return construct.transform.rotation * localRotation;
		}
		if (shape != null) {
			return shape.transform.rotation;
		}
		return localRotation;
	}

	public Vector3 position {
		get { return GetShapeTransform().MultiplyPoint3x4(Vector3.zero); }
	}

	public Vector3 GetCenter() {
		Shape t = Template;
		return GetShapeTransform().MultiplyPoint3x4(t != null ? t.localCenter : Vector3.zero);
	}

	public float GetRadius() {
		Shape t = Template;
		if (t == null) {
			return 0f;
		}
		float r = 0f;
		for (int f = 0; f < t.faceVerts.Length; f++) {
			for (int k = 0; k < t.faceVerts[f].Length; k++) {
				r = Mathf.Max(r, (t.faceVerts[f][k] - t.localCenter).magnitude);
			}
		}
		return r;
	}

	/// <summary>
	/// The centre and the squared radius of a sphere holding every corner, in world space.
	/// </summary>
	public void GetWorldSpaceBoundingSphere(out Vector3 center, out float sqrRadius) {
		center = GetCenter();
		float r = GetRadius();
		sqrRadius = r * r;
	}

	/// <summary>
	/// The template's mesh, in the shape's own space.
	/// </summary>
	public Mesh shapeMesh {
		get {
			Shape t = Template;
			return t != null && t.mMeshFilter != null ? t.mMeshFilter.sharedMesh : null;
		}
	}

	public Tile.TYPE GetTypeOfFace(int face) {
		return Template.faceTypes[face];
	}

	public Vector3[] GetVertsForFace(int face) {
		Vector3[] local = Template.faceVerts[face];
		Matrix4x4 m = GetShapeTransform();
		Vector3[] verts = new Vector3[local.Length];
		for (int i = 0; i < local.Length; i++) {
			verts[i] = m.MultiplyPoint3x4(local[i]);
		}
		return verts;
	}

	public Vector3 GetNormalForFace(int face) {
		return WorldRotation() * Template.faceNormals[face];
	}

	public Vector3 GetCenterOfFace(int face) {
		return Shape.PolygonCenter(GetVertsForFace(face));
	}

	public TileCoverDetail GetTileCoverDetail(int face) {
		return tileCovers[face];
	}

	/// <summary>
	/// An enabled cover tile on an open face is what gets mined there; elsewhere the shape itself.
	/// </summary>
	public Substance.Type GetMineableSubstance(int face) {
		TileCoverDetail t = tileCovers[face];
		if (t != null && t.enabled && !IsConnected(face)) {
			return t.substance;
		}
		return substance;
	}

	/// <summary>
	/// Lays a cover tile of substance on face and hides the faces it shares with neighbouring
	/// cover tiles. The caller remeshes.
	/// </summary>
	public void AddTileCoverNoRemesh(int face, Substance.Type coverSubstance, Construct c) {
		RemoveTileCover(face, c, false);
		TileCoverDetail tcd = new TileCoverDetail(GetTypeOfFace(face), coverSubstance, GetCenterOfFace(face), WorldRotation(), CoverIndex(face), c != null ? c.myIndex : -1);
		if (!tcd.SnapToShapeFace(this, face)) {
			return;
		}
		tileCovers[face] = tcd;
		if (c != null) {
			tcd.FindTileConnections(this, c);
		}
	}

	public void RemoveTileCover(int face, Construct c, bool remesh) {
		TileCoverDetail tcd = tileCovers[face];
		if (tcd == null) {
			return;
		}
		List<int> touched = tcd.BreakTileConnections();
		tileCovers[face] = null;
		if (WorldConstructionBench.instance != null) {
			WorldConstructionBench.instance.AddConstructToRemesh(construct);
			foreach (int ci in touched) {
				Construct other = WorldConstructionBench.instance.GetWorldConstruct(ci);
				if (other != null && other != construct) {
					WorldConstructionBench.instance.AddConstructToRemesh(other);
				}
			}
		}
		if (remesh && construct != null) {
			construct.RecreateRenderMesh();
		}
	}

	// A cover record's index names the shape and the face it lies on (see Construct's records).
	internal int CoverIndex(int face) {
		return indexInConstruct * Construct.CoverFacesPerShape + face;
	}

	/// <summary>
	/// Takes the shape out of its construct and lets it fly as a loose piece that shrinks away over
	/// 1/rate seconds. Components of the construct hear ExplodedByBomb first.
	/// </summary>
	public IEnumerator PopInConstruct(float rate) {
		Construct c = construct;
		if (c == null || Template == null) {
			yield break;
		}
		Matrix4x4 m = GetShapeTransform();
		Vector3 pos = m.MultiplyPoint3x4(Vector3.zero);
		Quaternion rot = WorldRotation();
		c.NotifyExplodedByBomb();
		c.RemoveShapeDetail(indexInConstruct, false);

		Shape loose = Shape.MakeFromTemplate(Template, this, null, pos, rot);
		loose.gameObject.layer = LayerMask.NameToLayer("Debris");
		Rigidbody body = loose.gameObject.AddComponent<Rigidbody>();
		body.mass = Mathf.Max(1, GetNumFaces());
		shape = loose;
		if (pendingPush != Vector3.zero) {
			body.AddForce(pendingPush);
			pendingPush = Vector3.zero;
		}

		float duration = rate > 0f ? 1f / rate : 1f;
		float t = 0f;
		while (t < duration && loose != null) {
			t += Time.deltaTime;
			loose.transform.localScale = Vector3.one * Mathf.Clamp01(1f - t / duration);
			yield return null;
		}
		if (loose != null) {
			Object.Destroy(loose.gameObject);
		}
		shape = null;
	}

	/// <summary>
	/// Pushes the popped piece; a push that comes before the pop is kept for it.
	/// </summary>
	public void ApplyPushAfterADude(Vector3 force) {
		if (shape != null && construct == null && shape.rigidbody != null) {
			shape.rigidbody.AddForce(force);
		} else {
			pendingPush += force;
		}
	}

	/// <summary>
	/// Blanks out of the construct every shape whose centre lies in the cube of half size
	/// boundary around this shape's centre, this one included, with no debris.
	/// </summary>
	public void BlankOutConstruct(float boundary) {
		Construct c = construct;
		if (c == null) {
			return;
		}
		Vector3 center = GetCenter();
		List<int> blanked = new List<int>();
		Dictionary<int, ShapeDetail>.Enumerator it = c.GetShapeDetailEnumerator();
		while (it.MoveNext()) {
			Vector3 d = it.Current.Value.GetCenter() - center;
			if (Mathf.Abs(d.x) <= boundary && Mathf.Abs(d.y) <= boundary && Mathf.Abs(d.z) <= boundary) {
				blanked.Add(it.Current.Key);
			}
		}
		c.NotifyExplodedByBomb();
		foreach (int index in blanked) {
			c.RemoveShapeDetail(index, false);
		}
	}

	/// <summary>
	/// The face's corner that sits nearest the other face's corner 0 gives the twist of a link.
	/// </summary>
	internal int TwistAgainst(int face, Vector3 otherCorner0) {
		Vector3[] v = GetVertsForFace(face);
		int best = 0;
		for (int i = 1; i < v.Length; i++) {
			if ((v[i] - otherCorner0).sqrMagnitude < (v[best] - otherCorner0).sqrMagnitude) {
				best = i;
			}
		}
		return best;
	}
}
