// Stand-in for the Unity engine: Animation, the legacy component that holds named animation states.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Nothing is drawn and time does not advance on its own: playing only sets the states' enabled,
    // weight and time, and fades finish at once.
    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> list = new List<AnimationState>();

        public AnimationClip clip;
        public WrapMode wrapMode = WrapMode.Default;

        // Unity answers null for a name it has no clip for. Here, so that a host or a test can set
        // up a character without clip files, an unknown name creates an empty state (no clip,
        // length 0). AddClip creates a state with a clip.
        public AnimationState this[string name]
        {
            get { return GetOrCreate(name); }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States())
                {
                    if (s.enabled) return true;
                }
                return false;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = Find(newName);
            if (state == null)
            {
                state = new AnimationState(this, newName, wrapMode);
                States().Add(state);
            }
            state.clip = clip;
        }

        public bool Play()
        {
            if (clip == null) return false;
            foreach (AnimationState s in States())
            {
                if (s.clip == clip) return Play(s.name);
            }
            return false;
        }

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            StartOnly(GetOrCreate(animation), mode);
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
        {
            StartOnly(GetOrCreate(animation), mode);
        }

        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            AnimationState state = GetOrCreate(animation);
            state.enabled = true;
            state.weight = targetWeight;
        }

        public void Stop()
        {
            foreach (AnimationState s in States()) StopState(s);
        }

        public void Stop(string name)
        {
            AnimationState state = Find(name);
            if (state != null) StopState(state);
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = Find(name);
            return state != null && state.enabled;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(States()).GetEnumerator();
        }

        // A copy made by Instantiate starts out sharing the original's states; it takes its own
        // copies the first time it looks at them.
        private List<AnimationState> States()
        {
            if (list.Count > 0 && !ReferenceEquals(list[0].owner, this))
            {
                List<AnimationState> own = new List<AnimationState>();
                foreach (AnimationState s in list) own.Add(s.CopyFor(this));
                list = own;
            }
            return list;
        }

        private void StartOnly(AnimationState target, PlayMode mode)
        {
            foreach (AnimationState s in States())
            {
                if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer)) StopState(s);
            }
            target.enabled = true;
            target.weight = 1f;
        }

        private static void StopState(AnimationState state)
        {
            state.enabled = false;
            state.weight = 0f;
            state.time = 0f;
        }

        private AnimationState Find(string name)
        {
            foreach (AnimationState s in States())
            {
                if (s.name == name) return s;
            }
            return null;
        }

        private AnimationState GetOrCreate(string name)
        {
            AnimationState state = Find(name);
            if (state == null)
            {
                state = new AnimationState(this, name, wrapMode);
                States().Add(state);
            }
            return state;
        }
    }
}
