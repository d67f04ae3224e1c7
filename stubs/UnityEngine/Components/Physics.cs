// Stand-in for the Unity engine: Physics queries, answered from the live colliders' world bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // Enabled colliders of active GameObjects whose layer is in the mask and whose world
        // bounds touch the sphere. Triggers are included.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in LiveColliders(layerMask))
            {
                Bounds b = c.bounds;
                Vector3 lo = b.min, hi = b.max;
                Vector3 nearest = Vector3.Min(Vector3.Max(position, lo), hi);
                if ((nearest - position).sqrMagnitude <= radius * radius)
                    found.Add(c);
            }
            return found.ToArray();
        }

        static IEnumerable<Collider> LiveColliders(int layerMask)
        {
            // FindObjectsOfType leaves out destroyed objects, prefabs and inactive GameObjects.
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
                    yield return c;
            }
        }

        // The world-space box around the local box (center, size) mapped by m.
        internal static Bounds WorldBox(Matrix4x4 m, Vector3 center, Vector3 size)
        {
            Vector3 e = size * 0.5f;
            Vector3 ext = new Vector3(
                System.Math.Abs(m.m00) * e.x + System.Math.Abs(m.m01) * e.y + System.Math.Abs(m.m02) * e.z,
                System.Math.Abs(m.m10) * e.x + System.Math.Abs(m.m11) * e.y + System.Math.Abs(m.m12) * e.z,
                System.Math.Abs(m.m20) * e.x + System.Math.Abs(m.m21) * e.y + System.Math.Abs(m.m22) * e.z);
            return new Bounds(m.MultiplyPoint3x4(center), ext * 2f);
        }
    }
}
