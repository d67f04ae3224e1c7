/*
 * Each frame, once GameManager exists and PrimManager has finished loading, sets the game dude's
 * iOutOfWorld flag when it strays beyond set distance or height limits around this object.
 */
using UnityEngine;

public class DudeOutOfWorld : MonoBehaviour 
{
    public float tooFar = 9999;
    public float tooHigh = 9999;
    public float tooLow = -9999;
    public void Update()
    {
        if (GameManager.instance == null)
        {
            return;
        }
        if (!PrimManager.doneLoading)
        {
            return;
        }
        Dude dude = GameManager.instance.dude;
        if (dude == null)
        {
            return;
        }
        // The flag is set when the dude's distance from this object exceeds tooFar, or its height
        // along this object's up axis leaves tooLow..tooHigh; nothing here clears it.
        Vector3 diff = dude.rootPos - transform.position;
        if (diff.magnitude > tooFar)
        {
            dude.iOutOfWorld = true;
            return;
        }
        float elevation = Vector3.Dot(diff, transform.up);
        if (elevation > tooHigh)
        {
            dude.iOutOfWorld = true;
            return;
        }
        if (elevation < tooLow)
        {
            dude.iOutOfWorld = true;
            return;
        }
       
    }
}
