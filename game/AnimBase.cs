using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives the legacy Animation of objectToAnimate. Every frame the locomotion pass runs, then the
/// action pass; subclasses fill them in for their character.
/// </summary>
public class AnimBase : MonoBehaviour
{
    // Set in the inspector; subclasses read it before base.Awake.
    public GameObject objectToAnimate;

    protected Transform spine;
    protected Transform leftShoulder;

    // The clip states of objectToAnimate by name, gathered in Awake.
    protected Dictionary<string, AnimationState> animStateLookup = new Dictionary<string, AnimationState>();

    internal virtual Transform _Spine
    {
        get { return spine; }
    }

    internal virtual Transform _LeftShoulder
    {
        get { return leftShoulder; }
    }

    public virtual void Awake()
    {
        animStateLookup.Clear();
        if (objectToAnimate == null || objectToAnimate.animation == null)
        {
            return;
        }
        foreach (AnimationState state in objectToAnimate.animation)
        {
            animStateLookup[state.name] = state;
        }
    }

    void Update()
    {
        UpdateLocoAnims();
        UpdateActionAnims();
    }

    protected virtual void UpdateLocoAnims()
    {
    }

    protected virtual void UpdateActionAnims()
    {
    }

    /// <summary>
    /// Keeps a clip looping at the given speed (negative plays it backwards). A clip already
    /// playing at full weight only takes the new speed; otherwise it fades in over fade seconds and
    /// replaces the clips of its layer.
    /// </summary>
    public void LoopAnim(string name, float fade = 0.3f, float speed = 1.0f)
    {
        Animation anim = objectToAnimate.animation;
        AnimationState state = anim[name];
        if (state == null)
        {
            return;
        }
        state.wrapMode = WrapMode.Loop;
        state.speed = speed;
        if (!anim.IsPlaying(name) || state.weight < 1.0f)
        {
            StartClip(anim, name, fade);
        }
    }

    /// <summary>
    /// Plays a clip once, replacing the clips of its layer. Calling it again while the clip still
    /// plays changes nothing, so it can be called every frame of a state; a backwards clip starts
    /// from its end.
    /// </summary>
    public void PlaySingleLoco(string name, float fade = 0.3f, float speed = 1.0f)
    {
        Animation anim = objectToAnimate.animation;
        AnimationState state = anim[name];
        if (state == null)
        {
            return;
        }
        state.wrapMode = WrapMode.Once;
        state.speed = speed;
        if (!anim.IsPlaying(name))
        {
            state.time = speed < 0 ? state.length : 0.0f;
            StartClip(anim, name, fade);
        }
    }

    static void StartClip(Animation anim, string name, float fade)
    {
        if (fade > 0)
        {
            anim.CrossFade(name, fade);
        }
        else
        {
            anim.Play(name);
        }
    }
}
