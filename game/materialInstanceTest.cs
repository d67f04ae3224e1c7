/*
 * Collects all loaded Renderers at Start, then draws two GUI buttons: one sets each renderer's own
 * material color to white, the other points every renderer at the single shared material.
 */
using UnityEngine;

//test setting material properties outside editor
public class materialInstanceTest : MonoBehaviour {
    public Material mat;
    Renderer[] renderers;
	// Use this for initialization
	void Start () {
        renderers = (Renderer[])Resources.FindObjectsOfTypeAll(typeof(Renderer));
        GeneratedPlugin.DebugLog("renderers " + renderers.Length);
	}
	
	void OnGUI () {
        if (GUILayout.Button("set all to separate material"))
        {
            GeneratedPlugin.DebugLog("set all to material");
            foreach (Renderer r in renderers)
            {
                // Reading r.material gives each renderer its own material instance, so the color
                // change does not touch the shared material.
                r.material.SetColor("_Color", Color.white);
            }
        }
        if (GUILayout.Button("set all to same material"))
        {
            GeneratedPlugin.DebugLog("set all to same material");
            foreach (Renderer r in renderers)
            {
                r.sharedMaterial = mat;
            }
        }
	}
}
