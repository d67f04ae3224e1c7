/*
 * A flat disc blast that removes only the ground substance, within 1 unit either side of the plane
 * perpendicular to the impact velocity.
 */
using UnityEngine;

public class CraterExplosionEvent : ExplosionEvent {

	const float minRadius = 0.0f;
	const float maxRadius = 4.0f;
	const float radiusSpeedMultiplier = 0.1f;
	
	float thickness;
	Vector3 direction;
	float speed;
	Substance.Type groundSubstance;
	
	
	public void SetCraterDetails(Vector3 origin, Vector3 velocity, Substance.Type substance)
	{
		direction = velocity.normalized;
		speed = velocity.magnitude;
		originOfExplosion = origin;
		// Speed beyond the substance's impact destruction momentum sets the radius: speed 30 over
		// a threshold of 10 gives 0.1 × 20 = 2, anything at or below the threshold clamps to 0,
		// and anything more than 40 over it clamps to 4.
		radiusOfExplosion = Mathf.Clamp(radiusSpeedMultiplier * (speed - Substance.GetImpactDestructionMomentum(substance)), minRadius, maxRadius);
		rateOfExplosion = 1.0f;
		dudePushForceFactor = 0.0f;
		dudePushRadiusFactor = 0.0f;
		thickness = 1.0f;
		groundSubstance = substance;
		explosionVfx = DestructionManager.instance.craterExplosionVFX;
	}

	protected override bool IsInsideExplosion(Vector3 pos, float smallRadius, float bigRadius)
	{
		Vector3 worldOriginToTest = pos - originOfExplosion;
		if (Mathf.Abs(Vector3.Dot(worldOriginToTest, direction)) > thickness)
		{
			return false;
		}
		return worldOriginToTest.sqrMagnitude < bigRadius * bigRadius;		
	}
	
	protected override bool IsExplodable(Substance.Type substance)
	{
		return substance == groundSubstance;
	}
	
}
