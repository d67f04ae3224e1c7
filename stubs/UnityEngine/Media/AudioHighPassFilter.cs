// Stand-in for the Unity engine: AudioHighPassFilter, a high-pass effect that only keeps enabled.
namespace UnityEngine
{
    public class AudioHighPassFilter : Behaviour
    {
    }
}
