using System;
using UnityEngine;

[Serializable]
public class ChallengesListData {
#if UNITY_EDITOR
	[RequireType(typeof(ChallengeEntry))]
#endif
	public ManagedEntryRef[] entries;
}

[Serializable]
public class ChallengesListDataWrapper : ScriptableObject {
	public string path;
	public ChallengesListData data;
}
