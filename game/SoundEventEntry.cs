/*
 * Serializable managed entry holding a sound event reference, an optional heavy variant defaulting
 * to null, a threshold defaulting to -1, and a priority defaulting to normal.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundEventEntry : ManagedEntry {
    [RequireType(typeof(SoundEvent))] public AssetManagerRef soundEvent;
    [RequireType(typeof(SoundEvent))] public AssetManagerRef soundEvent_Heavy = null;
    public int heavyThreshold = -1;
    public SoundEventPriority priority = SoundEventPriority.NORMAL;
}
