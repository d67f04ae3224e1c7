/*
 * Drives a character's legacy Animation clips from the state of the Dude component on the same
 * object. Awake puts lower-body locomotion clips on layer 0. InitializeUpperBody then masks torso
 * clips to the spine on layer 2, and the left-hand hold clip to the left collarbone on layer 3, so
 * they play over the legs. UpdateLocoAnims picks clips from dude.loco and UpdateActionAnims picks
 * them from dude.action. The two methods share lock flags, so a full-body action can hold off
 * locomotion changes. Spine and shoulder bones are found by name and then cached.
 */
using UnityEngine;

[RequireComponent(typeof(Dude))]
public class DudeAnim : AnimBase
{
    Dude dude;
    ArmAnimator armAnim;

    /// <summary>
    /// Set by full-body actions in UpdateActionAnims and cleared at the start of every
    /// UpdateActionAnims call, so it lasts only until the next action update; while set,
    /// UpdateLocoAnims leaves clips unchanged.
    /// </summary>
    protected bool locoLockedByAction = false;
    /// <summary>
    /// Mirror of the flag above: UpdateLocoAnims clears it on each call and UpdateActionAnims does
    /// nothing while it is set; no code here sets it to true.
    /// </summary>
    protected bool actionLockedByLoco = false;

    // add anims to this list to keep them combined with the lower body
    string[] torsoAnims = new string[] { "punch", "punch_pose", "conjure_start", "conjure_loop", "conjure_end", "mining_start", "mining_loop", "mining_end", "break_start", "break_loop", "break_end" };

    /// <summary>
    /// Returns the cached bone, or searches every child of objectToAnimate, inactive ones included,
    /// for the one named PatternAvatarSpine. If none matches it returns null, and the search runs
    /// again on the next read.
    /// </summary>
    internal override Transform _Spine
    {
        get
        {
            if (spine != null)
            {
                return spine;
            }
            if (objectToAnimate == null)
            {
                return null;
            }
            foreach (Transform child in objectToAnimate.GetComponentsInChildren<Transform>(true))
            {
                if (child == null)
                {
                    continue;
                }
                if (child.name == "PatternAvatarSpine")
                {
                    spine = child;
                    break;
                }
            }
            return spine;
        }
    }
    /// <summary>
    /// Same lazy, cached name search as _Spine, for the left collarbone bone.
    /// </summary>
    internal override Transform _LeftShoulder
    {
        get
        {
            if (leftShoulder != null)
            {
                return leftShoulder;
            }
            if (objectToAnimate == null)
            {
                return null;
            }
            foreach (Transform child in objectToAnimate.GetComponentsInChildren<Transform>(true))
            {
                if (child == null)
                {
                    continue;
                }
                if (child.name == "PatternAvatarLArmCollarbone")
                {
                    leftShoulder = child;
                    break;
                }
            }
            return leftShoulder;
        }
    }

    /// <summary>
    /// The action seen on the previous UpdateActionAnims call, which the default branch uses to
    /// know which clip to fade out.
    /// </summary>
    Dude.Action lastAction;
    string currentTwiddle;
    /// <summary>
    /// Seconds until the next idle twiddle is picked; -1 means a twiddle is chosen and the
    /// countdown is paused until that clip ends.
    /// </summary>
    float twiddleCooldown;

    public override void Awake()
    {
        dude = (Dude)GetComponent(typeof(Dude));
        armAnim = GetComponent<ArmAnimator>();
        armAnim.useIK = false;
        // Without an Animation component, setup stops here and base.Awake is not reached.
        if (objectToAnimate == null || objectToAnimate.animation == null)
        {
            return;
        }
        // Layer 0 holds the full-body locomotion clips; the upper-body clips get higher layers in
        // InitializeUpperBody, so they take priority on the bones they are mixed to.
        objectToAnimate.animation["idle"].layer = 0;
        objectToAnimate.animation["walk"].layer = 0;
        objectToAnimate.animation["run"].layer = 0;
        objectToAnimate.animation["sprint"].layer = 0;
        objectToAnimate.animation["jump_windup"].layer = 0;
        objectToAnimate.animation["jump_launch"].layer = 0;
        objectToAnimate.animation["falling"].layer = 0;
        objectToAnimate.animation["davinci_pose"].layer = 0;
        objectToAnimate.animation["land"].layer = 0;
        InitializeUpperBody();
        base.Awake();
    }

    protected void SetupBlendableAnimation(string impactAnimation)
    {
        AnimationState state;
        if (!animStateLookup.TryGetValue(impactAnimation, out state))
        {
            return;
        }
    }

