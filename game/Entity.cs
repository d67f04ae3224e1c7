using UnityEngine;

/// <summary>
/// Something that moves about the world under the gravitoids' fields. Each frame it measures its
/// movement and sums the gravity of the fields it is in; its up is against that gravity.
/// </summary>
public class Entity : MonoBehaviour
{
    // Height of the body; the centre of gravity sits half way up.
    public float height = 2.0f;
    // Velocity over the last frame.
    public Vector3 move;
    // Opposite to the gravity acting on it, or the transform's up where no field reaches.
    public Vector3 up = Vector3.up;
    internal Vector3 gravity;

    Vector3 lastPosition;

    public Vector3 cog
    {
        get { return transform.position + up * (height * 0.5f); }
    }

    protected virtual void Awake()
    {
        lastPosition = transform.position;
        up = transform.up;
    }

    protected virtual void Update()
    {
        if (Time.deltaTime > 0)
        {
            move = (transform.position - lastPosition) / Time.deltaTime;
        }
        lastPosition = transform.position;
        UpdateGravity();
    }

    /// <summary>
    /// Fields add up, except that an exclusive field the entity is in acts alone.
    /// </summary>
    void UpdateGravity()
    {
        Vector3 sum = Vector3.zero;
        foreach (Gravitoid g in Gravitoid.gravitoids)
        {
            if (!g.Gravitated(this))
            {
                continue;
            }
            if (g.exclusive)
            {
                sum = g.GetMyGravity(this);
                break;
            }
            sum += g.GetMyGravity(this);
        }
        gravity = sum;
        up = sum.sqrMagnitude > 0 ? -sum.normalized : transform.up;
    }
}
