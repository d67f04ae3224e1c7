// Stand-in for the Unity engine: AnimationState, one named clip slot of an Animation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        private readonly List<Transform> mixing = new List<Transform>();
        internal readonly Animation owner;

        internal AnimationState(Animation owner, string name, WrapMode wrapMode)
        {
            this.owner = owner;
            this.name = name;
            this.wrapMode = wrapMode;
        }

        internal AnimationState CopyFor(Animation newOwner)
        {
            AnimationState copy = new AnimationState(newOwner, name, wrapMode);
            copy.clip = clip;
            copy.enabled = enabled;
            copy.weight = weight;
            copy.time = time;
            copy.speed = speed;
            copy.layer = layer;
            foreach (Transform bone in mixing) copy.mixing.Add(SameBoneUnder(bone, owner.transform, newOwner.transform));
            return copy;
        }

        // The bone at the same child-index path under the copy's transform, or the bone itself if it
        // is not below the original.
        private static Transform SameBoneUnder(Transform bone, Transform from, Transform to)
        {
            if (bone == null || from == null || to == null) return bone;
            List<int> path = new List<int>();
            Transform t = bone;
            while (t != null && t != from)
            {
                Transform parent = t.parent;
                if (parent == null) return bone;
                int i = 0;
                while (i < parent.childCount && !ReferenceEquals(parent.GetChild(i), t)) i++;
                path.Insert(0, i);
                t = parent;
            }
            if (t == null) return bone;
            Transform found = to;
            foreach (int i in path)
            {
                if (i >= found.childCount) return bone;
                found = found.GetChild(i);
            }
            return found;
        }

        public string name;
        public AnimationClip clip { get; internal set; }
        public bool enabled;
        public float weight;
        public float time;
        public float speed = 1f;
        public int layer;
        public WrapMode wrapMode;

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        // Stand-in only: the bones added by AddMixingTransform, so tests can see them.
        public IList<Transform> mixingTransforms
        {
            get { return mixing.AsReadOnly(); }
        }

        /// <summary>
        /// The recursive argument is ignored and only the given bone is kept, while Unity with
        /// recursive true also mixes every child below it.
        /// </summary>
        public void AddMixingTransform(Transform mix, bool recursive = true)
        {
            if (!mixing.Contains(mix)) mixing.Add(mix);
        }
    }
}
