// Stand-in for the Unity engine: AudioListener and its global pause switch.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