    public void InitializeUpperBody()
    {
        if (objectToAnimate == null || objectToAnimate.animation == null)
        {
            return;
        }
        Transform upperSpine = _Spine;
        // Each torso clip is limited to the spine and its children and raised to layer 2, so the
        // legs keep the layer 0 locomotion; a clip that is not found only logs a warning.
        foreach (string torsoAnimString in torsoAnims)
        {
            if (objectToAnimate.animation[torsoAnimString] != null)
            {
                objectToAnimate.animation[torsoAnimString].AddMixingTransform(upperSpine);
                objectToAnimate.animation[torsoAnimString].layer = 2;
            }
            else
            {
                Debug.LogWarning(objectToAnimate.name + " is missing anim: " + torsoAnimString);
            }
        }
        Transform LeftShoulder = _LeftShoulder;
        // The hold clip goes on layer 3 and is limited to the left collarbone, so it stacks over
        // the torso clips on the left arm only.
        objectToAnimate.animation["hold_lefthand_loop"].AddMixingTransform(LeftShoulder);
        objectToAnimate.animation["hold_lefthand_loop"].layer = 3;
    }

    protected override void UpdateLocoAnims()
    {
        if (dude == null)
        {
            return;
        }
        if (objectToAnimate == null || objectToAnimate.animation == null)
        {
            return;
        }
        actionLockedByLoco = false;
        // While a full-body action holds the lock, the current locomotion clip keeps playing
        // untouched.
        if (locoLockedByAction)
        {
            return;
        }
        switch (dude.loco)
        {
            case Dude.Loco.Benched:
                // Both clips loop at once: conjure_loop sits on layer 2 masked to the spine, so
                // the upper body conjures while idle drives the legs.
                LoopAnim("conjure_loop", 0.0f, 1.0f);
                LoopAnim("idle", 0.0f, 1.0f);
                break;
            case Dude.Loco.Land:
                PlaySingleLoco("land", 0.1f, 1.0f);
                break;
            case Dude.Loco.Slide:
                LoopAnim("slip", 0.25f, 1.0f);
                // Slide effects spawn every fourth frame, with a strength of move magnitude over 9
                // clamped to 0..1; a magnitude of 4.5 gives 0.5, and 9 or more gives 1.
                if (Time.frameCount % 4 == 0)
                {
                    EnvironmentEffectsManager.instance.SlideFX.SpawnSlideFX(dude.underFootWorldInfo, dude.move, Mathf.Clamp01(dude.move.magnitude/9f));
                }
                break;
            case Dude.Loco.Stand:
                // Waits for the landing clip to finish. Then a backward stance walks, a velocity
                // over 1.5 times runSpeed slips, and anything else idles with 0.5 as the third
                // argument.
                if (!objectToAnimate.animation.IsPlaying("land"))
                {
                    if (dude.lastBackwards)
                    {
                        LoopAnim("walk", 0.05f, 1.0f);
                    }
                    else if (dude.rigidbody.velocity.magnitude > dude.runSpeed * 1.5f)
                    {
                        LoopAnim("slip", 0.1f, 1.0f);
                    }
                    else
                    {
                        LoopAnim("idle", 0.25f, 0.5f);
                    }
                }
                break;
            case Dude.Loco.Walk:
                LoopAnim("walk", 0.1f, 1.0f);
                break;
            case Dude.Loco.WalkBack:
                // The backward states reuse the forward clips with the third argument negated.
                LoopAnim("walk", 0.1f, -1.0f);
                break;
            case Dude.Loco.Run:
                // The third argument grows from 0.2 to 1.0 with runSpeedModifier: 0 gives 0.2, 0.5
                // gives 0.6 and 1 gives 1.0; RunBack passes the same values negated.
                LoopAnim("run", 0.1f, 0.2f + 0.8f * dude.runSpeedModifier);
                break;
            case Dude.Loco.RunBack:
                LoopAnim("run", 0.1f, -0.2f - 0.8f * dude.runSpeedModifier);
                break;
            case Dude.Loco.Sprint:
                LoopAnim("sprint", 0.1f, 1.0f);
                break;
            case Dude.Loco.SprintBack:
                LoopAnim("sprint", 0.1f, -1.0f);
                break;
            case Dude.Loco.Jump:
            case Dude.Loco.AirJump:
                PlaySingleLoco("jump_launch", 0.1f, 1.0f);
                break;
            case Dude.Loco.Fall:
                LoopAnim("falling", 0.1f, 1.0f);
                break;
            case Dude.Loco.Glide:
                LoopAnim("davinci_pose", 0.1f, 1.0f);
                break;
            case Dude.Loco.Plunge:
                LoopAnim("falling", 0.1f, 1.0f);
                break;
            case Dude.Loco.Bounce:
                PlaySingleLoco("land", 0.1f, 1.0f);
                break;
        }
    }
    /// <summary>
    /// Enables the clip's state at the given weight, and starts looping it only when the weight is
    /// above zero.
    /// </summary>
    public void LoopWeightedAnim(string animName, float weight)
    {
        AnimationState state = animStateLookup[animName];
        if (state != null)
        {
            state.enabled = true;
            state.weight = weight;
        }
        if (weight > 0)
        {
            LoopAnim(animName);
        }
    }

