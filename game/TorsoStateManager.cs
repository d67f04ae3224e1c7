using UnityEngine;

/// <summary>
/// Lets an action take over where the dude's upper body aims. While the override is TARGET the
/// spine is turned, after the animation, about the dude's up so the chest faces its targetVector;
/// NONE leaves the torso to the animation.
/// </summary>
[RequireComponent(typeof(Dude))]
public class TorsoStateManager : MonoBehaviour
{
    public enum TorsoAimState
    {
        NONE,
        TARGET
    }

    public static TorsoAimState OverrideTorsoAimState { get; set; }

    Dude dude;
    AnimBase anim;

    void Awake()
    {
        dude = GetComponent<Dude>();
        anim = GetComponent<AnimBase>();
    }

    void LateUpdate()
    {
        if (OverrideTorsoAimState != TorsoAimState.TARGET || anim == null)
        {
            return;
        }
        Transform spine = anim._Spine;
        if (spine == null)
        {
            return;
        }
        Vector3 facing = Util.ProjectOntoPlane(dude.transform.forward, dude.up);
        Vector3 toTarget = Util.ProjectOntoPlane(dude.targetVector - spine.position, dude.up);
        if (facing.sqrMagnitude < 0.0001f || toTarget.sqrMagnitude < 0.0001f)
        {
            return;
        }
        spine.rotation = Quaternion.FromToRotation(facing, toTarget) * spine.rotation;
    }
}
