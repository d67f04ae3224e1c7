// Stand-in for the Unity engine: Renderer, which keeps its material and draw settings.
namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_enabled = true;
        Material m_sharedMaterial;
        Material m_instance;
        // The id of the component that made the instance, so a copy made by Instantiate makes its own.
        int m_instanceOwner;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }

        public Renderer()
        {
            castShadows = true;
            receiveShadows = true;
        }

        public Material sharedMaterial { get { return m_sharedMaterial; } set { m_sharedMaterial = value; } }

        // The first read copies the shared material into this renderer's own instance; with no
        // material a fresh one is made.
        public Material material
        {
            get
            {
                if (m_sharedMaterial == null || !ReferenceEquals(m_sharedMaterial, m_instance) || m_instanceOwner != GetInstanceID())
                {
                    Material copy;
                    if (m_sharedMaterial == null)
                    {
                        copy = new Material(Shader.Find("Diffuse"));
                    }
                    else
                    {
                        copy = new Material(m_sharedMaterial);
                        copy.name = m_sharedMaterial.name + " (Instance)";
                    }
                    m_instance = copy;
                    m_instanceOwner = GetInstanceID();
                    m_sharedMaterial = copy;
                }
                return m_sharedMaterial;
            }
        }

        // The world-space box around the MeshFilter's mesh bounds; a point at the transform without a mesh.
        public Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                Mesh m = mf != null ? mf.sharedMesh : null;
                if (m == null)
                    return new Bounds(transform.position, Vector3.zero);
                Bounds local = m.bounds;
                return Physics.WorldBox(transform.localToWorldMatrix, local.center, local.size);
            }
        }
    }
}
