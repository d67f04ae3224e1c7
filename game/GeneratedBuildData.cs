/*
 * A ScriptableObject holding build mode, build entry, revision number and a date value, reached
 * through a static accessor that falls back to a blank instance.
 */
using UnityEngine;

using MyClassLibrary;

[System.Serializable]
public class GeneratedBuildData : ScriptableObject
{
	private const string assetName = "GeneratedBuildData";
	private const string path = "Assets/template/Resources/GeneratedBuildData.asset";
	
	public BuildMode type = BuildMode.release;
	
    public ManagedEntryRef build;
    public int svnRevision;
    public double oaDate;
	
	private static GeneratedBuildData _instance;
	
	public static GeneratedBuildData instance
	{
		get
		{
			// Looks the asset up on every access, overwriting the cached field instead of reusing
			// it.
			_instance = Util.ResourcesLoad(assetName, typeof(GeneratedBuildData)) as GeneratedBuildData;
			// When missing, a default instance in release mode is returned after logging an error.
			if(_instance == null)
			{
				_instance = ScriptableObject.CreateInstance(typeof(GeneratedBuildData)) as GeneratedBuildData;
				GeneratedPlugin.DebugLogError("No GeneratedBuildData!, are you using the build manager to make builds");
			}
			
			return _instance;
		}
	}
	
}
