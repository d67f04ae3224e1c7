// Stand-in for the Unity engine: AudioLowPassFilter, a low-pass effect that only keeps enabled.
namespace UnityEngine
{
    public class AudioLowPassFilter : Behaviour
    {
    }
}
