/*
 * Serializable holder for an array of sound event entries, one field.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundEventData {
    public SoundEventEntry[] entries;
}
