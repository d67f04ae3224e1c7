/*
 * Stores scene-to-build entries in a ScriptableObject asset alongside a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneToBuildData {
	public SceneToBuildEntry[] entries;
}

[Serializable]
public class SceneToBuildDataWrapper : ScriptableObject {
	public string path;
	public SceneToBuildData data;
}
