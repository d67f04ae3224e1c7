using UnityEngine;

// The pool for what patterns are made of: shapes, their tiles and the pattern constructs. It keeps
// its instances with Pool's, so a tile taken from Pool comes back whichever of the two returns it.
public static class PatternsPool {
	public static Transform Instantiate(Transform prefab, Vector3 position, Quaternion rotation) {
		return Pool.Instantiate(prefab, position, rotation);
	}

	public static void Destroy(GameObject go) {
		Pool.Destroy(go);
	}
}
