/*
 * Declares per-platform autobuild settings that share a display name, where only the iOS variant
 * adds fields, plus an entry array type and a ScriptableObject wrapper holding a path.
 */
using System;
using UnityEngine;

[Serializable]
public class AutobuildSettings {
	public string displayName;
}

[Serializable]
public class iOSAutobuildSettings : AutobuildSettings {
	public string bundleId;
	public string profileDescription;
	public string profileName;
}

[Serializable]
public class AndroidAutobuildSettings : AutobuildSettings {

}

[Serializable]
public class WebPlayerAutobuildSettings : AutobuildSettings {

}

[Serializable]
public class BuildDataSettings {
	/// <summary>
	/// BuildDataSettings is the payload that BuildDataSettingsWrapper stores.
	/// </summary>
	public BuildSetting[] entries;
}

[Serializable]
public class AutobuildDataWrapper : ScriptableObject {
	public string path;
	public AutobuildData data;
}
