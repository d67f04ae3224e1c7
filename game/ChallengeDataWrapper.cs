/*
 * ScriptableObject asset wrapping challenge data together with a path string alongside it.
 */
using UnityEngine;
using System;

[Serializable]
public class ChallengeDataWrapper : ScriptableObject {
    public String path;
    public ChallengeData data;
}
