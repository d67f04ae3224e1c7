/*
 * Stores a window rect, scroll position and BundleManager reference; nothing else.
 */
using UnityEngine;

public class BundleManagerDebug : MonoBehaviour {

	public Rect windowRect = new Rect(20, 20, 300, 400);
	public Vector2 scrollPos = new Vector2(0, 0);

	public BundleManager bm;

}
