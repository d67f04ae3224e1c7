// Stand-in for the Unity engine: Mesh, which keeps its vertex arrays and computes bounds and normals.
namespace UnityEngine
{
    /// <summary>
    /// Keeps a mesh's vertex data in private arrays that the public properties copy in and out,
    /// checks triangle indices against the current vertices, and computes bounds and normals on the
    /// CPU; the internal raw views and Duplicate serve colliders and filters.
    /// </summary>
    public sealed class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        Vector3[] m_normals = new Vector3[0];
        Vector4[] m_tangents = new Vector4[0];
        Vector2[] m_uv = new Vector2[0];
        Color[] m_colors = new Color[0];
        int[] m_triangles = new int[0];
        Bounds m_bounds;

        public Mesh()
        {
        }

        // The array getters hand out copies, as the engine does.
        public Vector3[] vertices { get { return Copy(m_vertices); } set { m_vertices = Copy(value); } }
        /// <summary>
        /// Normals, tangents, uv and colours of any length are kept here, unlike Unity, which logs
        /// an error when such an array's length differs from the vertex count.
        /// </summary>
        public Vector3[] normals { get { return Copy(m_normals); } set { m_normals = Copy(value); } }
        public Vector4[] tangents { get { return Copy(m_tangents); } set { m_tangents = Copy(value); } }
        public Vector2[] uv { get { return Copy(m_uv); } set { m_uv = Copy(value); } }
        public Color[] colors { get { return Copy(m_colors); } set { m_colors = Copy(value); } }

        // Assigning triangles recomputes the bounds.
        public int[] triangles
        {
            get { return Copy(m_triangles); }
            set
            {
                int[] tris = Copy(value);
                // Like the engine, indices past the vertices are refused with an error, not thrown.
                for (int i = 0; i < tris.Length; i++)
                {
                    if (tris[i] < 0 || tris[i] >= m_vertices.Length)
                    {
                        Debug.LogError("Mesh.triangles: index " + tris[i] + " is outside the " + m_vertices.Length + " vertices");
                        return;
                    }
                }
                m_triangles = tris;
                RecalculateBounds();
            }
        }

        public int vertexCount { get { return m_vertices.Length; } }

        public Bounds bounds { get { return m_bounds; } set { m_bounds = value; } }

        public void Clear()
        {
            m_vertices = new Vector3[0];
            m_normals = new Vector3[0];
            m_tangents = new Vector4[0];
            m_uv = new Vector2[0];
            m_colors = new Color[0];
            m_triangles = new int[0];
            m_bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0)
            {
                m_bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 lo = m_vertices[0], hi = m_vertices[0];
            for (int i = 1; i < m_vertices.Length; i++)
            {
                lo = Vector3.Min(lo, m_vertices[i]);
                hi = Vector3.Max(hi, m_vertices[i]);
            }
            m_bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }

        // Each vertex gets the normalised sum of its triangles' cross products (area-weighted).
        public void RecalculateNormals()
        {
            Vector3[] sum = new Vector3[m_vertices.Length];
            for (int t = 0; t + 2 < m_triangles.Length; t += 3)
            {
                int a = m_triangles[t], b = m_triangles[t + 1], c = m_triangles[t + 2];
                Vector3 n = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
                sum[a] = sum[a] + n;
                sum[b] = sum[b] + n;
                sum[c] = sum[c] + n;
            }
            for (int i = 0; i < sum.Length; i++)
                sum[i] = sum[i].normalized;
            m_normals = sum;
        }

        // Internal views without copying, for colliders and renderers.
        internal Vector3[] rawVertices { get { return m_vertices; } }
        internal int[] rawTriangles { get { return m_triangles; } }

        internal Mesh Duplicate()
        {
            Mesh m = new Mesh();
            m.name = name;
            m.m_vertices = Copy(m_vertices);
            m.m_normals = Copy(m_normals);
            m.m_tangents = Copy(m_tangents);
            m.m_uv = Copy(m_uv);
            m.m_colors = Copy(m_colors);
            m.m_triangles = Copy(m_triangles);
            m.m_bounds = m_bounds;
            return m;
        }

        static T[] Copy<T>(T[] a)
        {
            return a == null ? new T[0] : (T[])a.Clone();
        }
    }
}
