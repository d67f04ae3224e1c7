using UnityEngine;

/*
 * WorldEditManager
 * Purpose: For world building. Manages various events and data
 * related to building in the world mode
 * */
public class WorldEditManager : ScriptableObject {

	public const string RESOURCE_NAME = "WorldEditManager";

	private bool _inArtEditMode = false;
	public bool inArtEditMode {
		// Always false outside play mode, whatever was stored.
		get { return _inArtEditMode && Application.isPlaying; }
		set { _inArtEditMode = value; }
	}
    public bool showingTileInventory = false;
    public bool removingTiles = false;
	public int patternInvPage = 0;
	public bool usedSavedPatterns = false;

	[HideInInspector]
	public string artistName = "unassigned";
	
	public Vector3 spawnPoint;
	public Quaternion spawnRotation;

	private static WorldEditManager _instance;
	public static WorldEditManager instance {
		get {
			if (_instance == null) {
				// Loaded lazily from a Resources asset with this name; if it is missing, null is
				// returned and loading is tried again on the next access.
				_instance = Resources.Load(RESOURCE_NAME) as WorldEditManager;
				if (_instance == null) {
					Debug.LogError ("Cannot find world edit manager! Please create it by going to Custom/Create WorldEditManager.");
				}
			}
			return _instance;
		}
	}
	
	//unity patterns for serialization
	public UnityPatternInventoryInfo[] savedPatternInventory;	
	public UnityClusterInfo[] savedClusterInventory;

	internal bool newArtMeshLoadingEnabled = false;

	// load the artist name; a ScriptableObject gets OnEnable when loaded, never Start
	void OnEnable() {
		artistName = PlayerPrefs.GetString("artistName", "unassigned");
		Debug.Log("start "+artistName);
	}
	/*
	  saves the patterns and clusters for art
	*/
	public void SaveScenePatternInventory() {
		PrimManager.instance.SaveScenePatterns();
		// Only the in-memory pattern array is cleared after saving; the cluster inventory is kept.
		ClearPatternsInventory();
		Debug.Log("clear pattern inventory");
	}
	
	public void SaveArtistPatternInventory() {
		PrimManager.instance.SavePlayerPatterns();
		PrimManager.instance.SavePlayerClusters();
		PrimManager.instance.SavePlayerInventory();

		// save artist name
		if(string.IsNullOrEmpty(artistName))
			artistName = PlayerPrefs.GetString("artistName", "unassigned");
		// An empty name is first replaced by the stored one, so an empty string is never written
		// here.
		PlayerPrefs.SetString("artistName", artistName);
		
		Debug.Log("save " + artistName);
	}
	
	public void ClearPatternsInventory()
	{
		// An empty array rather than null, so loops over it run zero times.
		savedPatternInventory = new UnityPatternInventoryInfo[0];
	}
}