    protected override void UpdateActionAnims()
    {
        if (dude == null)
        {
            return;
        }
        if (objectToAnimate == null || objectToAnimate.animation == null)
        {
            return;
        }
        locoLockedByAction = false;
        if (actionLockedByLoco)
        {
            return;
        }
        // IK is switched off on every action update, and no case below turns it back on.
        armAnim.useIK = false;
        // Leaving Twiddle resets the cooldown to 0, so on the first Twiddle frame the countdown
        // drops below zero and a clip is picked at once.
        if (dude.action != Dude.Action.Twiddle)
        {
            twiddleCooldown = 0;
            currentTwiddle = null;
        }
        switch (dude.action)
        {
            case Dude.Action.Conjure:
            case Dude.Action.Build:
                LoopAnim("conjure_loop", 0.1f, 1.0f);
                break;
            case Dude.Action.Reap:
                LoopAnim("punch_pose", 0.1f, 1.0f);
                break;
            case Dude.Action.Pose:
                LoopAnim("stretch_apart_loop", 0.0f, 1.0f);
                locoLockedByAction = true;
                break;
            case Dude.Action.LookBack:
                LoopAnim("idle_look_around", 0.0f, 1.0f);
                locoLockedByAction = true;
                break;
            case Dude.Action.Twiddle:
                locoLockedByAction = true;
                // The countdown runs only while the value is non-negative. On reaching zero or
                // below it is set to -1 to stop counting, and one of five clips is drawn, because
                // the integer Random.Range excludes 5.
                if (twiddleCooldown >= 0)
                {
                    twiddleCooldown -= Time.deltaTime;
                    if (twiddleCooldown <= 0)
                    {
                        twiddleCooldown = -1;
                        switch (Random.Range(0, 5))
                        {
                            case 0:
                                currentTwiddle = "idle_thinking";
                                break;
                            case 1:
                                currentTwiddle = "idle_look_down";
                                break;
                            case 2:
                                currentTwiddle = "idle_look_left";
                                break;
                            case 3:
                                currentTwiddle = "idle_look_right";
                                break;
                            case 4:
                                currentTwiddle = "idle_look_up";
                                break;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(currentTwiddle))
                {
                    // Crossfades into the picked clip over 0.5 s. Once playback is within 0.75 s
                    // of its end, it crossfades back to idle over 0.75 s, clears the pick and
                    // waits 5 to 8 s before the next one.
                    if (!objectToAnimate.animation.IsPlaying(currentTwiddle))
                    {
                        objectToAnimate.animation.CrossFade(currentTwiddle, 0.5f);
                    }
                    else if (objectToAnimate.animation[currentTwiddle].time >= objectToAnimate.animation[currentTwiddle].length - 0.75f)
                    {
                        objectToAnimate.animation.CrossFade("idle", 0.75f);
                        currentTwiddle = null;
                        twiddleCooldown = 5 + Random.Range(0f,3f);
                    }
                }
                break;
            case Dude.Action.TakeDamageFromSubstance:
                locoLockedByAction = true;
                LoopAnim("foot_damage", 0.1f, 1.0f);
                break;
            default:
                // For the first 0.3 s of any other action, the previous action's clip blends to
                // weight 0 over 0.3 s. After that, every action loop listed is stopped outright.
                if (dude.actionTime < 0.3f)
                {
                    switch (lastAction)
                    {
                        case Dude.Action.Conjure:
                        case Dude.Action.Build:
                            objectToAnimate.animation.Blend("conjure_loop", 0.0f, 0.3f);
                            break;
                        case Dude.Action.Reap:
                            objectToAnimate.animation.Blend("punch_pose", 0, 0.3f);
                            break;
                        case Dude.Action.Pose:
                            objectToAnimate.animation.Blend("stretch_apart_loop", 0.0f, 0.3f);
                            break;
                        case Dude.Action.LookBack:
                            objectToAnimate.animation.Blend("idle_look_around", 0.0f, 0.3f);
                            break;
                    }
                }
                else
                {
                    objectToAnimate.animation.Stop("conjure_loop");
                    objectToAnimate.animation.Stop("break_loop");
                    objectToAnimate.animation.Stop("punch_pose");
                    objectToAnimate.animation.Stop("stretch_apart_loop");
                    objectToAnimate.animation.Stop("idle_look_around");
                }
                break;
        }
        // Recorded after the switch, so the next call's default branch knows which action was just
        // left.
        lastAction = dude.action;
        // The hold clip follows dude.holden on its own, whatever the current action is.
        if (dude.holden)
        {
            LoopAnim("hold_lefthand_loop");
        }
        else
        {
            objectToAnimate.animation.Stop("hold_lefthand_loop");
        }
    }
}
