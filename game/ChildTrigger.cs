/*
 * Relays trigger enter and exit events to a target given through SetTriggerTarget, delayed and
 * rate-limited. OnTriggerEnter and OnTriggerExit only store the latest event in fields. Update
 * passes that event on once triggerTimer has run out, and each delivery restarts the timer. Only
 * the newest event survives: an enter followed by an exit before delivery passes on just the exit.
 * Events that arrive before a target is set are dropped.
 */
using UnityEngine;

public class ChildTrigger : MonoBehaviour
{
    public float triggerMinimumTime = 0.5f;

    private Collider delayedTriggerCollider;
    private bool delayedTriggerEnter;
    private bool delayedTriggerExit;
    private IChildTriggerInterface triggerInterfaceTarget;
    private float triggerTimer;

    public void Awake()
    {
        delayedTriggerCollider = null;
        delayedTriggerEnter = false;
        delayedTriggerExit = false;
        triggerInterfaceTarget = null;
        triggerTimer = 0.0f;
    }

    public void Update()
    {
        // While the timer is positive it only counts down, and any stored event waits until it
        // reaches zero.
        bool timingOut = triggerTimer > 0.0f;
        if (timingOut)
        {
            triggerTimer -= Time.deltaTime;
        }
        else
        {
            if (delayedTriggerEnter)
            {
                triggerInterfaceTarget.ChildTriggerEnter(delayedTriggerCollider);
                ResetTriggerTimer();
            }
            else if (delayedTriggerExit)
            {
                triggerInterfaceTarget.ChildTriggerExit(delayedTriggerCollider);
                ResetTriggerTimer();
            }
        }
    }

    private void ResetTriggerTimer()
    {
        // Each delivery starts a fresh wait, so with the default 0.5 at least half a second passes
        // between two forwarded events.
        triggerTimer = triggerMinimumTime;
        delayedTriggerCollider = null;
        delayedTriggerEnter = false;
        delayedTriggerExit = false;
    }

    public void SetTriggerTarget(IChildTriggerInterface target)
    {
        triggerInterfaceTarget = target;
    }

    void OnTriggerEnter(Collider coll)
    {
        // Events are ignored without a target, so Update never calls through a null target.
        if (triggerInterfaceTarget != null)
        {
            delayedTriggerCollider = coll;
            delayedTriggerEnter = true;
            delayedTriggerExit = false;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (triggerInterfaceTarget != null)
        {
            delayedTriggerCollider = coll;
            delayedTriggerEnter = false;
            delayedTriggerExit = true;
        }
    }
}
