using System;
using UnityEngine;

/// <summary>
/// Wraps a BuildDataSettings entry array in a ScriptableObject asset with a path.
/// </summary>
[Serializable]
public class BuildDataSettingsWrapper : ScriptableObject {
	public string path;
	public BuildDataSettings data;
}
