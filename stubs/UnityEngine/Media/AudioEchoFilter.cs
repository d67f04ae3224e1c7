// Stand-in for the Unity engine: AudioEchoFilter, a echo effect that only keeps enabled.
namespace UnityEngine
{
    public class AudioEchoFilter : Behaviour
    {
    }
}
