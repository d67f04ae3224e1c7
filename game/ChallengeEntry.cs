using System;

[Serializable]
public class ChallengeEntry : ManagedEntry {
}
