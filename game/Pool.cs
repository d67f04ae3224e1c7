using UnityEngine;
using System.Collections.Generic;

// Reuses instances of prefabs. Destroy hides an instance and keeps it for the next Instantiate of
// the same prefab; objects the pool never made are destroyed for real.
public class Pool {
	static Dictionary<Transform, Stack<Transform>> freeInstances = new Dictionary<Transform, Stack<Transform>>();
	static Dictionary<GameObject, Transform> prefabOf = new Dictionary<GameObject, Transform>();
	static HashSet<GameObject> resting = new HashSet<GameObject>();

	public static Transform Instantiate(Transform prefab, Vector3 position, Quaternion rotation) {
		Stack<Transform> free;
		if (freeInstances.TryGetValue(prefab, out free)) {
			while (free.Count > 0) {
				Transform t = free.Pop();
				// Instances destroyed behind the pool's back (a scene reset) are dropped.
				if (t == null) {
					continue;
				}
				resting.Remove(t.gameObject);
				t.parent = null;
				t.position = position;
				t.rotation = rotation;
				t.gameObject.SetActive(true);
				return t;
			}
		}

		Transform clone = Object.Instantiate(prefab, position, rotation) as Transform;
		prefabOf[clone.gameObject] = prefab;
		return clone;
	}

	public static void Destroy(GameObject go) {
		Transform prefab;
		if (!prefabOf.TryGetValue(go, out prefab)) {
			// Off its parent at once as well, for the callers that empty a parent child by child.
			go.transform.parent = null;
			Object.Destroy(go);
			return;
		}
		Destroy(go, prefab);
	}

	// Files the instance under the given prefab, so it comes back from Instantiate(prefab).
	public static void Destroy(GameObject go, Transform prefab) {
		if (resting.Contains(go)) {
			return;
		}
		prefabOf[go] = prefab;
		// Taken off its parent at once: callers empty a parent child by child.
		go.transform.parent = null;
		go.SetActive(false);
		Stack<Transform> free;
		if (!freeInstances.TryGetValue(prefab, out free)) {
			free = new Stack<Transform>();
			freeInstances[prefab] = free;
		}
		free.Push(go.transform);
		resting.Add(go);
	}
}
