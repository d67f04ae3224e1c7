// Stand-in for the Unity engine: MeshCollider, whose ray tests run against its mesh's triangles.
namespace UnityEngine
{
    /// <summary>
    /// Moves the mesh's vertices to world space on each query and intersects the ray with every
    /// triangle, keeping the nearest front-facing hit; bounds are the box around the transformed
    /// vertices.
    /// </summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// The convex flag is only stored, so rays still test the mesh's own triangles, unlike
        /// Unity, which tests a convex collider against its convex hull.
        /// </summary>
        public bool convex { get; set; }

        public override Bounds bounds
        {
            get
            {
                Mesh m = sharedMesh;
                if (m == null || m.vertexCount == 0)
                    return new Bounds(transform.position, Vector3.zero);
                Matrix4x4 l2w = transform.localToWorldMatrix;
                Vector3[] v = m.rawVertices;
                Vector3 lo = l2w.MultiplyPoint3x4(v[0]), hi = lo;
                for (int i = 1; i < v.Length; i++)
                {
                    Vector3 p = l2w.MultiplyPoint3x4(v[i]);
                    lo = Vector3.Min(lo, p);
                    hi = Vector3.Max(hi, p);
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }

        // Nearest front face hit in world space (back faces are not hit, as in the engine's ray
        // queries); triangleIndex is the index of that triangle in the mesh.
        internal override bool RaycastShape(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            hit.triangleIndex = -1;
            Mesh m = sharedMesh;
            if (m == null)
                return false;
            Matrix4x4 l2w = transform.localToWorldMatrix;
            Vector3[] lv = m.rawVertices;
            int[] tris = m.rawTriangles;
            Vector3[] v = new Vector3[lv.Length];
            for (int i = 0; i < lv.Length; i++)
                v[i] = l2w.MultiplyPoint3x4(lv[i]);
            Vector3 dir = ray.direction, org = ray.origin;
            float best = float.PositiveInfinity;
            for (int t = 0; t + 2 < tris.Length; t += 3)
            {
                Vector3 a = v[tris[t]], b = v[tris[t + 1]], c = v[tris[t + 2]];
                Vector3 e1 = b - a, e2 = c - a;
                Vector3 n = Vector3.Cross(e1, e2);
                if (Vector3.Dot(n, dir) >= 0f)
                    continue;
                Vector3 p = Vector3.Cross(dir, e2);
                float det = Vector3.Dot(e1, p);
                if (System.Math.Abs(det) < 1e-12f)
                    continue;
                float inv = 1f / det;
                Vector3 s = org - a;
                float u = Vector3.Dot(s, p) * inv;
                if (u < 0f || u > 1f)
                    continue;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(dir, q) * inv;
                if (w < 0f || u + w > 1f)
                    continue;
                float dist = Vector3.Dot(e2, q) * inv;
                if (dist < 0f || dist >= best)
                    continue;
                best = dist;
                hit.distance = dist;
                hit.point = ray.GetPoint(dist);
                hit.normal = n.normalized;
                hit.triangleIndex = t / 3;
            }
            return hit.triangleIndex >= 0;
        }
    }
}
