using UnityEngine;

/// <summary>
/// Counts down 3 seconds from Start. After that, every frame calls Explode, which fires only once
/// the bomb is armed.
/// </summary>
public class TimeBomb : Bomb {
	// how long the bomb should last before exploding
  private const float FUSE_LENGTH = 3f;
  private float fuse; 

	// Use this for initialization
  private void Start () 
  {
    fuse = FUSE_LENGTH;
  }
	// Update is called once per frame
	private void Update () 
  {
    fuse -= Time.deltaTime;
    if (fuse <= 0.0f)
    {
      Explode();
    }
  }
}
