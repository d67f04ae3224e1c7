/*
 * A bomb that also builds a child trigger sphere when armed, so any collider entering the sphere
 * makes it explode. Arming goes through the base ArmBomb first, so the explosion data is set
 * before the trigger can fire.
 */
using UnityEngine;

public class ProxyBomb : Bomb, IChildTriggerInterface {
  /// <summary>
  /// Fixed size of the trigger sphere, separate from the explosion radius passed to ArmBomb.
  /// </summary>
  internal const float PROXY_RADIUS = 5;
  private SphereCollider sc;
  void IChildTriggerInterface.ChildTriggerEnter (Collider coll) {
    Explode();
  }
  /// <summary>
  /// Leaving the sphere has no effect; once a collider has entered, the bomb has already exploded.
  /// </summary>
  void IChildTriggerInterface.ChildTriggerExit (Collider coll) {
  }
  public override void ArmBomb (Construct construct, Vector3 center, float radius) {
    // The base call comes first, so a collider already inside the new sphere finds the bomb armed.
    base.ArmBomb(construct, center, radius);
    CreateTriggerVolume();
  }
  private void CreateTriggerVolume () {
    GameObject triggerVolumeObject = new GameObject("Trigger Volume");
    triggerVolumeObject.layer = LayerMask.NameToLayer("Respawn");
    triggerVolumeObject.transform.position = transform.position;
    triggerVolumeObject.transform.rotation = transform.rotation;
    // As a child of the bomb, the sphere moves with it.
    triggerVolumeObject.transform.parent = transform;
    sc = triggerVolumeObject.AddComponent<SphereCollider>();
    sc.isTrigger = true;
    sc.radius = PROXY_RADIUS;
    ChildTrigger childTrigger = triggerVolumeObject.AddComponent<ChildTrigger>();
    // Makes this bomb the ChildTrigger's target, which connects the sphere's trigger events to the
    // interface methods above.
    childTrigger.SetTriggerTarget(this);
  }
}
