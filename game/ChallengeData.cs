/*
 * Serializable holder for an array of challenge entries, stored as one field.
 */
using UnityEngine;

[System.Serializable]
public class ChallengeData{

    public ChallengeEntry[] entries;

}
