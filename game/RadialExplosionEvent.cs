/*
 * Sets the center, radius, a rate of 0.5 and the radial VFX for an inherited explosion.
 */
using UnityEngine;

public class RadialExplosionEvent : ExplosionEvent {

    public void SetLocation( Vector3 center, float radius ) {
        originOfExplosion = center;
        radiusOfExplosion = radius;
        rateOfExplosion = 0.5f;
        explosionVfx = DestructionManager.instance.radialExplosionVFX;
    }

}
