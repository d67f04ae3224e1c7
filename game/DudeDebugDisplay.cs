/*
 * Draws a column of labels showing the Dude on the same object: its loco, action and react states,
 * the angle in degrees between its up and its last ground normal, and its altitude.
 */
using UnityEngine;

public class DudeDebugDisplay : MonoBehaviour 
{
    Dude dude;

    public void Awake()
    {
        dude = GetComponent<Dude>();
    }

	public void OnGUI()
    {
        // Without a Dude the component disables itself, so OnGUI stops being called.
        if (dude == null)
        {
            enabled = false;
            return;
        }

        // The column starts a tenth of the way across and a third of the way down the screen, with
        // each label 20 pixels below the previous one.
        Vector3 basePos = new Vector3(Screen.width / 10f, Screen.height / 3f, 0);


        Rect bounds = new Rect(basePos.x, basePos.y, 200, 20);
        GUI.Label(bounds, "loco:" + dude.loco);
        bounds.y += bounds.height;
        GUI.Label(bounds, "action:" + dude.action);
        bounds.y += bounds.height;
        GUI.Label(bounds, "react:" + dude.react);
        bounds.y += bounds.height;
        GUI.Label(bounds, "floor: " + Vector3.Angle(dude.up, dude.lastGroundNorm));
        bounds.y += bounds.height;
        GUI.Label(bounds, "alt: " + dude.altitude);
    }

}
