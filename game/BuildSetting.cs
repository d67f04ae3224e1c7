using System;
using UnityEngine;

[Serializable]
public class BuildSetting : ManagedEntry {
	// Base URL of the bundle downloads; the build's svn revision folder is added after it, so it
	// ends with a slash. By default a folder on this machine (a file:// URL).
	public string remoteBundleURL = "file://" + Application.persistentDataPath + "/bundles/";
}
