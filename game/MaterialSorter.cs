/*
 * On Awake, assigns the inspector render queue to this renderer's own material instance.
 */
using UnityEngine;

public class MaterialSorter : MonoBehaviour {
    public int renderQueue = 3001;

	void Awake () {
        Renderer r = (Renderer)GetComponent(typeof(Renderer));
        r.material.renderQueue = renderQueue;
	}
}
