using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A gravity source. Each enabled instance adds itself to the static list and removes itself when
/// disabled, so the list holds only enabled sources.
/// </summary>
public class Gravitoid : MonoBehaviour {
  // Magnitude of gravity.
  public float gravityMaxMag = 10f;
  /// <summary>
  /// Left unset, this is 0, so the force fades to nothing at the weak end of the range.
  /// </summary>
  public float gravityMinMag;
  // If true, center sinking. Else, expanding.
  public bool inward = true;
  // If true, excludes simultaneously-applied gravities.
  public bool exclusive;
  // "Up" is optionally relative to this gravity's local axes.
  public Transform optionalAnchor;
  // If non-zero, this gravitoid is aligned along an optional axis (relative).
  public Vector3 optionalAxis = Vector3.zero;
  // If true, the falloff will be onto the plane given by the optional axis.
  // Otherwise, it will be the optional axis as given.
  public bool flatten = true;
  // If positive, falloff boundary.
  public float maxDistance = -1;
  // If positive, nothing will matter within this distance.
  public float minDistance = -1;
  // If positive, a constraint on distance along local X axis.
  public float maxDistanceX = -1;
  // If positive, a constraint on distance along local Y axis.
  public float maxDistanceY = -1;
  // If positive, a constraint on distance along local Z axis.
  public float maxDistanceZ = -1;
  // If true, gravity will fall off entirely outside the max distance.
  public bool fallOffOutsideMax;
  internal static List<Gravitoid> gravitoids = new List<Gravitoid>();
  public void OnEnable() {
    gravitoids.Add(this);
  }
  public void OnDisable() {
    gravitoids.Remove(this);
  }
  /// <summary>
  /// Decides whether an entity is inside this field. Null entities are never inside. The per-axis
  /// limits use this transform's axes and are checked before the axis projection; a negative value
  /// turns a limit off.
  /// </summary>
  public bool Gravitated(Entity entity) {
    if(entity == null)
      return false;
    Vector3 anchorPosition = transform.position;
    if(optionalAnchor != null)
      anchorPosition = optionalAnchor.position;
    Vector3 deltaPosition = entity.cog - anchorPosition;
    // Check DistanceX constraint.
    if(maxDistanceX >= 0) {
      float distanceAlongX = Mathf.Abs(Vector3.Dot(deltaPosition,
        transform.right));
      if(distanceAlongX > maxDistanceX)
        return false;
    }
    // Check DistanceY constraint.
    if(maxDistanceY >= 0) {
      float distanceAlongY = Mathf.Abs(Vector3.Dot(deltaPosition,
        transform.up));
      if(distanceAlongY > maxDistanceY)
        return false;
    }
    // Check DistanceZ constraint.
    if(maxDistanceZ >= 0) {
      float distanceAlongZ = Mathf.Abs(Vector3.Dot(deltaPosition,
        transform.forward));
      if(distanceAlongZ > maxDistanceZ)
        return false;
    }
    // Project the deltaPosition onto the axis as necessary.
    if(optionalAxis.magnitude > 0) {
      Vector3 axis = transform.rotation * optionalAxis;
      if(flatten) { 
        deltaPosition = Util.ProjectOntoPlane(deltaPosition,
          axis.normalized);
      }
      else {
        deltaPosition = axis.normalized *
          Vector3.Dot(deltaPosition, axis.normalized);
      }
    }
    // Discard gravity if within min distance.
    if(minDistance > 0 && deltaPosition.magnitude < minDistance)
      return false;
    // Discard gravity if outside max distance.
    if(!fallOffOutsideMax && maxDistance >= 0 && deltaPosition.magnitude >
      maxDistance)
      return false;
    return true;
  }
  /// <summary>
  /// The force points toward the anchor when inward and away from it otherwise. No null or per-axis
  /// checks are made here, so callers test Gravitated first.
  /// </summary>
  public Vector3 GetMyGravity(Entity entity) {
    Vector3 anchorPosition = transform.position;
    if(optionalAnchor != null)
      anchorPosition = optionalAnchor.position;
    Vector3 deltaPosition = anchorPosition - entity.cog;
    if(!inward)
      deltaPosition = -deltaPosition;
    if(optionalAxis.magnitude > 0) {
      Vector3 axis = transform.rotation * optionalAxis;
      if(flatten) { 
        deltaPosition = Util.ProjectOntoPlane(deltaPosition,
          axis.normalized);
      }
      else {
        deltaPosition = axis.normalized *
          Vector3.Dot(deltaPosition, axis.normalized);
      }
    }
    float returnMagnitude = 0f;
    // Over max distance, gravity needs to fall off quickly.
    if(fallOffOutsideMax && deltaPosition.magnitude > maxDistance &&
      maxDistance > 0 ) {
      // maxDistance 10 at distance 20 gives 0.5, squared to 0.25, so the force is a quarter of
      // gravityMinMag.
      float maxDistanceFraction = maxDistance / deltaPosition.magnitude;
      // Fade quickly using inverse square law.
      maxDistanceFraction *= maxDistanceFraction;
      returnMagnitude = gravityMinMag * maxDistanceFraction;
    }
    // Base case: Linear fade between min and max plus min and max.
    // Order of operation in falloff distance formula is intentional,
    // for floating-point error reasons.
    else {
      // With min 2 and max 12, distance 7 gives 0.5. Inward flips the fraction, so the pull is
      // strongest near the center. With a range of zero or less the fraction stays 1, giving
      // gravityMaxMag.
      float rangeFraction = 1;
      float range = maxDistance - minDistance;
      if(range > 0) {
        rangeFraction = Mathf.Clamp01((deltaPosition.magnitude - minDistance)
          / (range));
        if(inward)
          rangeFraction = 1 - rangeFraction; 
      }
      returnMagnitude = Mathf.Lerp(gravityMinMag, gravityMaxMag, rangeFraction);
    }
    // Unity normalizes a near-zero vector to zero, so an entity at the anchor gets no force.
    return deltaPosition.normalized * returnMagnitude;
  }
}
