// Stand-in for the Unity engine: Rigidbody, which keeps its values (nothing is simulated).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        float m_mass = 1f;

        public float mass { get { return m_mass; } set { m_mass = value; } }
        public float drag { get; set; }
        public float angularDrag { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; }

        // Local to the transform, not scaled; zero unless set.
        public Vector3 centerOfMass { get; set; }

        public Vector3 worldCenterOfMass
        {
            get { return transform.position + transform.rotation * centerOfMass; }
        }

        public Rigidbody()
        {
            angularDrag = 0.05f;
            useGravity = true;
        }

        // With no simulation step the force is applied at once, as an impulse: velocity += force / mass.
        // A kinematic body is not moved by forces.
        public void AddForce(Vector3 force)
        {
            if (isKinematic || m_mass <= 0f)
                return;
            velocity = velocity + force / m_mass;
        }
    }
}
