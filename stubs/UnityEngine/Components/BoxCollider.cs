// Stand-in for the Unity engine: BoxCollider, a box in the object's local space.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        Vector3 m_center = Vector3.zero;
        Vector3 m_size = Vector3.one;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public Vector3 size { get { return m_size; } set { m_size = value; } }

        // The old API: half the size.
        public Vector3 extents { get { return m_size * 0.5f; } set { m_size = value * 2f; } }

        public override Bounds bounds
        {
            get { return Physics.WorldBox(transform.localToWorldMatrix, m_center, m_size); }
        }

        internal override bool RaycastShape(Ray ray, out RaycastHit hit)
        {
            return RaycastBox(ray, transform.localToWorldMatrix, m_center, m_size, out hit);
        }
    }
}
