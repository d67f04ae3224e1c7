using UnityEngine;
using System.Collections.Generic;

public enum BundleType {
	Assets,
	Level,
	Music
}

public class BundleDescription {

	// bundle name, not including extension as it is derived from the enum
	public string name;
	public AssetBundle loadedBundle;
	public WWW streamer;
	public AsyncOperation asyncOperation;
	
	// what kind of thing is this bundle - an asset containing bundle, a level, music
	public BundleType type;

	// is the bundle we're asking for actually inside the build?  we shouldn't take the bundle approach then, it isn't depedent
	public bool levelFromPlayer = false;
	public bool cached = false;
	public bool unloadAfterCaching = false;
	
	// loading = fetching assets from bundle and stuffing them in the AssetManager, if necessary
	// the implication is that if this is false, then the object has either been loaded into the AssetManager
	// or loaded into memory
	public bool loading = false;
	// loadlevel = asking unity or ourselves to instantiate the level
	public bool loadLevel = false;
	public bool levelLoaded = false;
	public bool loadError = false;
	public int loadPriority = 0;
	public bool loadAsync = false;
	public bool loadAdditive = false;
	public int hackLoadFrameCount;
	public float HackLastLoadProgress = 0.0f;

	/// <summary>
	/// Progress from 0 to 1. Only a finished state reports 1. Anything still in flight is capped at
	/// 0.99, so a stream that reports 1.0 before its bundle or operation is taken still counts as
	/// unfinished. For example, streamer.progress 1.0 with loadedBundle null gives 0.99.
	/// </summary>
	public float LoadProgress {
		get {
			float t = 0.0f;
			bool foundDone = false;
			// A bundle fetched only to be cached is complete once it is on disk.
			if (unloadAfterCaching && cached) {
				return 1.0f;
			}
			if (levelFromPlayer) {
				// if it's a level from the player, all we need to know is when we can load the level
				if (Application.CanStreamedLevelBeLoaded(name)) {
					if (loadAsync) {
						if (asyncOperation!=null) {
							if (asyncOperation.isDone) {
								foundDone = true;
							} else {
								t = asyncOperation.progress;
							}
						}
					} else {
						foundDone = true;
					}
				} else {
					t = Application.GetStreamProgressForLevel(name);
				}
			} else if (loadedBundle != null) {
				foundDone = true;
			} else {
				// not from player and not loaded - must be loading
				if (streamer != null) {
					t = streamer.progress;
				}
				// When both exist, the async operation's progress replaces the stream's.
				if (asyncOperation != null) {
					t = asyncOperation.progress;
				}
			}
			if (foundDone) {
				t = 1.0f;
			} else if (t > 0.99f) {
				t = 0.99f;
			}
			return t;
		}
	}

	/// <summary>
	/// Short label for the bundle's state: "B." is the bundle phase and "L." the level phase. Error
	/// takes precedence over every other state.
	/// </summary>
	public string LoadPhase {
		get {
			if (loadError) {
				return "Error";
			}
			if (loading) {
				if (streamer == null) {
					return "B.Waiting";
				} 
				return "B.Loading";
			} else {
				if (loadedBundle == null) {
					return "Unloaded";
				} 
				
				if (loadLevel) {
					if (asyncOperation == null) {
						if (levelLoaded) {
							return "L.Loaded";
						} 
						return "L.Waiting";
					} 
					return "L.Loading";
				} 
				return "B.Loaded";
			}
		}
	}

	//Any assets that are contained, including music.
	//Does not include those assets that are considered level 'static' objects.
	public List<string> containedAssets;
	public List<string> assetNames;

	public BundleDescription(string name) {
		this.name = name;
		this.containedAssets = new List<string>();
		this.assetNames = new List<string>();
		this.loadedBundle = null;
		this.type = BundleType.Assets;
		this.loading = false;
	}


	public BundleDescription(string name, BundleType type) {
		this.name = name;
		this.containedAssets = new List<string>();
		this.assetNames = new List<string>();
		this.loadedBundle = null;
		this.type = type;
		this.loading = false;
	}

	/// <summary>
	/// The type comes from the path's extension: ".mp3" means music, anything else means a level.
	/// </summary>
	public BundleDescription(string levelName, string levelPath) {
		this.name = levelName;
		this.containedAssets = new List<string>();
		this.assetNames = new List<string>();
		this.loadedBundle = null;
		if (levelPath.EndsWith(".mp3")) {
			this.type = BundleType.Music;
		} else {
			this.type = BundleType.Level;
		}
		this.loading = false;
	}

	public bool isLevel {
		get {
			return type == BundleType.Level;
		}
	}

	/// <summary>
	/// The two lists stay index-aligned: entry i of containedAssets pairs with entry i of
	/// assetNames.
	/// </summary>
	public void AddAsset(string assetPath, string assetName) {
		containedAssets.Add(assetPath);
		assetNames.Add(assetName);
	}

	/// <summary>
	/// Name plus an extension chosen by type; "forest" as a Level gives "forest.unity3d". The same
	/// name is used for the download and for the cache file.
	/// </summary>
	internal string GetFilename() {
		string filename = name; 
		switch (type) {
			case BundleType.Assets:
				filename += ".assetbundle";
				break;
			case BundleType.Level:
				filename += ".unity3d";
				break;
			case BundleType.Music:
				filename += ".mp3";
				break;
		}
		return filename;
	}
}
