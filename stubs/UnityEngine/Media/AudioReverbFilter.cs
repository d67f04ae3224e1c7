// Stand-in for the Unity engine: AudioReverbFilter, a reverb effect that only keeps enabled.
namespace UnityEngine
{
    public class AudioReverbFilter : Behaviour
    {
    }
}
