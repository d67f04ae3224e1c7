// Stand-in for the Unity engine: AudioClip, a sound asset that only keeps its length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
