// Stand-in for the Unity engine: ContactPoint, one contact of a Collision.
namespace UnityEngine
{
    public struct ContactPoint
    {
        Vector3 m_point;
        Vector3 m_normal;
        Collider m_thisCollider;
        Collider m_otherCollider;

        public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            m_point = point;
            m_normal = normal;
            m_thisCollider = thisCollider;
            m_otherCollider = otherCollider;
        }

        /// <summary>
        /// These setters and the public constructor exist only here; Unity's contact point is
        /// read-only.
        /// </summary>
        public Vector3 point { get { return m_point; } set { m_point = value; } }
        public Vector3 normal { get { return m_normal; } set { m_normal = value; } }
        public Collider thisCollider { get { return m_thisCollider; } set { m_thisCollider = value; } }
        public Collider otherCollider { get { return m_otherCollider; } set { m_otherCollider = value; } }
    }
}
