/*
 * Stores analytics settings, an idle time limit and two bucket arrays, in a ScriptableObject asset
 * beside a path string.
 */
using System;
using UnityEngine;

[Serializable]
public class AnalyticsSettingsData {
	public int sessionIdleTimeLimit;
	public CategoryBucketData[] categoryBuckets;
	public BucketData[] buckets;
}

[Serializable]
public class AnalyticsSettingsDataWrapper : ScriptableObject {
	public string path;
	public AnalyticsSettingsData data;
}
