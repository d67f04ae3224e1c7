// Stand-in for the Unity engine: Collision, built by whoever plays the physics engine (a test, the host).
namespace UnityEngine
{
    public class Collision
    {
        ContactPoint[] m_contacts = new ContactPoint[0];

        public Collision()
        {
        }

        public Collision(Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts;
        }

        public Vector3 relativeVelocity { get; set; }
        public ContactPoint[] contacts { get { return m_contacts; } set { m_contacts = value ?? new ContactPoint[0]; } }
    }
}
