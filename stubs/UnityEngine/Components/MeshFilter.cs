// Stand-in for the Unity engine: MeshFilter, which holds the mesh a renderer draws.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        Mesh m_sharedMesh;
        Mesh m_instance;
        // The id of the component that made the instance, so a copy made by Instantiate makes its own.
        int m_instanceOwner;

        public Mesh sharedMesh { get { return m_sharedMesh; } set { m_sharedMesh = value; } }

        // The first read copies the shared mesh into this filter's own instance (or makes an empty
        // one); later reads return that instance until another mesh is assigned. A mesh assigned
        // here is copied on the next read, so shared meshes are never changed through this property.
        public Mesh mesh
        {
            get
            {
                if (m_sharedMesh == null || !ReferenceEquals(m_sharedMesh, m_instance) || m_instanceOwner != GetInstanceID())
                {
                    Mesh copy = m_sharedMesh == null ? new Mesh() : m_sharedMesh.Duplicate();
                    if (m_sharedMesh != null)
                        copy.name = m_sharedMesh.name + " Instance";
                    m_instance = copy;
                    m_instanceOwner = GetInstanceID();
                    m_sharedMesh = copy;
                }
                return m_sharedMesh;
            }
            set { m_sharedMesh = value; }
        }
    }
}
