using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the objects it is given end to end under itself, down for a vertical list or to the right
/// for a horizontal one, and keeps the world bounds around all of them.
/// </summary>
public class MUIMultiBounds : MonoBehaviour {
	public List<GameObject> boundsObjects = new List<GameObject>();
	// Each object's extents as they were when it was added, in the same order.
	public List<Vector3> boundsObjectExtents = new List<Vector3>();
	public Bounds bounds;

	public Vector3 GetExtentsForObject( int index ) {
		return boundsObjectExtents[index];
	}

	/// <summary>
	/// The new object becomes a child and is moved so that its bounds start where the previous
	/// object's end, centred across the list on this transform and on its depth.
	/// </summary>
	public void AddBoundsObject( GameObject newObject, bool vertical ) {
		newObject.transform.parent = transform;
		Bounds b = BoundsOf(newObject);

		float along = 0f;
		foreach(Vector3 extents in boundsObjectExtents) {
			along += vertical ? extents.y * 2f : extents.x * 2f;
		}
		Vector3 centre;
		if(vertical) {
			centre = transform.position - Vector3.up * (along + b.extents.y);
		} else {
			centre = transform.position + Vector3.right * (along + b.extents.x);
		}
		newObject.transform.position += centre - b.center;

		boundsObjects.Add(newObject);
		boundsObjectExtents.Add(b.extents);
		Update();
	}

	public void Update() {
		if(boundsObjects.Count == 0) {
			bounds = new Bounds(transform.position, Vector3.zero);
			return;
		}

		Vector3 min = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);
		Vector3 max = new Vector3(Mathf.NegativeInfinity, Mathf.NegativeInfinity, Mathf.NegativeInfinity);
		foreach(GameObject go in boundsObjects) {
			Bounds b = BoundsOf(go);
			min = Vector3.Min(min, b.min);
			max = Vector3.Max(max, b.max);
		}
		bounds = new Bounds((min + max) * 0.5f, max - min);
	}

	// Empties the list and destroys the objects it held, so a cleared list starts with no children.
	public void clear() {
		foreach(GameObject go in boundsObjects) {
			if(go != null) {
				// Taken out at once; the destroy itself waits for the end of the frame.
				go.transform.parent = null;
				Destroy(go);
			}
		}
		boundsObjects.Clear();
		boundsObjectExtents.Clear();
		Update();
	}

	// The collider's bounds, else the renderer's, else a point at the object.
	private static Bounds BoundsOf( GameObject go ) {
		if(go.collider != null) {
			return go.collider.bounds;
		}
		if(go.renderer != null) {
			return go.renderer.bounds;
		}
		return new Bounds(go.transform.position, Vector3.zero);
	}
}
