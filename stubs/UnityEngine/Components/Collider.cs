// Stand-in for the Unity engine: Collider, the base of the collider shapes (bounds and ray tests, no simulation).
namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_enabled = true;
        PhysicMaterial m_sharedMaterial;
        PhysicMaterial m_instanceMaterial;
        // The id of the component that made the instance, so a copy made by Instantiate makes its own.
        int m_instanceMaterialOwner;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public bool isTrigger { get; set; }

        // The world-space box around the shape; a bare Collider is a point at its transform.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); }
        }

        public PhysicMaterial sharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; }
        }

        // Reading gives this collider its own copy of the shared material, once.
        public PhysicMaterial material
        {
            get
            {
                if (m_sharedMaterial == null)
                    m_sharedMaterial = new PhysicMaterial();
                if (!ReferenceEquals(m_sharedMaterial, m_instanceMaterial) || m_instanceMaterialOwner != GetInstanceID())
                {
                    m_instanceMaterial = m_sharedMaterial.Duplicate();
                    m_instanceMaterialOwner = GetInstanceID();
                    m_instanceMaterial.name = m_sharedMaterial.name + " (Instance)";
                    m_sharedMaterial = m_instanceMaterial;
                }
                return m_sharedMaterial;
            }
            set { m_sharedMaterial = value; }
        }

        // Tests this collider alone. Like the engine, a ray starting inside the shape does not hit it.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!m_enabled || gameObject == null)
                return false;
            RaycastHit hit;
            if (!RaycastShape(ray, out hit) || hit.distance > maxDistance)
                return false;
            hit.collider = this;
            hitInfo = hit;
            return true;
        }

        // Sets point, normal, distance and triangleIndex of the nearest entry along the ray.
        internal virtual bool RaycastShape(Ray ray, out RaycastHit hit)
        {
            Bounds b = bounds;
            return RaycastBox(ray, Matrix4x4.identity, b.center, b.size, out hit);
        }

        // Slab test against the box (center, size) in the space that m maps to the world.
        internal static bool RaycastBox(Ray ray, Matrix4x4 localToWorld, Vector3 center, Vector3 size, out RaycastHit hit)
        {
            hit = new RaycastHit();
            hit.triangleIndex = -1;
            Matrix4x4 toLocal = localToWorld.inverse;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            // Not normalised, so the ray parameter stays the world distance.
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            int enterAxis = -1;
            float enterSign = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = Axis(o, axis), da = Axis(d, axis);
                float lo = Axis(center, axis) - Axis(size, axis) * 0.5f;
                float hi = Axis(center, axis) + Axis(size, axis) * 0.5f;
                if (System.Math.Abs(da) < 1e-12f)
                {
                    if (oa < lo || oa > hi)
                        return false;
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                float sign = -1f;
                if (t1 > t2)
                {
                    float tmp = t1; t1 = t2; t2 = tmp;
                    sign = 1f;
                }
                if (t1 > tEnter)
                {
                    tEnter = t1;
                    enterAxis = axis;
                    enterSign = sign;
                }
                if (t2 < tExit)
                    tExit = t2;
                if (tEnter > tExit)
                    return false;
            }
            if (enterAxis < 0 || tEnter < 0f)
                return false;
            Vector3 n = Vector3.zero;
            if (enterAxis == 0) n.x = enterSign;
            else if (enterAxis == 1) n.y = enterSign;
            else n.z = enterSign;
            // The local face normal through the inverse transpose, so it stays square to the face.
            Vector3 wn = new Vector3(
                toLocal.m00 * n.x + toLocal.m10 * n.y + toLocal.m20 * n.z,
                toLocal.m01 * n.x + toLocal.m11 * n.y + toLocal.m21 * n.z,
                toLocal.m02 * n.x + toLocal.m12 * n.y + toLocal.m22 * n.z);
            hit.distance = tEnter;
            hit.point = ray.GetPoint(tEnter);
            hit.normal = wn.normalized;
            return true;
        }

        static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }
}
