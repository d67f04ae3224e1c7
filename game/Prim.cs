using UnityEngine;

// The common base of everything the player builds with: a single Tile or a whole Shape.
// Tile and Shape override the virtual members with their own geometry; the base answers for a
// prim that is only a rendered mesh with no edges of its own.
public class Prim : MonoBehaviour {
	public byte primIndex;
	public Substance.Type substance;

	// One unit of substance is spent per face, so a lone tile counts as one face.
	public int numFaces = 1;

	public Material baseMat;
	public Material highlightMat;
	// Looks SetMaterial can swap in; RestoreMaterial goes back to baseMat.
	public Material[] materials;

	public bool free = true;	// not joined to anything
	public bool virgin = true;	// never placed yet
	public bool lastPrim;		// the prim placed last
	public bool red;
	public bool ghost;
	public bool selected;

	public virtual void Awake() {
		// The looks come from the prefab; a prefab without them takes the renderer's material and
		// the shared highlight material.
		Renderer r = GetRenderer();
		if (baseMat == null && r != null) {
			baseMat = r.sharedMaterial;
		}
		if (highlightMat == null && PrimManager.instance != null) {
			highlightMat = PrimManager.instance.highlightMaterial;
		}
	}

	public void ResetSelected() {
		selected = false;
	}

	// True while this prim is the one in the player's hand on the shape bench.
	public bool IsPlacementState() {
		ShapeBench bench = ShapeBench.instance;
		return bench != null && bench.primInHand == this;
	}

	// The construct this prim belongs to is the nearest Construct among its parents.
	public Construct GetConstruct() {
		for (Transform t = transform.parent; t != null; t = t.parent) {
			Construct c = t.GetComponent<Construct>();
			if (c != null) {
				return c;
			}
		}
		return null;
	}

	public MeshFilter GetMeshFilter() {
		MeshFilter mf = GetComponent<MeshFilter>();
		if (mf == null) {
			mf = (MeshFilter) GetComponentInChildren(typeof(MeshFilter));
		}
		return mf;
	}

	Renderer GetRenderer() {
		Renderer r = GetComponent<Renderer>();
		if (r == null) {
			r = (Renderer) GetComponentInChildren(typeof(Renderer));
		}
		return r;
	}

	// The mesh corners in world space; empty when there is no mesh.
	Vector3[] GetWorldMeshVerts() {
		MeshFilter mf = GetMeshFilter();
		if (mf == null || mf.sharedMesh == null) {
			return new Vector3[0];
		}
		Vector3[] verts = mf.sharedMesh.vertices;
		Matrix4x4 toWorld = mf.transform.localToWorldMatrix;
		for (int i = 0; i < verts.Length; i++) {
			verts[i] = toWorld.MultiplyPoint3x4(verts[i]);
		}
		return verts;
	}

	public virtual int GetNumConnections() {
		return 0;
	}

	public virtual Construct GetFirstConnectionConstruct() {
		return null;
	}

	public virtual Vector3 GetCenter() {
		Vector3[] verts = GetWorldMeshVerts();
		if (verts.Length == 0) {
			return transform.position;
		}
		Vector3 c = Vector3.zero;
		for (int i = 0; i < verts.Length; i++) {
			c += verts[i];
		}
		return c / verts.Length;
	}

	// A plain prim offers its center and reports that it has no edge to join by.
	public virtual bool GetBestConnectionPoint(Transform cam, int face, out Vector3 p) {
		p = GetCenter();
		return false;
	}

	// Bounds of the mesh corners, taken through tfrm from world space.
	public virtual void GetBoundingBox(Matrix4x4 tfrm, out Vector3 min, out Vector3 max) {
		Vector3[] verts = GetWorldMeshVerts();
		if (verts.Length == 0) {
			min = tfrm.MultiplyPoint(transform.position);
			max = min;
			return;
		}
		min = tfrm.MultiplyPoint(verts[0]);
		max = min;
		for (int i = 1; i < verts.Length; i++) {
			Vector3 p = tfrm.MultiplyPoint(verts[i]);
			min = Vector3.Min(min, p);
			max = Vector3.Max(max, p);
		}
	}

	public virtual Vector3 GetNormalForBase() {
		return transform.up;
	}

	public virtual void ResetMaterial() {
		Renderer r = GetRenderer();
		if (r != null) {
			r.sharedMaterial = baseMat;
		}
		UnHighLightFaces();
	}

	public virtual void HighLightFace(int face) {
		Renderer r = GetRenderer();
		if (r != null && highlightMat != null) {
			r.sharedMaterial = highlightMat;
		}
	}

	public virtual void UnHighLightFaces() {
		Renderer r = GetRenderer();
		if (r != null && r.sharedMaterial == highlightMat) {
			r.sharedMaterial = baseMat;
		}
	}

	public virtual void SetMaterial(int index) {
		Renderer r = GetRenderer();
		if (r != null && materials != null && index >= 0 && index < materials.Length) {
			r.sharedMaterial = materials[index];
		}
	}

	public virtual void RestoreMaterial() {
		Renderer r = GetRenderer();
		if (r != null) {
			r.sharedMaterial = baseMat;
		}
	}

	// Only the state; subclasses show it.
	public virtual void SetGhostRed(bool g, bool r) {
		ghost = g;
		red = r;
	}

	// Leaves the construct, or only the construct of that index when one is given (-1: any).
	public virtual void BreakFree(int optionalConstructIndex) {
		Construct c = GetConstruct();
		if (c != null && (optionalConstructIndex < 0 || c.myIndex == optionalConstructIndex)) {
			transform.parent = null;
		}
		free = true;
	}

	// A plain prim has no edges to snap by.
	public virtual bool SnapToPrim(Prim p, int bestEdgeMine, int bestEdgeOther, float boxy, int shapeInHandTwist) {
		return false;
	}

	public virtual bool SnapToPrim(Prim p, int bestEdgeMine, int bestEdgeOther, float boxy, int shapeInHandTwist, bool formConnections, bool tryMoreSides) {
		return SnapToPrim(p, bestEdgeMine, bestEdgeOther, boxy, shapeInHandTwist);
	}

	public virtual bool IsConnected(int index) {
		return false;
	}

	public virtual float LowerYBound() {
		Vector3[] verts = GetWorldMeshVerts();
		if (verts.Length == 0) {
			return transform.position.y;
		}
		float lb = float.MaxValue;
		for (int i = 0; i < verts.Length; i++) {
			lb = Mathf.Min(lb, verts[i].y);
		}
		return lb;
	}

	public virtual float GetMaxY() {
		Vector3[] verts = GetWorldMeshVerts();
		if (verts.Length == 0) {
			return transform.position.y;
		}
		float ub = float.MinValue;
		for (int i = 0; i < verts.Length; i++) {
			ub = Mathf.Max(ub, verts[i].y);
		}
		return ub;
	}

	// Squared, over the mesh corners.
	public virtual float GetBoundingRadiusSqr(Vector3 center) {
		Vector3[] verts = GetWorldMeshVerts();
		float mymax = 0;
		for (int i = 0; i < verts.Length; i++) {
			mymax = Mathf.Max(mymax, (verts[i] - center).sqrMagnitude);
		}
		return mymax;
	}
}
