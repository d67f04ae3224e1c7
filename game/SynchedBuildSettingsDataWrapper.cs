/*
 * Defines managed entries holding link URL strings, with separate Apple and Android social links,
 * stored in a ScriptableObject asset with a path.
 */
using System;
using UnityEngine;

[Serializable]
public class SynchedBuildData : ManagedEntry {
	/// <summary>
	/// Plain strings; nothing here checks their format.
	/// </summary>
	public string twitterURL;
	public string facebookURL;
	public string appleReviewURL;
	public string moreGamesURL;
	public string giftURL;
	public string socialLinkURL_apple;
	public string socialLinkURL_android;
}

[Serializable]
public class SynchedBuildSettingsData {
	public SynchedBuildData[] entries;
}

[Serializable]
public class SynchedBuildSettingsDataWrapper : ScriptableObject {
	public string path;
	public SynchedBuildSettingsData data;
}
