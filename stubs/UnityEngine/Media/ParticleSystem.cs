// Stand-in for the Unity engine: ParticleSystem, which keeps its start values and emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public float startLifetime { get; set; } = 5f;
    }
}
