// Stand-in for the Unity engine: Light, which keeps its settings.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        float m_intensity = 1f;
        float m_shadowStrength = 1f;

        public float intensity { get { return m_intensity; } set { m_intensity = value; } }
        public float shadowStrength { get { return m_shadowStrength; } set { m_shadowStrength = value; } }
    }
}
