using UnityEngine;

/// <summary>
/// Remote detonator. Once Ready has been called, reaping or Plunge fires every registered trigger
/// bomb and then removes this component.
/// </summary>
public class Plunger : MonoBehaviour, IConstructReapedInterface {
  protected bool canPlunge = false;

  void IConstructReapedInterface.Reaped () {
    Plunge();
  }
  public void Ready () {
    canPlunge = true;
  }

  // Check if activated, and if so, trigger the bombs.
  public void Plunge () {
    if ( canPlunge ) 
    {
      BombManager.instance.TriggerBombs();
      Destroy(this);
    }
  }
  /// <summary>
  /// Destroy(this) in Plunge also ends up here. This needs a Construct and a Formation on the same
  /// object. Only the first shape with index 3 is exploded, along the reverse of its first face
  /// normal.
  /// </summary>
  private void OnDestroy() {
    // OnDestroy will fire if the plunger is stopped, so do a check.
    // Relies on Shape 3, which is now an Actor type.
    Construct c = gameObject.GetComponent<Construct>();
    var details = c.GetShapeDetailEnumerator();
    while(details.MoveNext()) {
      ShapeDetail d = details.Current.Value;
      if(d.shapeIndex == 3) {
        DestructionManager.QueueShapeExplosion(d, 0, c, d.GetCenter(), d.GetNormalForFace(0) * -1, false);
        break;
      }
    }
    // Cleanup all formations immediately as the plunger stops.
    Formation f = gameObject.GetComponent<Formation>();
    f.CleanupImmediately();
  }
}
