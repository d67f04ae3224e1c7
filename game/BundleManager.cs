/*
 * Tracks every asset bundle and streamed level as BundleDescription entries and drives their
 * download, caching and level loading from a per-frame Update. Callers only set flags through
 * RequestLoadBundle or LoadLevel; Update then starts a WWW stream for the waiting bundle with the
 * smallest loadPriority, from the local cache or a remote URL. Finished bundles are stored, their
 * contents pushed into AssetManager, and fresh downloads written to the cache. Init must run first
 * to build the bundle list, mark cached files and optionally flag bundles to load or cache. Update
 * also averages progress into totalLoadProgress and raises loadFinished when it reaches 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class BundleManager : Saveable {
	
	public static BundleManager instance {
		get {
			return Singleton<BundleManager>.instance;
		}
	}

	public BundleDirectory dir;

	public string directoryName = "assetdirectory";

	public List<BundleDescription> bundles = new List<BundleDescription>();
	/// <summary>
	/// Compared in Update with the number of streams still running; Update starts at most one new
	/// stream per frame.
	/// </summary>
	public int maxSimultaneousLoads = 2;
	public bool fakeLoadFail = true;
	public bool useLocalCache = true;
	public string localCachePath = "autobuild/iOS/cache/";
	/// <summary>
	/// Replaced in Init by the remote bundle URL plus the build revision and a trailing slash.
	/// </summary>
	public string bundleDownloadPath = "autobuild/iOS/bundles/";
	/// <summary>
	/// Average progress from the last Update, from 0 to 1; read through GetLoadProgress.
	/// </summary>
	private float totalLoadProgress = 0.0f;
	public bool clearCache = false;
	public bool debugOverrideLoad = false;
	public string debugOverrideLoadURL = "http://develop.gamestudio.example/freefall/";
	/// <summary>
	/// Set only by non-additive level loads in DoLevelLoad.
	/// </summary>
	internal string loadedLevelName; 
	public bool ignoreDuplicateAssetWarning = false;
	public bool unloadLevelBundles = false;
	public bool unloadLevelBundlesAfterLoadingLevel = true;

	/// <summary>
	/// Raised by Update each time totalLoadProgress moves from below 1 to exactly 1.
	/// </summary>
	public event System.Action loadFinished;

	public override void Init() {
		// The cache is turned off before StartCache, so on the web player clearCache never touches
		// the disk.
		if (Application.isWebPlayer) {
			useLocalCache = false;
		}
		// Clearing runs before CheckDirectory, so deleted files are not marked as cached.
		StartCache ();
		bundles = new List<BundleDescription> ();
		for (int i = 0; i < AssetManager.instance.assetLists.Count; i++) {
			AssetList assetList = AssetManager.instance.assetLists [i];
			if (assetList.bundle) {
				bundles.Add (new BundleDescription (assetList.name, BundleType.Assets));
			}
		}
		List<UnityEngine.Object> nonSyncData = JsonManager.instance.NonSyncData.dataList;
		for (int i = 0; i < nonSyncData.Count; i++) {
			// Exact type comparison, so only SceneToBuildDataWrapper itself matches, not
			// subclasses.
			if (nonSyncData [i].GetType () == typeof(SceneToBuildDataWrapper)) {
				SceneToBuildDataWrapper sceneWrapper = (SceneToBuildDataWrapper)nonSyncData[i];
				
				for (int j = 0; j < sceneWrapper.data.entries.Length; j++) {
					SceneToBuildEntry entry = sceneWrapper.data.entries[j];
					// Scene entries flagged as bundles are streamed; the rest are built into the
					// player and are never downloaded.
					if (entry.bundle) {
						string levelName = Path.GetFileNameWithoutExtension(entry.path);
						bundles.Add(new BundleDescription(levelName,BundleType.Level));
					} else {
						string levelName = Path.GetFileNameWithoutExtension(entry.path);
						// for some reason, Application.CanStreamedLevelBeLoaded gets it wrong in the editor.
						BundleDescription bd = new BundleDescription(levelName,BundleType.Level);
						bd.levelFromPlayer = true;
						
						bundles.Add(bd);
					}
				}
			}
		}

		// Needs the full bundle list, and sets the cached flags that the cacheAllBundles branch
		// below reads.
		CheckDirectory ();
		bundleDownloadPath = MasterObject.build.remoteBundleURL + GeneratedBuildData.instance.svnRevision + "/";
		Debug.Log("download path is " +bundleDownloadPath);
		// With loadAllBundles every Assets bundle is loaded and kept, while other bundles not in
		// the player are only cached when cacheAllBundles is also set.
		if (loadAllBundles) {
			for (int i = 0; i < bundles.Count; i++) {
				if (bundles [i].type == BundleType.Assets) {
					bundles [i].loading = true;
				} else if (cacheAllBundles && !(bundles[i].levelFromPlayer)) {
					bundles [i].loading = true;
					bundles [i].unloadAfterCaching = true;
				}
			}
		} else if (cacheAllBundles) {
			for (int i=0; i<bundles.Count; i++) {
				if (!bundles[i].cached && !bundles[i].levelFromPlayer) {
					bundles [i].loading = true;
					bundles [i].unloadAfterCaching = true;
				}
			}
		}
	}

	public void StartCache() {
		if (useLocalCache) {
			//there could be problems with this if the players have the cache turned off
			if (clearCache) {
				// Deletes every file directly inside the cache folder; subfolders are left alone.
				foreach (string fileName in Directory.GetFiles(GetLocalCachePath())) {
					GeneratedPlugin.DebugLog("deleting " + fileName);
					File.Delete(fileName);
				}
			}
		}
	}


	/// <summary>
	/// In the editor the cache sits next to the project's Assets folder; in a player it sits under
	/// persistentDataPath, e.g. persistentDataPath + "/autobuild/iOS/cache/".
	/// </summary>
	private string GetLocalCachePath() {
		if (Application.isEditor) {
			return Application.dataPath + "/../" + localCachePath;
		} else {
			return Application.persistentDataPath + "/" + localCachePath;
		}
	}

	private void CheckDirectory() {
		//Construct a quick table of files already in cache
		for (int i = 0; i < bundles.Count; i++) {
			BundleDescription bd = bundles[i];
			switch (bd.type) {
				case BundleType.Level:
					string levelName = bd.name;
					if (Application.isEditor) {
					
						// A level counts as built into the player if its stream progress is
						// strictly between 0 and 1, or it is 1 and Unity reports the level
						// loadable.
						float progressForLevel = Application.GetStreamProgressForLevel(levelName);
						if (progressForLevel>0 && progressForLevel<1) {
							//we're installing from player
							bd.levelFromPlayer = true;
						} else if (progressForLevel == 1) {
							if (Application.CanStreamedLevelBeLoaded(levelName)) {
								bd.levelFromPlayer = true;
							}
						}

					 	if (useLocalCache) {
							if (File.Exists(GetLocalCachePath() + bd.GetFilename())) {
								GeneratedPlugin.DebugLog("bundle already in cache: "+levelName);
								bd.cached = true;
							} else {
								GeneratedPlugin.DebugLog("bundle not found in cache: "+GetLocalCachePath() + bd.GetFilename());
							}
						}
					} else if (Application.isPlaying && useLocalCache) {
						//this logic is to make it work with published levels
						if (File.Exists(GetLocalCachePath() + bd.GetFilename())) {
							GeneratedPlugin.DebugLog("bundle already in cache: "+levelName);
							bd.cached = true;
						} else {
							GeneratedPlugin.DebugLog("bundle not found in cache: "+GetLocalCachePath() + bd.GetFilename());
						}
					}
					break;
				case BundleType.Assets:
					if (useLocalCache) {
						string bundleName = bd.name;
						string extension = ".assetbundle";
						// Built by hand; the same name GetFilename gives for an Assets bundle.
						if (File.Exists(GetLocalCachePath() + bundleName + extension)) {
							GeneratedPlugin.DebugLog("bundle already in cache: "+bundleName);
							bd.cached = true;
						}
					}
					break;
				case BundleType.Music:
					if (useLocalCache) {
						string bundleName = bd.name;
						string extension = ".assetbundle";
						if (File.Exists(GetLocalCachePath() + bundleName + extension)) {
							GeneratedPlugin.DebugLog("bundle already in cache: "+bundleName);
							bd.cached = true;
						}
					}
					break;
			}

		}
	}

	public WWW MakeCacheLoader(string filename) {
		String path = "file://"+GetLocalCachePath() + filename;
		return new WWW(path);
	}


	public WWW MakeLoader(string filename) {
		String normalized = GetURL(filename);
		GeneratedPlugin.DebugLog("www loading: "+normalized);
		return new WWW(normalized);
	}

	public void RequestCacheAssets(string bundlename) {
		RequestLoadBundle(bundlename, true);
	}
	
	public void RequestLoadAssets(string bundlename) {
		RequestLoadBundle(bundlename, false);
	}

	/// <summary>
	/// Linear search by exact name; the first match wins and null means unknown.
	/// </summary>
	private BundleDescription GetNamedBundle(string name) {
		for (int i=0; i<bundles.Count; i++) {
			if (bundles[i].name == name) {
				return bundles[i];
			}
		}	
		return null;
	}

	/// <summary>
	/// Only sets flags; Update starts the actual stream. Unknown names are ignored with a warning.
	/// </summary>
	public void RequestLoadBundle(string bundlename, bool unloadAfterCaching) {
		BundleDescription bd = GetNamedBundle(bundlename);
		if (bd == null) {
			GeneratedPlugin.DebugLogWarning("Bundle "+bundlename+" isn't an asset bundle");
			//returning here is the wrong approach.  it's too easy to just always load an asset bundle
			//as level instead of checking whether it exists.
			return;
		} 
		
		//don't recache if it's already cached.	
		if (unloadAfterCaching && bd.cached) {
			return;
		}
				
		// A repeat request for a bundle already loading or loaded only warns; no second stream is
		// started.
		if (bd.loading) {
			if (!ignoreDuplicateAssetWarning) {
				GeneratedPlugin.DebugLogWarning("Bundle "+bundlename+" is already being loaded!");
			}
		} else if (bd.loadedBundle!=null) {
			if (!ignoreDuplicateAssetWarning) {
				GeneratedPlugin.DebugLogWarning("Bundle "+bundlename+" has already been loaded!");
			}
		} else {
			bd.loading = true;
		}

		// Reached on every path past the early returns, so the latest request decides whether the
		// bundle is kept or dropped once it arrives.
		bd.unloadAfterCaching = unloadAfterCaching;
	}


	/// <summary>
	/// Read only by Init.
	/// </summary>
	public bool loadAllBundles = false;
	public bool cacheAllBundles = false;
 
	/// <summary>
	/// Resets the stall counters that CheckStreamError uses. Also called from CheckStreamError to
	/// retry a failed cache read from the remote URL.
	/// </summary>
	public void StartLoading(BundleDescription bd) {
		if (useLocalCache && bd.cached) {
			bd.streamer = MakeCacheLoader(bd.GetFilename());
		} else {
			bd.streamer = MakeLoader(bd.GetFilename());

		}
		bd.HackLastLoadProgress = 0.0f;
		bd.hackLoadFrameCount = 0;
	}

	/// <summary>
	/// One more than the highest priority among loading bundles, or 1 if none; e.g. loading
	/// priorities 0 and 3 give 4. Update serves the smallest value first, so later level requests
	/// wait behind earlier ones.
	/// </summary>
	private int GetNextUnusedPriority() {
		int high = 0;
		for (int i=0; i<bundles.Count; i++) {
			if (bundles[i].loading && bundles[i].loadPriority > high) {
				high = bundles[i].loadPriority;
			}
		}
		return high+1;
	}

	public BundleDescription LoadLevel(string levelname, bool additive, bool async) {
		BundleDescription bd = GetNamedBundle(levelname);
		if (bd == null) {
			GeneratedPlugin.DebugLogWarning("Got null bundle, failing to load level: "+levelname);
			return null;
		}
		// Set even for levels built into the player; Update never starts a stream for those and
		// DoLevelLoad loads them directly.
		bd.loading = true;
		bd.unloadAfterCaching = false;
		bd.loadLevel = true;
		bd.loadAdditive = additive;
		bd.loadAsync = async;
		bd.loadPriority = GetNextUnusedPriority();
		// Returned so the caller can poll LoadProgress or LoadPhase.
		return bd;
	}


	public BundleDescription LoadLevel(string levelname) {
		return LoadLevel(levelname, false, false);
	}

	public BundleDescription LoadLevelAsync(string levelname) {
		return LoadLevel(levelname, false, true);
	}
	public BundleDescription LoadLevelAdditive(string levelname) {
		return LoadLevel(levelname, true, false);
	}
	public BundleDescription LoadLevelAdditiveAsync(string levelname) {
		return LoadLevel(levelname, true, true);
	}
	
	/// <summary>
	/// Never starts loading; returns null for unknown names or bundles not yet loaded.
	/// </summary>
	public AssetBundle LoadBundle(string bundlename) {
		BundleDescription bd = GetNamedBundle(bundlename);
		if (bd!=null) {
			if (bd.loadedBundle == null) {
				return null;
			} else {
				return bd.loadedBundle;
			}
		} else {
			return null;
		}
	}

	/// <summary>
	/// Unknown names fall back to Unity's streamed-level check. A known level is ready when its
	/// bundle is loaded or it is in the player; otherwise a keep load is requested and false tells
	/// the caller to poll again.
	/// </summary>
	internal bool CanLoadLevelBundle(string levelname) {
		
		BundleDescription bd = GetNamedBundle(levelname);
		if (bd == null) {
			if (Application.CanStreamedLevelBeLoaded(levelname)) {
				return true;
			}
			GeneratedPlugin.DebugLogError("level "+levelname+" isn't in the assetdirectory and can't be loaded!");

			return false;
		}
		if (bd.loadedBundle != null || bd.levelFromPlayer) {
			return true;
		}
		RequestLoadBundle(levelname, false);
		return false;
	}

	public void LoadBundleToAssetManager(string bundlename) {
		AssetManager am = AssetManager.instance;
		if (am == null) {
			GeneratedPlugin.DebugLogError("loading bundle to assetmanager when no asset is loaded.");
			return;
		}
		BundleDescription bd = GetNamedBundle(bundlename);
		if (bd == null) {
			GeneratedPlugin.DebugLogWarning("Bundle "+bundlename+" isn't an asset bundle");
			return;
		}
		if (bd.loadedBundle == null) {
			GeneratedPlugin.DebugLogWarning("trying to load bundle " + bundlename + " before loading is complete");
			return;
		}
		PutAssetsInAssetManager(bd, am);
	}

	/// <summary>
	/// Stops at the first Assets bundle still loading, so bundles earlier in the list may already
	/// be pushed while later ones are not. Bundles neither loading nor loaded are skipped.
	/// </summary>
	public void LoadAllBundlesToAssetManager() {
		AssetManager am = AssetManager.instance;
		if (am == null) {
			GeneratedPlugin.DebugLogError("loading bundle to assetmanager when no asset is loaded.");
			return;
		}
		for (int i = 0; i < bundles.Count; i++) {
			BundleDescription bd = bundles [i];
			if (bd.type == BundleType.Assets) {
				if (bd.loading) {
					GeneratedPlugin.DebugLogWarning("trying to load bundle " + bd.name + " before loading is complete");
					return;
				} else {
					if (bd.loadedBundle!=null) {
						PutAssetsInAssetManager(bd, am);
					}
				}
			}
		}
	}
	
	
	
	protected void PutAssetsInAssetManager(BundleDescription bd, AssetManager am) {
		if (bd.loadedBundle == null) {
			GeneratedPlugin.DebugLogError("no loaded bundle for "+bd.name);
			return;
		}
		// The bundle's main asset must be a BundleContents; each of its assets is added to
		// AssetManager in order.
		BundleContents bc = (BundleContents)bd.loadedBundle.mainAsset;
		if (bc == null) {
			GeneratedPlugin.DebugLogError("bundlecontents not found in asset bundle "+bd.name);
			return;
		} else {
			for (int i = 0; i < bc.assets.Count; i++) {
				am.AddAsset (bc.assets [i]);
			}
		}
	}

	public void UnloadBundle(string name) {
		BundleDescription bd = GetNamedBundle(name);
		if (bd == null) {
			GeneratedPlugin.DebugLogWarning("trying to unload bundle '"+name+"' which isn't in the directory!");
			return;
		}
		// Music returns here with all flags left as they are.
		if (bd.type == BundleType.Music) {
			//i am unloading music AS SOON AS I START!!!
			return;
		}
		if (!bd.levelFromPlayer) {
			if (bd.loadedBundle == null) {
				GeneratedPlugin.DebugLogWarning("trying to unload bundle '"+name+"' which isn't loaded!");
				return;
			}
			// Unload(false) frees the bundle data but keeps objects already loaded from it. Levels
			// in the player have no bundle, so only their flags are reset.
			bd.loadedBundle.Unload(false);
			bd.loadedBundle = null;

		}
		bd.loading = false;
		bd.loadLevel = false;
		bd.levelLoaded = false;
	}

	public float GetLoadProgress() {
		return totalLoadProgress;
	}

	public bool BundleInCache(string bundlename) {
		BundleDescription bd = GetNamedBundle(bundlename);
		
		if (bd != null) {
			return bd.cached;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Clears each error and requests again with the same keep-or-cache mode, then clears
	/// loadFailed.
	/// </summary>
	public void RetryFailedLoad() {
		if (loadFailed) {
			for (int i = 0; i < bundles.Count; i++) {
				BundleDescription bundle = bundles [i];
				if (bundle.loadError) {
					bundle.loadError = false;
					RequestLoadBundle(bundle.name, bundle.unloadAfterCaching);
					
				}
			}
			loadFailed = false;
		}
		
	}

	/// <summary>
	/// Set by CheckStreamError and PutBundleInCache; cleared only by RetryFailedLoad.
	/// </summary>
	internal bool loadFailed = false;

	protected void CheckStreamError(BundleDescription bd) {
		string err = bd.streamer.error;
		
		//here we are working around an issue where unity seems not to fail on corrupt downloads.
		if (err == null) {
			//this was failing to not detect a failed load, as it seems to take
			// a progress of zero a long time to show up
			// and the load would not report an error forever
			bd.hackLoadFrameCount ++;
			// Counts calls, one per Update frame while streaming. After 600, progress is compared
			// with the value saved at the last check: unchanged counts as a failure, otherwise the
			// counter restarts. At 60 frames per second this is a check about every ten seconds.
			if (bd.hackLoadFrameCount > 600) {
				if (bd.HackLastLoadProgress == bd.streamer.progress) {
					err = bd.name + " hack no progress";
				} else {
					bd.hackLoadFrameCount = 0;
					bd.HackLastLoadProgress = bd.streamer.progress;
				}
			}
		}
		if (err != null) {
			GeneratedPlugin.DebugLogError("assetbundle stream error: " + bd.streamer.error);
			// A broken cache read deletes the cached file and restarts the same bundle from the
			// remote URL in this frame, without setting loadError.
			if (bd.cached && useLocalCache) {
				string fileName = GetLocalCachePath() + bd.GetFilename();
				GeneratedPlugin.DebugLog("Loading " + fileName + " from cache failed!");
				File.Delete(fileName);
				bd.cached = false;
				StartLoading(bd);

			} else {
				// A remote failure drops the stream and stops loading, so Update skips the bundle
				// until RetryFailedLoad requests it again.
				bd.streamer = null;
				bd.loadError = true;
				bd.loading = false;
				if (!loadFailed) {
					loadFailed = true;
				}
			}
		}
	}

	public void Update() {
		if (bundles == null) {
			return;
		}
		float totProg = 0;
		int totCount = 0;
		BundleDescription lowPriority = null;
		BundleDescription lowPriorityLevel = null;
		int totActive = 0;
		for (int i=0; i<bundles.Count; i++) {
			BundleDescription bd = bundles[i];
			// A cache-only bundle already cached counts as one finished unit.
			if (bd.cached) {
				if (bd.unloadAfterCaching) {
					totCount++;
					totProg++;
				}
			}
			// Each bundle still loading or waiting on its level adds its LoadProgress, which stays
			// at 0.99 or below until done.
			if (bd.loading || bd.loadLevel) {
				totProg += bd.LoadProgress;
				totCount++;	
			}
			if (bd.loading) {
				if (!bd.levelFromPlayer && bd.streamer!=null) {
					CheckStreamError(bd);
					if (!bd.loadError) {
						if (bd.streamer.isDone) {
							// Music and cache-only bundles are not kept; kept Assets bundles go to
							// AssetManager at once.
							if (bd.type != BundleType.Music) {
								if (!bd.unloadAfterCaching) {
									bd.loadedBundle = bd.streamer.assetBundle;
									if (bd.type == BundleType.Assets) {
										AssetManager am = AssetManager.instance;
										PutAssetsInAssetManager(bd, am);
									}
								}
							}
							bd.loading = false;
							if (!bd.cached && useLocalCache) {
								// Runs before the stream is disposed, as PutBundleInCache reads
								// the stream's bytes.
								PutBundleInCache(bd);
							}
							bd.streamer.Dispose();
							bd.streamer = null;
							// Forces a collection and unloads unreferenced assets after each
							// finished download.
							GC.Collect();
							Resources.UnloadUnusedAssets();
						} else {
							// Counts streams still running for the maxSimultaneousLoads limit.
							totActive++;
						}
					}
				}
				if (bd.loading && bd.streamer == null && !bd.levelFromPlayer) {
					// Candidate for the next stream: loading, no stream yet, not in the player;
					// the smallest loadPriority wins and ties keep the earlier entry.
					if (lowPriority==null || (lowPriority.loadPriority > bd.loadPriority)) {
						lowPriority = bd;
					}
				}
			}
			if (bd.loadLevel) {
				if (!bd.levelLoaded) {
					if (lowPriorityLevel == null || (bd.loadPriority < lowPriorityLevel.loadPriority)) {
						lowPriorityLevel = bd;
					}
				} else {
					// A level loaded synchronously keeps loadLevel set, so its bundle is unloaded
					// here on the next frame, which also clears loadLevel.
					UnloadBundle(bd.name);
				}
			}
			if (lowPriority == null && bd.loading && bd.streamer == null && !bd.levelFromPlayer) {
				lowPriority = bd;
			}
		}
		if (lowPriorityLevel != null) {
			// The level loads only once its bundle is in memory or it is in the player; async
			// loads pass through here every frame to be polled.
			if (lowPriorityLevel.loadedBundle != null || lowPriorityLevel.levelFromPlayer) {
				DoLevelLoad(lowPriorityLevel);
			}
		}
		if (lowPriority!=null && totActive < maxSimultaneousLoads) {
			StartLoading(lowPriority);
		}
		// E.g. two tracked bundles at 0.5 and 1.0 give 0.75; with nothing tracked progress is 1.
		if (totCount > 0) {		
			totProg /= totCount;
		} else {
			totProg = 1.0f;
		}
		bool doLoadFinishHook = false;
		// Fires only on the step to exactly 1, so it fires again after new loads start and finish.
		if (totalLoadProgress < 1.0f && totProg == 1.0f) {
			doLoadFinishHook = true;
		}
		totalLoadProgress = totProg;
		
		if (doLoadFinishHook) {
			if (loadFinished != null) {
				loadFinished();
			}
		}
	}

	private void DoLevelLoad(BundleDescription bd) {
		// The first call starts the async operation and later calls poll it; when done, the level
		// is marked loaded and its bundle unloaded.
		if (bd.loadAsync) {
			if (bd.asyncOperation!=null) {
				if (bd.asyncOperation.isDone) {
					//level finished loading
					bd.asyncOperation = null;
					bd.loadLevel = false;
					bd.levelLoaded = true;
					UnloadBundle(bd.name);
				}
			} else {
				AsyncOperation ao;
				if (bd.loadAdditive) {
					ao = Application.LoadLevelAdditiveAsync(bd.name);
				} else {
					ao = Application.LoadLevelAsync(bd.name);
					loadedLevelName = bd.name;
				}
				bd.asyncOperation = ao;
			}
		} else {
			if (bd.loadAdditive) {
				Application.LoadLevelAdditive(bd.name);
				bd.levelLoaded = true;
			} else {
				Application.LoadLevel(bd.name);
				bd.levelLoaded = true;
				loadedLevelName = bd.name;
			}			
		}
	}


	private void PutBundleInCache(BundleDescription bd) {
		// Marked before writing; an IOException reverts it and flags a load error so
		// RetryFailedLoad can request the bundle again.
		bd.cached = true;
		byte[] data = bd.streamer.bytes;
		String filename = bd.GetFilename();
		string fileDir = this.GetLocalCachePath();
		try {
			if (!Directory.Exists(fileDir)) {
				Directory.CreateDirectory(fileDir);
			} 
			string fullPath = GetLocalCachePath() + filename;
			// An existing file of the same name is replaced.
			if (File.Exists(fullPath)) {
				File.Delete(fullPath);
			} 

			using (FileStream f = File.Create(fullPath)) {
				f.Write(data, 0, data.Length);
			}
		} catch (IOException e) {
			bd.cached = false;
			bd.loadError = true;
			GeneratedPlugin.DebugLog("error creating cache: " + e);
			loadFailed = true;
		}
	}


	internal string GetURL(string filename) {
		// Spaces become %20, e.g. "my level.unity3d" becomes "my%20level.unity3d".
		filename = filename.Replace (" ", "%20");
		string ret;
		if (Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.OSXPlayer || 
			Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.WindowsEditor) {
			
			if (debugOverrideLoad) {
				ret = debugOverrideLoadURL + "assetbundles/" + filename;
			} else if (!bundleDownloadPath.StartsWith ("http:")) {
				ret = "file://" + Application.dataPath + "/../" + bundleDownloadPath + filename;
			} else {
				ret = bundleDownloadPath + filename;
			} 
		} else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
			// The web player reads bundles from an assetbundles folder under its data path.
			ret = Application.dataPath + "/assetbundles/" + filename;
		} else {
			ret = bundleDownloadPath + filename;
		}
		
		return ret;
	}
}
