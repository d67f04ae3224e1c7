// Stand-in for the Unity engine: SphereCollider, a sphere scaled by the largest axis of the object's scale.
namespace UnityEngine
{
    /// <summary>
    /// Scales the sphere's radius by the largest absolute axis of lossyScale and answers rays with
    /// the nearer root of the ray–sphere quadratic.
    /// </summary>
    public class SphereCollider : Collider
    {
        Vector3 m_center = Vector3.zero;
        float m_radius = 0.5f;

        public Vector3 center { get { return m_center; } set { m_center = value; } }
        public float radius { get { return m_radius; } set { m_radius = value; } }

        internal Vector3 worldCenter { get { return transform.TransformPoint(m_center); } }

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return m_radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }

        public override Bounds bounds
        {
            get
            {
                float d = worldRadius * 2f;
                return new Bounds(worldCenter, new Vector3(d, d, d));
            }
        }

        internal override bool RaycastShape(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            hit.triangleIndex = -1;
            Vector3 c = worldCenter;
            float r = worldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float cc = oc.sqrMagnitude - r * r;
            float disc = b * b - cc;
            if (disc < 0f)
                return false;
            float t = -b - (float)System.Math.Sqrt(disc);
            if (t < 0f)
                return false;
            hit.distance = t;
            hit.point = ray.GetPoint(t);
            hit.normal = (hit.point - c).normalized;
            return true;
        }
    }
}
