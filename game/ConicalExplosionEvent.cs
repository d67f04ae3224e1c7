using UnityEngine;

public class ConicalExplosionEvent : ExplosionEvent {

	float coneSlope;	//slope = radius / height
	Vector3 coneDir;	//normalized

	/// <summary>
	/// Set the origin, opening slope and direction of the cone.  The slope is equal to (cone radius)/(cone height);
	/// the direction should be normalized.
	/// </summary>
	/// <param name="origin">Origin.</param>
	/// <param name="slope">Slope.</param>
	/// <param name="direction">Direction.</param>
	public void SetConeDetails(Vector3 origin, float slope, Vector3 direction)
	{
		originOfExplosion = origin;
		// The explosion radius is taken from the direction's length, so a unit direction gives a
		// radius of 1.
		radiusOfExplosion = direction.magnitude;
		rateOfExplosion = 1.0f;
		coneSlope = slope;
		coneDir = direction.normalized;
		dudePushForceFactor = 30.0f;
		dudePushRadiusFactor = 3.0f;
		explosionVfx = DestructionManager.instance.conicalExplosionVFX;
	}
	
	protected override bool IsInsideExplosion(Vector3 pos, float smallRadius, float bigRadius)
	{
		
		Vector3 worldOriginToTest = pos - originOfExplosion;
		float atBaseDistance = Vector3.Dot(worldOriginToTest, coneDir);
		// Depth along the axis must fall in [smallRadius, bigRadius), and the distance off the
		// axis must be under depth times slope. Example: slope 0.5 at depth 4 allows up to 2.
		bool isInside = atBaseDistance >= smallRadius && atBaseDistance < bigRadius;
		Vector3 orthogonalToTest = worldOriginToTest - atBaseDistance * coneDir;
		
		float sqrOrthogonalDistance = orthogonalToTest.sqrMagnitude;
		float orthogonalRadius = atBaseDistance * coneSlope;
		isInside &= sqrOrthogonalDistance < orthogonalRadius * orthogonalRadius;
		
		return isInside;
	}
}
