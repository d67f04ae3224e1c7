using UnityEngine;

/// <summary>
/// Registers with BombManager at Start so a plunger can fire it. It still needs arming to explode.
/// </summary>
public class TriggerBomb : Bomb {
	
	// Use this for initialization
  private void Start () 
  {
    BombManager.instance.AddTriggerBomb(this);
  }
	
	public void Trigger () {
	  Explode();	
	}
}
