// Stand-in for the Unity engine: AnimationClip, a clip asset that only keeps its length.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
