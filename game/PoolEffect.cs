using UnityEngine;

// A part of a pooled effect. Whoever takes the effect from the pool marks the parts that belong to
// it, so they travel back to the pool with it; going back to the pool clears the mark.
public class PoolEffect : MonoBehaviour {
	public bool imAChild;

	void OnDisable() {
		imAChild = false;
	}
}
