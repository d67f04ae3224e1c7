// Stand-in for the Unity engine: Camera, with real perspective and orthographic screen projection.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float m_fieldOfView = 60f;
        float m_nearClipPlane = 0.3f;
        float m_orthographicSize = 5f;
        float m_aspect = -1f;
        RenderingPath m_renderingPath = RenderingPath.UsePlayerSettings;

        // The first enabled camera of an active GameObject named "Main Camera", else the first
        // enabled camera; null when there is none.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (!c.enabled)
                        continue;
                    if (c.gameObject.name == "Main Camera")
                        return c;
                    if (first == null)
                        first = c;
                }
                return first;
            }
        }

        // Vertical field of view in degrees.
        public float fieldOfView { get { return m_fieldOfView; } set { m_fieldOfView = value; } }
        public float nearClipPlane { get { return m_nearClipPlane; } set { m_nearClipPlane = value; } }
        public bool orthographic { get; set; }
        // Half the view height in world units.
        public float orthographicSize { get { return m_orthographicSize; } set { m_orthographicSize = value; } }
        public RenderingPath renderingPath { get { return m_renderingPath; } set { m_renderingPath = value; } }

        // Width over height: the screen's unless set.
        public float aspect
        {
            get { return m_aspect > 0f ? m_aspect : (float)Screen.width / Screen.height; }
            set { m_aspect = value; }
        }

        // Screen x, y in pixels from the bottom left; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ScreenToCameraSpace(position.x, position.y, position.z);
        }

        // Starts on the near plane; perspective rays spread from the camera, orthographic ones run along forward.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, m_nearClipPlane));
            Vector3 direction = orthographic ? transform.forward : origin - transform.position;
            return new Ray(origin, direction);
        }

        Vector3 ScreenToCameraSpace(float x, float y, float depth)
        {
            float ndcX = 2f * x / Screen.width - 1f;
            float ndcY = 2f * y / Screen.height - 1f;
            float halfHeight = orthographic
                ? m_orthographicSize
                : (float)System.Math.Tan(m_fieldOfView * 0.5f * System.Math.PI / 180.0) * depth;
            return new Vector3(ndcX * halfHeight * aspect, ndcY * halfHeight, depth);
        }
    }
}
