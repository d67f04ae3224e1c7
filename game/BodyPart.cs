/*
 * Holds settings for one body component (a radius, which limb it is and its side) plus internal
 * scale and box size and center values, and has no behavior of its own.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour
{
    public float radius = .5f;

    public Part part;
    public Parity parity;

    internal float idealScale = .5f;
    internal Vector3 boxSize = Vector3.one;
    internal Vector3 boxCenter = Vector3.zero;

    private BoxCollider box;

    private Construct construct;

    public enum Part
    {
        HEAD,
        TORSO,
        UPPER_LEG,
        LOWER_LEG,
        UPPER_ARM,
        LOWER_ARM,
    }

    public enum Parity
    {
        NONE,
        LEFT,
        RIGHT,
    }
}
