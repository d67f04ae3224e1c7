// Stand-in for the Unity engine: RaycastHit, what a ray query found.
namespace UnityEngine
{
    public struct RaycastHit
    {
        Vector3 m_point;
        Vector3 m_normal;
        float m_distance;
        Collider m_collider;
        int m_triangleIndex;

        public Vector3 point { get { return m_point; } set { m_point = value; } }
        public Vector3 normal { get { return m_normal; } set { m_normal = value; } }
        public float distance { get { return m_distance; } set { m_distance = value; } }
        public Collider collider { get { return m_collider; } set { m_collider = value; } }
        // The queries set -1 unless they hit a MeshCollider.
        public int triangleIndex { get { return m_triangleIndex; } set { m_triangleIndex = value; } }
    }
}
