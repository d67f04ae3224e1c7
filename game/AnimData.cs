/*
 * Describes one animation clip by name, together with the names of the clips that follow it
 * normally, on the ground or while firing, plus flags and timing. After construction, the setters
 * return the same instance so calls can be chained. Pointing any follow-up name at the clip itself
 * marks it as looping.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimData {
    public string name = string.Empty, 
        next = string.Empty,
        nextGround = string.Empty,
        nextFiring = string.Empty;
    public Vector3 distance, midDistance;
    public bool distanceComputed = false,
        looping = false,
        lookAtPlayer = false,
        overlay = false;

    public float blendTime = 0;

    public float shootTime = -1;

    public AnimData(string name){
        this.name = name;
    }

    public AnimData SetNext(string next){
        this.next = next;
        // Looping is only switched on here and never off, so later setting a different next name
        // leaves it true.
        if(next == name) looping = true;

        return this;
    }

    public AnimData SetLookAtPlayer(bool lookAtPlayer){
        this.lookAtPlayer = lookAtPlayer;

        return this;
    }

    public AnimData SetNextGround(string nextGround){
        this.nextGround = nextGround;
        if(nextGround == name) looping = true;

        return this;
    }

    public AnimData SetNextFiring(string nextFiring){
        this.nextFiring = nextFiring;
        if(nextFiring == name) looping = true;

        return this;
    }

    public AnimData SetBlendTime(float blendTime){
        this.blendTime = blendTime;

        return this;
    }
}
