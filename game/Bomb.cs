/*
 * Holds one radial explosion for a construct and passes it to DestructionManager. ArmBomb must run
 * first, because Explode does nothing until it is armed and disarms itself on the first call, so
 * only one explosion is queued.
 */
using UnityEngine;

public class Bomb : MonoBehaviour, IConstructExplodedByBombInterface {
	
  // basic logic
  protected bool canExplode = false;
  private bool queued = false;

  // core data for destruction
  private Construct c;
  private Vector3 centerPosition;
  private float explosionRadius;

  void IConstructExplodedByBombInterface.ExplodedByBomb () {
    QueueExplosion();
  }

  // Use this for initialization
  void Start () 
  {

  }

  // Update is called once per frame
  void Update () 
  {
    // A bomb hit by another bomb only sets the flag, so its explosion waits for this frame's
    // Update rather than firing inside that bomb's callback.
    if (queued) {
      Explode();
    }
  }

  public void QueueExplosion () {
    queued = true;
  }
  public virtual void ArmBomb (Construct construct, Vector3 center, float radius) {
    canExplode = true;
    c = construct;
    centerPosition = center;
    explosionRadius = radius;
  }

  public void Explode () {
    if ( canExplode ) 
    {
      canExplode = false;
      DestructionManager.QueueRadialExplosion(c, centerPosition, explosionRadius);
    }
  }
}
