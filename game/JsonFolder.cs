using System;
using UnityEngine;

// This references a folder of Json objects
// This could make more sense in the list folder, but it's here because it's useful for asset storage
// and probably other managers as well
[Serializable]
public class RemoteSyncFolderRef {
	public string path = string.Empty;

	public string guidString = string.Empty;

	public RemoteSyncFolderRef() {}
	public RemoteSyncFolderRef(string pathIn) {path = pathIn;}

	/// <summary>
	/// A null reference throws here, because path is read without a check.
	/// </summary>
	public static implicit operator string(RemoteSyncFolderRef rsfr) {
        return rsfr.path;
    }
    
    /// <summary>
    /// A string converts to a new reference whose guidString stays empty.
    /// </summary>
    public static implicit operator RemoteSyncFolderRef(string path) {
        return new RemoteSyncFolderRef(path);
    }
}

public class JsonFolder : FolderReferencer {
	public JsonFolder() : base() {}
	
	/// <summary>
	/// The remote and non-sync folders both sit under this root.
	/// </summary>
	public const string JSON_ROOT_FOLDER = "Assets/Json";
	public const string REMOTE_SYNC_FOLDER = "Assets/Json/RemoteSync";
	public const string NON_SYNC_FOLDER = "Assets/Json/NonSync";

	public override bool ObjectShouldBeAdded(UnityEngine.Object o) {
		// Unity's == also treats destroyed objects as null, so they are rejected here.
		if(o == null) return false;
		// For normal json folders, where the top layer is ScriptableObjects, add those but not folders
		if(o.GetType() == typeof(JsonFolder) || o.GetType().IsSubclassOf(typeof(JsonFolder))) return false;
		// This check has to come after the folder exclusion, because a JsonFolder is itself a
		// ScriptableObject and would otherwise be added.
		if(o.GetType() == typeof(ScriptableObject) || o.GetType().IsSubclassOf(typeof(ScriptableObject))) return true;
		return false;
	}
}
