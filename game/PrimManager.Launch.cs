/*
 * Runs the game's launch sequence and keeps track of the player's shapes. LaunchGame starts
 * FinalizeLoad, which waits for global initialization flags and then loads planet info,
 * constructs, patterns, clusters and inventories in a fixed order before it shows the HUD and
 * frees unused assets. Discovered-shape flags live in hintShapesDiscovered, which
 * PatternsSaveInterface callbacks load, save and grow. GetPrimitiveType sorts a tile list into a
 * primitive type by trying shape tests in order. CreateShape goes the other way and builds a shape
 * from a primitive value, using tile tables that each builder routes through the shared tiles
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using MyClassLibrary;
using ProtoBuf;
using MyExtensions;

public partial class PrimManager : MonoBehaviour
{
	/// <summary>
	/// Load callback for the substance inventory. A null result changes nothing and skips the HUD
	/// refresh. On a length mismatch the existing array keeps its own length and only the overlap
	/// is copied: a loaded length of 5 against a current 7 overwrites indices 0–4 and leaves 5–6 as
	/// they were. When the lengths match, the loaded array itself becomes the inventory.
	/// </summary>
	private IEnumerator LoadPlayerSubstanceInventoryCallback(System.Object retreived)
	{

		if(retreived != null) {
			MaterialInventory inv = (MaterialInventory) retreived;
			if(inv.inventory.Length != instance.playerSubstanceInventory.amount.Length) {

				int validDataLength = Mathf.Min(inv.inventory.Length, instance.playerSubstanceInventory.amount.Length);

				for(int i=0; i < validDataLength; i++) {
					instance.playerSubstanceInventory.amount[i] = inv.inventory[i];
				}
			}
			else {
				instance.playerSubstanceInventory.amount = inv.inventory;
			}

			UIInGameHud.instance.UpdateSubstanceCounter();
		}

		// Outside art edit mode the iterator yields once; in art edit mode it ends without
		// yielding.
		if(!WorldEditManager.instance.inArtEditMode) {
			yield return 0;
		}
	}

	/// <summary>
	/// Clears flags only up to the smaller of BasicPrimitiveCount and the array length, so any
	/// entries past the primitive count keep their values. The cleared state is then persisted.
	/// </summary>
	public static void ResetDiscovers() {
		for(var a=0; a<BasicPrimitiveCount && a<instance.hintShapesDiscovered.Length; a++) {
			instance.hintShapesDiscovered[a] = false;
		}
		instance.SaveDiscoveredShapes();
	}

	public bool HaveWeDiscovered(BasicPrimitive bp) {
		// An index past the end of the array counts as undiscovered rather than throwing, so
		// callers may pass any primitive value.
		if(hintShapesDiscovered.Length <= (int) bp) {
			Debug.Log("discovered shape longer than primCount");
			return false;
		}
		return hintShapesDiscovered[(int) bp];
	}

	/// <summary>
	/// Discovers a shape at most once, so the analytics event and the save fire only on the first
	/// discovery.
	/// </summary>
	public void DiscoverPrimitive(BasicPrimitive bp) {
		if(!HaveWeDiscovered(bp)) {
			if(hintShapesDiscovered.Length <= (int) bp) {
				// Array.Resize keeps existing flags and fills new slots with false. Example: a
				// length of 10, a BasicPrimitiveCount of 50 and bp 12 resize the array to 50, so
				// later primitives need no further growth.
				Array.Resize(ref hintShapesDiscovered, Mathf.Max(BasicPrimitiveCount, (int) bp + 1));
			}
			hintShapesDiscovered[(int) bp] = true;

			Dictionary<string, string> eventData = new Dictionary<string, string>();
			eventData["action"] = "SHAPE_DISCOVERED_MINE";
			eventData["label"] = bp.ToString();
			Analytics.Event("GAME", eventData);

			SaveDiscoveredShapes();
		}
	}

	public void LoadDiscoveredShapes() {	
		// Starts the load and returns at once. hintShapesDiscovered changes only when
		// LoadDiscoveredShapesCallback runs.
		StartCoroutine(PatternsSaveInterface.instance.RetreiveData("hintshapes", 
		                   typeof(HintShapes), 
		                   new PatternsSaveInterface.LoadCallback(LoadDiscoveredShapesCallback), false, true));
	}

	private IEnumerator LoadDiscoveredShapesCallback(System.Object retreived)
	{

		if(retreived != null) {
			HintShapes hintShapes = (HintShapes) retreived;
			// Replaces the array reference outright, so flags set before the load finishes are
			// dropped unless they are also in the saved data.
			hintShapesDiscovered = hintShapes.foundShapes;
			Debug.Log("LOADED discovered shapes at length "+hintShapesDiscovered.Length); 
		}

		if(!WorldEditManager.instance.inArtEditMode) {
			yield return 0;
		}
	}

	public void SaveDiscoveredShapes()
	{
		// Serialization goes through SavePlayerHintShapesCallback, which wraps the current flag
		// array under the same "hintshapes" key that LoadDiscoveredShapes reads.
		PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(SavePlayerHintShapesCallback), "hintshapes", false);
	}

	private System.Object SavePlayerHintShapesCallback()
	{

		HintShapes hintShapes = new HintShapes ();
		// Array assignment shares the reference, so the saved object holds the live flag array and
		// does not copy it.
		hintShapes.foundShapes = hintShapesDiscovered;

		return hintShapes;
	}

	/// <summary>
	/// Unity runs Awake before this object's Start, so these containers already exist when Start
	/// calls ResetTiles.
	/// </summary>
	void Awake()
	{
		masterShapeInventory = new List<Transform>();
		playerPatternInventory = new List<ConstructBase>();
		scenePatternInventory = new List<ConstructBase>();
		shapeMeshes = new Dictionary<int, MeshInfo>();
		// Fixed at four slots; writing an index of 4 or more throws.
		tileMeshes = new MeshInfo[4];

		playerSubstanceInventory = new GatherableTypes.SubstanceInventory();
	}

	void Start()
	{
		ResetTiles();
	}

	/// <summary>
	/// Resetting the scene first means FinalizeLoad fills freshly cleared state on a new game. The
	/// method returns as soon as the coroutine starts, so the log below prints before loading
	/// completes.
	/// </summary>
	public void LaunchGame(bool newGame) {
		if(newGame) {
			ResetForScene();
		}

		StartCoroutine(FinalizeLoad());

		Debug.Log("launch game");

	}

	void Update() {
		// Debug hotkeys are only checked in builds whose type is not final.
		if(GeneratedBuildData.instance.type != BuildMode.final ) {
			if(InputEx.GetKeyDown(KeyCode.F1)) {
				RemoveShapesFromMasterInventory();
				ResetTiles();
				// F1 rebuilds the master inventory from scratch and then hands the player every
				// primitive through AddAllBossPrims.
				ActionBars.instance.LoadShapeIntoFirstQuickSlotAndInventory((int) MiscInventoryTypes.MISC.EAT);
				AddAllBossPrims(true);
			}
			if(InputEx.GetKeyDown(KeyCode.F2)) {

				// Assumes amount holds at least Substance.Type.COUNT entries; each one grows by
				// 2000 per press.
				for(var a=0; a<(int)Substance.Type.COUNT; a++) {
					playerSubstanceInventory.amount[a]+=2000;
				}
				UIInGameHud.instance.UpdateSubstanceCounter();
				UISubstanceScreen.instance.UpdateSubstanceButtons(false);
			}
			if(InputEx.GetKeyDown(KeyCode.F3)) {
				Debug.Log("clearing inventory");
				ActionBars.instance.Reset();
				ActionBars.instance.LoadShapeIntoFirstQuickSlotAndInventory((int) MiscInventoryTypes.MISC.EAT);
				// bar is set to i before each save call, so each call under the key "items_"+i is
				// made with the matching bar selected. Only bar 3 passes true as the last
				// argument.
				for(int i=0; i<ActionBars.NUM_BARS; i++) {
					instance.bar = i;
					if(i==3) {
						PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(instance.SaveInventoryCallback), "items_"+i, true);
					}
					else {
						PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(instance.SaveInventoryCallback), "items_"+i, false);
					}
				}
			}
		}
	}



	/// <summary>
	/// Each "yield return StartCoroutine" waits for that loader to finish before the next one
	/// starts, so later steps can rely on earlier data. For example, the workbench buttons are set
	/// up only after constructs and debris have loaded.
	/// </summary>
	IEnumerator FinalizeLoad() {
		// Polls once per frame until both global initialization flags are set; nothing loads
		// before then.
		while(!MasterObject.initialized) {
			yield return 0;
		}

		while(!GUIInitializer.instance.areListsInitialized) {
			yield return 0;
		}

		// Planet info loads first so that the spawn point is in place before the level starts
		// further down.
		yield return(StartCoroutine(PatternsSaveInterface.instance.RetreiveData("planetInfo", 
	                             typeof(PlanetInfo), 
	                             new PatternsSaveInterface.LoadCallback(LoadPlanetInfoCallback),true, false)));
		yield return StartCoroutine(WorldConstructionBench.instance.LoadConstructs());
		// Guards against LoadConstructs returning before its work is done by polling the
		// completion flag, logging on every frame it waits.
		while(!WorldConstructionBench.instance.constructsFinishedLoading) {
			Debug.Log("Past loadConstruct, but constructs aren't done loading!");
			yield return 0;
		}
		yield return StartCoroutine(WorldConstructionBench.instance.LoadDebris());

		UIWorkBench.instance.SetUpButtons();

		yield return StartCoroutine(CharacterBench.instance.LoadConstructs());
		yield return StartCoroutine(LoadPlayerPatterns());
		yield return StartCoroutine(LoadPlayerClusters());

		LoadPlayerInventory();
		
		ArtConstructManager.LoadPatternInventory(true);
	
		LoadPlayerSubstanceInventory();
		// LoadDiscoveredShapes only starts its own coroutine and is not awaited, so the level can
		// start before the discovered flags arrive.
		LoadDiscoveredShapes();

		Util.SetActive(UIInGameHud.instance.gameObject, true);
		if(UIMainScreen.instance != null) {
			Util.SetActive(UIMainScreen.instance.gameObject, false);
		}

		// do this after planet info is loaded
		UIOptionsScreen.instance.LoadPlanet(true);
		GameManager.instance.StartLevel();

		WorldConstructionBench.instance.Trigger();

		// Keeps the loading screen up for one more second after the level starts, then hides it
		// and builds the quick slots.
		yield return new WaitForSeconds(1f);
		Util.SetActive(UILoadingScreen.instance.gameObject, false);
		UIInGameHud.instance.CreateQuickSlot();
		// doneLoading turns true before the asset unload below finishes.
		doneLoading = true;
		AsyncOperation ao = Resources.UnloadUnusedAssets();
		while(!ao.isDone) {
			yield return 0;
		}
		// The collection and the protobuf pool flush run only once UnloadUnusedAssets reports
		// done.
		System.GC.Collect();
		ProtoBuf.Serializer.FlushPool();
	}

	public IEnumerator LoadPlanetInfoCallback(System.Object retreived) {
		
		// The cast passes a null result through as null, which is handled below instead of
		// throwing.
		PlanetInfo pi = (PlanetInfo) retreived;
		
		if(pi == null) {
			Debug.Log("PlanetInfo missing");
		}
		else {
			WorldEditManager.instance.spawnPoint = pi.spawnPoint;
		}
		
		// Yields once whether or not info was found, so the awaiting coroutine always resumes.
		yield return 0;
	}

	/// <summary>
	/// Rebuilds every inventory-driven UI. In art edit mode it also sends the pattern inventory
	/// back to page 0, so a page index from a longer list cannot point past the rebuilt one.
	/// </summary>
	public void UpdateHUDWithInventory() {
		UIWorkBench.instance.SetUpButtons();
		UIInGameHud.instance.CreateQuickSlot();
		UIInventoryScreen.instance.CreatePrimUI(true);
		if(WorldEditManager.instance.inArtEditMode) {
			WorldEditManager.instance.patternInvPage = 0;
		}
	}


	/// <summary>
	/// Reverses CreateBinaryHash. A missing or non-string "base64" entry throws, from either the
	/// cast or Convert.
	/// </summary>
	private byte[] FromHash(Hashtable h) {
		return Convert.FromBase64String((string)h["base64"]);
	}

	/// <summary>
	/// Wraps bytes as a tagged Base64 string; for example {1, 2, 3} is stored as "AQID" under
	/// "base64" next to the "Bytes" tag.
	/// </summary>
	private Hashtable CreateBinaryHash(byte[] data) {
		Hashtable h = new Hashtable();
		h["__type"] = "Bytes";
		h["base64"] = Convert.ToBase64String(data);
		return h;
	}

	public BasicPrimitive GetPrimitiveType(List<TileInfo01> tileInfos) {


		// Stays NONE when no test matches. The tests run in order and the first match wins, so
		// moving a test can change how a tile list that passes more than one test is classified.
		BasicPrimitive primType = BasicPrimitive.NONE;
		if(IsTetrahedron(tileInfos)) {
			primType = BasicPrimitive.TETRAHEDRON;
		}

		else if(IsWedge(tileInfos)) {
			primType = BasicPrimitive.PRISM;
		}

		else if(IsPyramid(tileInfos)) {
			primType = BasicPrimitive.PYRAMID;
		}

		else if(IsCube(tileInfos)) {
			primType = BasicPrimitive.CUBE;
		}

		else if(IsTallPyramid(tileInfos)) {
			primType = BasicPrimitive.TALL_PYRAMID;
		}

		else if(IsTallWedge(tileInfos)) {
			primType = BasicPrimitive.TALL_WEDGE;
		}

		else if(IsTallTetrahedron(tileInfos)) {
			primType = BasicPrimitive.TALL_TETRAHEDRON;
		}

		else if(IsTomahawk(tileInfos)) {
			primType = BasicPrimitive.TOMAHAWK;
		}
		else if(IsOctahedron(tileInfos)) {
			primType = BasicPrimitive.OCTAHEDRON;
		}
		else if(IsSmallDrum(tileInfos)) {
			primType = BasicPrimitive.SMALL_DRUM;
		}
		else if(IsTallDrum(tileInfos)) {
			primType = BasicPrimitive.TALL_DRUM;
		}
		else if(IsTallOctohedron(tileInfos)) {
			primType = BasicPrimitive.TALL_OCTOHEDRON;
		}
		else if(IsRamp(tileInfos)) {
			primType = BasicPrimitive.RAMP;
		}
		else if(IsThorn(tileInfos)) {
			primType = BasicPrimitive.THORN;
		}
		else if(IsHexAntiprism(tileInfos)) {
			primType = BasicPrimitive.HEX_ANTIPRISM;
		}
		else if(IsTriDipyramid(tileInfos)) {
			primType = BasicPrimitive.TRI_DIPYRAMID;
		}
		else if(IsTallTriDipyramid(tileInfos)) {
			primType = BasicPrimitive.TALL_TRI_DIPYRAMID;
		}
		else if(IsHybridTriDipyramid(tileInfos)) {
			primType = BasicPrimitive.HYBRID_TRI_DIPYRAMID;
		}
		else if(IsCuboctahedron(tileInfos)) {
			primType = BasicPrimitive.CUBOCTAHEDRON;
		}
		else if(IsHybridOctahedron(tileInfos)) {
			primType = BasicPrimitive.HYBRID_OCTAHEDRON;
		}
		else if(IsTallHexAntiprism(tileInfos)) {
			primType = BasicPrimitive.TALL_HEX_ANTIPRISM;
		}
		else if(IsPentBipyramid(tileInfos)) {
			primType = BasicPrimitive.PENT_BIPYRAMID;
		}
		else if(IsTallPentBipyramid(tileInfos)) {
			primType = BasicPrimitive.TALL_PENT_BIPYRAMID;
		}
		else if(IsSquareBicupola(tileInfos)) {
			primType = BasicPrimitive.SQUARE_BICUPOLA;
		}
		else if(IsSquareBicupolaPrism(tileInfos)) {
			primType = BasicPrimitive.SQUARE_BICUPOLA_PRISM;
		}
		else if(IsSquareBicupolaAntiprism(tileInfos)) {
			primType = BasicPrimitive.SQUARE_BICUPOLA_ANTIPRISM;
		}

		else if(IsTallHeptBipyramid(tileInfos)) {
			primType = BasicPrimitive.TALL_HEPT_BIPYRAMID;
		}
		else if(IsTallOctBipyramid(tileInfos)) {
			primType = BasicPrimitive.TALL_OCT_BIPYRAMID;
		}
		else if(IsTallNonaBipyramid(tileInfos)) {
			primType = BasicPrimitive.TALL_NONA_BIPYRAMID;
		}
		else if(IsTallDecaBipyramid(tileInfos)) {
			primType = BasicPrimitive.TALL_DECA_BIPYRAMID;
		}
		else if(IsTallHendecaBipyramid(tileInfos)) {
			primType = BasicPrimitive.TALL_HENDECA_BIPYRAMID;
		}
		else if(IsTallDodecaBipyramid(tileInfos)) {
			primType = BasicPrimitive.TALL_DODECA_BIPYRAMID;
		}
		else if(IsPentBipyramidPrism(tileInfos)) {
			primType = BasicPrimitive.PENT_BIPYRAMID_PRISM;
		}
		else if(IsTallPentBipyramidPrism(tileInfos)) {
			primType = BasicPrimitive.TALL_PENT_BIPYRAMID_PRISM;
		}
		else if(IsTallHeptBipyramidPrism(tileInfos)) {
			primType = BasicPrimitive.TALL_HEPT_BIPYRAMID_PRISM;
		}
		else if(IsTallOctBipyramidPrism(tileInfos)) {
			primType = BasicPrimitive.TALL_OCT_BIPYRAMID_PRISM;
		}
		else if(IsTallNonaBipyramidPrism(tileInfos)) {
			primType = BasicPrimitive.TALL_NONA_BIPYRAMID_PRISM;
		}
		else if(IsTallDecaBipyramidPrism(tileInfos)) {
			primType = BasicPrimitive.TALL_DECA_BIPYRAMID_PRISM;
		}
		else if(IsTallHendecaBipyramidPrism(tileInfos)) {
			primType = BasicPrimitive.TALL_HENDECA_BIPYRAMID_PRISM;
		}
		else if(IsTallDodecaBipyramidPrism(tileInfos)) {
			primType = BasicPrimitive.TALL_DODECA_BIPYRAMID_PRISM;
		}
		else if(IsHexPrism(tileInfos)) {
			primType = BasicPrimitive.HEX_PRISM;
		}
		else if(IsPentBipyramidAntiprism(tileInfos)) {
			primType = BasicPrimitive.PENT_BIPYRAMID_ANTIPRISM;
		}
		else if(IsTallPentBipyramidAntiprism(tileInfos)) {
			primType = BasicPrimitive.TALL_PENT_BIPYRAMID_ANTIPRISM;
		}
		else if(IsTallHeptBipyramidAntiprism(tileInfos)) {
			primType = BasicPrimitive.TALL_HEPT_BIPYRAMID_ANTIPRISM;
		}
		else if(IsTallOctBipyramidAntiprism(tileInfos)) {
			primType = BasicPrimitive.TALL_OCT_BIPYRAMID_ANTIPRISM;
		}
		else if(IsTallNonaBipyramidAntiprism(tileInfos)) {
			primType = BasicPrimitive.TALL_NONA_BIPYRAMID_ANTIPRISM;
		}
		else if(IsTallDecaBipyramidAntiprism(tileInfos)) {
			primType = BasicPrimitive.TALL_DECA_BIPYRAMID_ANTIPRISM;
		}
		else if(IsTallHendecaBipyramidAntiprism(tileInfos)) {
			primType = BasicPrimitive.TALL_HENDECA_BIPYRAMID_ANTIPRISM;
		}
		else if(IsTallDodecaBipyramidAntiprism(tileInfos)) {
			primType = BasicPrimitive.TALL_DODECA_BIPYRAMID_ANTIPRISM;
		}
		else if(IsTallDodecaBipyramidIsocAntiprism(tileInfos)) {
			primType = BasicPrimitive.TALL_DODECA_BIPYRAMID_ISOC_ANTIPRISM;
		}
		else if(IsVellatraHedron(tileInfos)) {
			primType = BasicPrimitive.LESLIE_HEDRON;
		}
		else if(IsLormetorHedron(tileInfos)) {
			primType = BasicPrimitive.BURKE_HEDRON;
		}
		else if(IsAxehead(tileInfos)) {
			primType = BasicPrimitive.AXEHEAD;
		}
		else if(IsDoorstop(tileInfos)) {
			primType = BasicPrimitive.DOORSTOP;
		}

		return primType;
	}

	/// <summary>
	/// Steps to the following enum value. NONE maps to NONE, and so does the last value below
	/// BasicPrimitiveCount. Example: with a count of 40, value 38 gives 39, while 39 gives NONE.
	/// </summary>
	public static BasicPrimitive GetNextBasicPrim(BasicPrimitive bp) {
		BasicPrimitive ret = BasicPrimitive.NONE;

		if(bp != BasicPrimitive.NONE) {
			var next = ((int) bp) + 1;
			if(next < BasicPrimitiveCount) {
				ret = (BasicPrimitive) next;
			}
		}

		return ret;
	}

	public void AddSomeBossPrims(int howmany, bool player) {
 		// The loop starts at 1 and stops before howmany, so AddSomeBossPrims(5, …) adds values 1
 		// through 4 and never value 0.
 		for(var i=1; i < howmany; i++) {
			AddBossPrimitive((BasicPrimitive) i, player);
		}
		// The HUD is rebuilt once after the whole batch, not once per primitive.
		UpdateHUDWithInventory();
	}

	public void AddAllBossPrims(bool player) {
		AddSomeBossPrims(BasicPrimitiveCount, player);
	}

	public void AddBossPrimitive(BasicPrimitive bp, bool player) {
		// check each shape in master inventory
		var found = false;

		// Scans the whole list and does not stop at the first match. Entries without a Prim
		// component are logged and skipped, not removed.
		foreach(Transform t in masterShapeInventory) {
			Prim p = t.GetComponent<Prim>();
			if (p == null) {
				Debug.Log("bad transform in masterSHapeInventory "+t);
			} else if(p.primIndex == (int) bp) {
				found = true;
			}
		}
		// A shape is created only when no Prim in the master inventory already has this index, so
		// repeated calls add no duplicates.
		if(!found) {
			Shape s = CreateShape(bp);
			AddShapeToMasterInventory(s);
		}
		// Inventory changes only happen for the player and only when the action bars lack the
		// shape, which keeps repeated grants idempotent.
		if(!ActionBars.instance.HasShape((int) bp) && player) {
			// add to quick inventory and inventory
			ActionBars.instance.LoadShapeIntoFirstQuickSlotAndInventory((int) bp);
			UIInventoryScreen.instance.CreatePrimUI(true);
		}
	}

	public Shape CreateShape(BasicPrimitive basicPrim) {
		// Values without a branch that assigns s, NONE among them, return null, so callers that
		// use the result must handle null.
		Shape s = null;
		switch(basicPrim) {
		case BasicPrimitive.TETRAHEDRON:
			s = CreateTetrahedron();
			break;
		case BasicPrimitive.PRISM:
			s = CreateWedge();
			break;
		case BasicPrimitive.PYRAMID:
			s = CreatePyramid();
			break;
		case BasicPrimitive.CUBE:
			s = CreateCube();
			break;
		case BasicPrimitive.TOMAHAWK:
			s = CreateTomahawk();
			break;
		case BasicPrimitive.TALL_TETRAHEDRON:
			s = CreateTallTetrahedron();
			break;
		case BasicPrimitive.TALL_WEDGE:
			s = CreateTallWedge();
			break;
		case BasicPrimitive.TALL_PYRAMID:
			s = CreateTallPyramid();
			break;
		case BasicPrimitive.OCTAHEDRON:
			s = CreateOctahedron();
			break;
		case BasicPrimitive.SMALL_DRUM:
			s = CreateSmallDrum();
			break;
		case BasicPrimitive.TALL_DRUM:
			s = CreateTallDrum();
			break;
		case BasicPrimitive.TALL_OCTOHEDRON:
			s = CreateTallOctohedron();
			break;
		case BasicPrimitive.RAMP:
			s = CreateRamp();
			break;
		case BasicPrimitive.THORN:
			s = CreateThorn();
			break;
		case BasicPrimitive.HEX_ANTIPRISM:
			s = CreateHexAntiprism();
			break;
		case BasicPrimitive.TRI_DIPYRAMID:
			s = CreateTriDipyramid();
			break;
		case BasicPrimitive.TALL_TRI_DIPYRAMID:
			s = CreateTallTriDipyramid();
			break;
		case BasicPrimitive.HYBRID_TRI_DIPYRAMID:
			s = CreateHybridTriDipyramid();
			break;
		case BasicPrimitive.CUBOCTAHEDRON:
			s = CreateCuboctahedron();
			break;
		case BasicPrimitive.HYBRID_OCTAHEDRON:
			s = CreateHybridOctahedron();
			break;
		case BasicPrimitive.TALL_HEX_ANTIPRISM:
			s = CreateTallHexAntiprism();
			break;

		case BasicPrimitive.PENT_BIPYRAMID:
			s = CreatePentBipyramid();
			break;
		case BasicPrimitive.TALL_PENT_BIPYRAMID:
			s = CreateTallPentBipyramid();
			break;
		case BasicPrimitive.SQUARE_BICUPOLA:
			s = CreateSquareBicupola();
			break;
		case BasicPrimitive.SQUARE_BICUPOLA_PRISM:
			s = CreateSquareBicupolaPrism();
			break;
		case BasicPrimitive.SQUARE_BICUPOLA_ANTIPRISM:
			s = CreateSquareBicupolaAntiprism();
			break;
		case BasicPrimitive.TALL_HEPT_BIPYRAMID:
			s = CreateTallHeptBipyramid();
			break;
		case BasicPrimitive.TALL_OCT_BIPYRAMID:
			s = CreateTallOctBipyramid();
			break;
		case BasicPrimitive.TALL_NONA_BIPYRAMID:
			s = CreateTallNonaBipyramid();
			break;
		case BasicPrimitive.TALL_DECA_BIPYRAMID:
			s = CreateTallDecaBipyramid();
			break;
		case BasicPrimitive.TALL_HENDECA_BIPYRAMID:
			s = CreateTallHendecaBipyramid();
			break;
		case BasicPrimitive.TALL_DODECA_BIPYRAMID:
			s = CreateTallDodecaBipyramid();
			break;
		case BasicPrimitive.PENT_BIPYRAMID_PRISM:
			s = CreatePentBipyramidPrism();
			break;
		case BasicPrimitive.TALL_PENT_BIPYRAMID_PRISM:
			s = CreateTallPentBipyramidPrism();
			break;
		case BasicPrimitive.TALL_HEPT_BIPYRAMID_PRISM:
			s = CreateTallHeptBipyramidPrism();
			break;
		case BasicPrimitive.TALL_OCT_BIPYRAMID_PRISM:
			s = CreateTallOctBipyramidPrism();
			break;
		case BasicPrimitive.TALL_NONA_BIPYRAMID_PRISM:
			s = CreateTallNonaBipyramidPrism();
			break;
		case BasicPrimitive.TALL_DECA_BIPYRAMID_PRISM:
			s = CreateTallDecaBipyramidPrism();
			break;
		case BasicPrimitive.TALL_HENDECA_BIPYRAMID_PRISM:
			s = CreateTallHendecaBipyramidPrism();
			break;
		case BasicPrimitive.TALL_DODECA_BIPYRAMID_PRISM:
			s = CreateTallDodecaBipyramidPrism();
			break;
		case BasicPrimitive.HEX_PRISM:
			s = CreateHexPrism();
			break;
		case BasicPrimitive.PENT_BIPYRAMID_ANTIPRISM:
			s = CreatePentBipyramidAntiprism();
			break;
		case BasicPrimitive.TALL_PENT_BIPYRAMID_ANTIPRISM:
			s = CreateTallPentBipyramidAntiprism();
			break;
		case BasicPrimitive.TALL_HEPT_BIPYRAMID_ANTIPRISM:
			s = CreateTallHeptBipyramidAntiprism();
			break;
		case BasicPrimitive.TALL_OCT_BIPYRAMID_ANTIPRISM:
			s = CreateTallOctBipyramidAntiprism();
			break;
		case BasicPrimitive.TALL_NONA_BIPYRAMID_ANTIPRISM:
			s = CreateTallNonaBipyramidAntiprism();
			break;
		case BasicPrimitive.TALL_DECA_BIPYRAMID_ANTIPRISM:
			s = CreateTallDecaBipyramidAntiprism();
			break;
		case BasicPrimitive.TALL_HENDECA_BIPYRAMID_ANTIPRISM:
			s = CreateTallHendecaBipyramidAntiprism();
			break;
		case BasicPrimitive.TALL_DODECA_BIPYRAMID_ANTIPRISM:
			s = CreateTallDodecaBipyramidAntiprism();
			break;
		case BasicPrimitive.TALL_DODECA_BIPYRAMID_ISOC_ANTIPRISM:
			s = CreateTallDodecaBipyramidIsocAntiprism();
			break;
		case BasicPrimitive.LESLIE_HEDRON:
			s = CreateVellatraHedron();
			break;
		case BasicPrimitive.BURKE_HEDRON:
			s = CreateLormetorHedron();
			break;
		case BasicPrimitive.AXEHEAD:
			s = CreateAxehead();
			break;
		case BasicPrimitive.TALL_HEX_BIPYRAMID:
			break;
		case BasicPrimitive.DOORSTOP:
			s = CreateDoorstop();
			break;
		}
		
		return s;
		
	}


	public Shape CreateTetrahedron() {
		// Each tile lists one neighbour per edge in connections, and backEdgeToMe gives the edge
		// on that neighbour that leads back. For example, tile 1's edge 1 goes to tile 3 with back
		// edge 2, and tile 3's connections[2] is 1. In the shown tables, type 0 tiles carry three
		// entries per array and type 2 tiles carry four.
		TileInfo01[] tileInfos = new TileInfo01[] {
			new TileInfo01 {
				type = 0,
				angles = new float[]{70.52878f, 70.52878f, 70.52878f},
				connections = new int[]{1, 2, 3},
				backEdgeToMe = new int[]{0, 0, 0}
			},
			new TileInfo01 {
				type = 0,
				angles = new float[]{70.52878f, 70.52878f, 70.52878f},
				connections = new int[]{0, 3, 2},
				backEdgeToMe = new int[]{0, 2, 1}
			},
			new TileInfo01  {
				type = 0,
				angles = new float[]{70.52878f, 70.52878f, 70.52878f},
				connections = new int[]{0, 1, 3},
				backEdgeToMe = new int[]{1, 2, 1}
			},
			new TileInfo01  {
				type = 0,
				angles = new float[]{70.52878f, 70.52878f, 70.52878f},
				connections = new int[]{0, 2, 1},
				backEdgeToMe = new int[]{2, 2, 1}
			},
		};

		
		// tiles is a shared field: it must be empty on entry, or leftover tiles join this shape.
		tiles.AddRange(Shape.BuildTileListFromTileInfos(tileInfos));

		// The shape is built from the shared list, so the list must not be cleared before this
		// call.
		Shape s = CreateShape(tiles, Vector3.zero, true);
		// primIndex is what AddBossPrimitive compares against to spot shapes already in the master
		// inventory.
		s.primIndex = (byte)BasicPrimitive.TETRAHEDRON;

		FixMesh((int)BasicPrimitive.TETRAHEDRON, s);
		
		tiles.Clear();

		return s;
	}

	public Shape CreateCube() {
		// Six four-edged tiles with 90 degree angles. Each tile's neighbour and back-edge entries
		// pair up as in the tetrahedron table; for example, tile 1's edge 3 goes to tile 4, whose
		// edge 3 points back to tile 1.
		TileInfo01[] tileInfos = new TileInfo01[] {
			// tile 0
			new TileInfo01 {
				type = 2,
				angles = new float[]{90f, 90f, 90f, 90f},
				connections = new int[]{1, 2, 3, 4},
				backEdgeToMe = new int[]{0, 0, 0, 0}
			},
			new TileInfo01 {
				type = 2,
				angles = new float[]{90f, 90f, 90f, 90f},
				connections = new int[]{0, 2, 5, 4},
				backEdgeToMe = new int[]{0, 3, 0, 3}
			},
			new TileInfo01  {
				type = 2,
				angles = new float[]{90f, 90f, 90f, 90f},
				connections = new int[]{0, 3, 5, 1},
				backEdgeToMe = new int[]{1, 3, 1, 1}
			},
			new TileInfo01  {
				type = 2,
				angles = new float[]{90f, 90f, 90f, 90f},
				connections = new int[]{0, 4, 5, 2},
				backEdgeToMe = new int[]{2, 1, 2, 1}
			},
			new TileInfo01  {
				type = 2,
				angles = new float[]{90f, 90f, 90f, 90f},
				connections = new int[]{0, 3, 5, 1},
				backEdgeToMe = new int[]{3, 1, 3, 3}
			},
			new TileInfo01  {
				type = 2,
				angles = new float[]{90f, 90f, 90f, 90f},
				connections = new int[]{1, 2, 3, 4},
				backEdgeToMe = new int[]{2, 2, 2, 2}
			}
		};

		
		// Relies on the shared tiles list being empty here, as in the other builders.
		tiles.AddRange(Shape.BuildTileListFromTileInfos(tileInfos));
		
		Shape s = CreateShape(tiles, Vector3.zero, true);
		s.primIndex = (byte)BasicPrimitive.CUBE;

		tiles.Clear();

		FixMesh((int)BasicPrimitive.CUBE, s);

		return s;
	}

	public Shape CreateWedge() {
		// Two three-edged end tiles, 0 and 4, and three four-edged side tiles whose angles
		// alternate 90 and 60. Each side tile's edge 0 meets tile 0 and its edge 2 meets tile 4.
		TileInfo01[] tileInfos = new TileInfo01[] {
			new TileInfo01 {
				type = 0,
				angles = new float[]{90f, 90f, 90f},
				connections = new int[]{1, 2, 3},
				backEdgeToMe = new int[]{0, 0, 0}
			},
			new TileInfo01 {
				type = 2,
				angles = new float[]{90f, 60f, 90f, 60f},
				connections = new int[]{0, 2, 4, 3},
				backEdgeToMe = new int[]{0, 3, 2, 1}
			},
			new TileInfo01  {
				type = 2,
				angles = new float[]{90f, 60f, 90f, 60f},
				connections = new int[]{0, 3, 4, 1},
				backEdgeToMe = new int[]{1, 3, 1, 1}
			},
			new TileInfo01  {
				type = 2,
				angles = new float[]{90f, 60f, 90f, 60f},
				connections = new int[]{0, 1, 4, 2},
				backEdgeToMe = new int[]{2, 3, 0, 1}
			},
			new TileInfo01  {
				type = 0,
				angles = new float[]{90f, 90f, 90f},
				connections = new int[]{3, 2, 1},
				backEdgeToMe = new int[]{2, 2, 2}
			},
		};
		
		tiles.AddRange(Shape.BuildTileListFromTileInfos(tileInfos));
		
		Shape s = CreateShape(tiles, Vector3.zero, true);
		// The wedge is recorded under PRISM, matching the branch GetPrimitiveType takes when
		// IsWedge succeeds.
		s.primIndex = (byte)BasicPrimitive.PRISM;
		
		tiles.Clear();

		// Called after the shared list is cleared, as in CreateCube.
		FixMesh((int)BasicPrimitive.PRISM, s);

		return s;
	}
}
