using UnityEngine;

/// <summary>
/// What a construct and a cluster of constructs share: a place in the player's pattern library
/// and one render mesh with a collider over it.
/// </summary>
public class ConstructBase : MonoBehaviour {
	public bool isPattern;
	public int patternIndex;

	protected Mesh renderMesh;

	public virtual void RecreateRenderMesh() {
	}

	public Mesh GetMesh() {
		return renderMesh;
	}

	// The object carries a MeshFilter, a MeshRenderer and a MeshCollider sharing the render mesh.
	protected void SetRenderMesh(Mesh mesh) {
		renderMesh = mesh;
		MeshFilter mf = GetComponent<MeshFilter>();
		if (mf == null) {
			mf = gameObject.AddComponent<MeshFilter>();
		}
		mf.sharedMesh = mesh;
		MeshRenderer mr = GetComponent<MeshRenderer>();
		if (mr == null) {
			mr = gameObject.AddComponent<MeshRenderer>();
		}
		if (mr.sharedMaterial == null && PrimManager.instance != null) {
			mr.sharedMaterial = PrimManager.instance.uberMaterial;
		}
		MeshCollider mc = GetComponent<MeshCollider>();
		if (mc == null) {
			mc = gameObject.AddComponent<MeshCollider>();
		}
		mc.sharedMesh = mesh;
	}
}
