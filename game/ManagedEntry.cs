using System;
using UnityEngine;

[Serializable]
public class ManagedEntry {
#if UNITY_EDITOR
	[LockedInEditor]
#endif
	public int id;
	public string displayName = string.Empty;
}
