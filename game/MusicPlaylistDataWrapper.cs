/*
 * Defines music playlists, each a managed entry with default and shuffle flags and a clip array,
 * stored in a ScriptableObject asset with a path.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class MusicPlaylistEntry : ManagedEntry {
	public bool isDefault;
	public bool shuffle = false;
	public MusicPlaylistClip[] audioClips;
	/// <summary>
	/// Not public, so Unity does not serialize it; it starts as an empty list.
	/// </summary>
	internal List<MusicPlaylistClip> unplayedClips = new List<MusicPlaylistClip>();
}

[Serializable]
public class MusicPlaylistData {
	public MusicPlaylistEntry[] entries;
}

[Serializable]
public class MusicPlaylistDataWrapper : ScriptableObject {
	public string path;
	public MusicPlaylistData data;
}
