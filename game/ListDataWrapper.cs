using System;
using UnityEngine;

[Serializable]
public class ListData {
#if UNITY_EDITOR
	[RequireType(typeof(ListEntryData))]
#endif
	public ManagedEntryRef[] entries;
}

[Serializable]
public class ListDataWrapper : ScriptableObject {
	public string path;
	public ListData data;
}
