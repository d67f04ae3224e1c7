/*
 * Holds prefab and material references, turns tiles into shapes, and keeps three inventories: the
 * master list of hidden shape and tile objects, the player's pattern list, and the action-bar
 * items. Tiles come from GetTileOfType, CreateShape merges them into a Shape,
 * AddShapeToMasterInventory gives that shape a primIndex, and AddShapeToInventory or the bar
 * loaders put indices into ActionBars slots. Saving and loading go through PatternsSaveInterface
 * with one callback per key. The bar callbacks read the shared bar field, so it must be set before
 * each save or load call. The static resetdata table drives ResetForScene and ResetAll in array
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/*This handles the instantiation of the prefabs and also stores references to Gameobject's that
 * serve as guide's throughout the game.
 * Different states or UI can reference the conveninent list here.
 */
public partial class PrimManager : MonoBehaviour
{
	[SerializeField] internal Transform shapePrefab;
	
	public Material uberMaterial;
	public Material uberMaterialZBias;
	public Material uberTileMaterial;
	public Material highlightMaterial;
	public Material highlightSubstanceMaterial;
	public Material hiddenFresnelMaterial;
	public Material debrisMaterial;

	public Color highlightRed;
	public Color highlightGreen;
	public Color highlightBlue;

	/// <summary>
	/// The substance1 and substance40 tile prefabs are chosen by GetSubstanceTilePrefab: the
	/// substance40 set for inverted substances, the substance1 set for all others.
	/// </summary>
	[SerializeField] private Transform substance1Equilateral;
	[SerializeField] private Transform substance1Isosceles;
	[SerializeField] private Transform substance1Square;
	[SerializeField] private Transform substance40Equilateral;
	[SerializeField] private Transform substance40Isosceles;
	[SerializeField] private Transform substance40Square;
	/// <summary>
	/// The workbench tile prefabs are the ones GetTileOfType clones, so every runtime tile starts
	/// from one of these three.
	/// </summary>
	[SerializeField] private Transform workbenchEquilateral;
	[SerializeField] private Transform workbenchIsosceles;
	[SerializeField] private Transform workbenchSquare;
	[SerializeField] private Transform coverEquilateral;
	[SerializeField] private Transform coverIsosceles;
	[SerializeField] private Transform coverSquare;

	//used for secret hint determination (iso magnetic/tri silica hidden hint)
	public List<Transform> masterShapeInventory; 
	internal GameObject masterShapeParent;
	
	//stores prims used in project,
	internal List<ConstructBase> playerPatternInventory; //player inventory
	/// <summary>
	/// Created lazily by LoadPlayerPatternsCallback; AddPatternToPlayerInventory parents every
	/// pattern under it, so it must exist before that method is called.
	/// </summary>
	internal GameObject masterPatternParent;

	internal List<ConstructBase> scenePatternInventory;    //scene inventory

	List<Tile> tiles = new List<Tile>();
	public float highlightWidth = .1f;
	
	/// <summary>
	/// Maps primIndex to cached mesh data and starts out null, so it must be created before
	/// AddShapeToMasterInventory or RemoveShapesFromMasterInventory runs; Dictionary.Add in
	/// AddShapeToMasterInventory throws if the same primIndex is registered twice.
	/// </summary>
	Dictionary<int, MeshInfo> shapeMeshes = null; 
	/// <summary>
	/// One cached MeshInfo per Tile.TYPE, indexed by (int)type and filled by the first
	/// GetTileOfType call for that type.
	/// </summary>
	MeshInfo[] tileMeshes = new MeshInfo[4];

	/// <summary>
	/// Starts at 1, so the counter in AddPatternToPlayerInventory never gives out pattern index 0;
	/// loading raises it past every index it sees.
	/// </summary>
	internal int nextPatternID = 1;
	
	const int BasicPrimitiveCount = (int)BasicPrimitive.PRIMITIVE_COUNT;
	/// <summary>
	/// One discovered flag per basic primitive.
	/// </summary>
	bool[] hintShapesDiscovered = new bool[BasicPrimitiveCount];

	internal GatherableTypes.SubstanceInventory playerSubstanceInventory;
	
	/// <summary>
	/// Each entry pairs a save key with the callback that clears the matching in-memory state; both
	/// reset methods walk this array in order, so the world data is reset before the character,
	/// substances, patterns, items and hint shapes.
	/// </summary>
	public static ResetData[] resetdata = new ResetData[] 
	{
		new ResetData("data", new ResetCallback(WorldConstructionBench.ResetCallback)),
		new ResetData("debris", new ResetCallback(WorldConstructionBench.ResetDebrisCallback)),
		new ResetData("character", new ResetCallback(CharacterBench.Reset)),
		new ResetData("substances", new ResetCallback(sResetSubstances)),
		new ResetData("patterns", new ResetCallback(sResetPlayerPatterns)),
		new ResetData("items", new ResetCallback(sResetInventory)),
		new ResetData("hintshapes", new ResetCallback(ResetDiscovers)),
	};

	/// <summary>
	/// Being static, this counter is shared and persists across scene loads.
	/// AddShapeToMasterInventory never hands out indices below 56, the catalogue's own.
	/// </summary>
	private static int nextShapeID = BasicPrimitiveCount;
	public static bool doneLoading = false;

	/// <summary>
	/// Resets every key except patterns and items, so the player's patterns and bars survive a
	/// scene change while world, debris, character, substance and hint data are cleared.
	/// </summary>
	public static void ResetForScene()
	{
		foreach(ResetData data in resetdata)
		{
            if (data.playerPref == "patterns" || data.playerPref == "items")
                continue;
            
			PatternsSaveInterface.instance.Reset(data.playerPref, true);
			
            if (data.callback != null)
				data.callback();
		}
	}
	
	/// <summary>
	/// Unlike ResetForScene, this also resets patterns and items; patterns, items and hintshapes
	/// are reset with false as the second argument and every other key with true.
	/// </summary>
	public static void ResetAll()
	{
		foreach(ResetData rdata in resetdata)
		{
			if (rdata.playerPref == "patterns" || rdata.playerPref == "items" || rdata.playerPref == "hintshapes")
				PatternsSaveInterface.instance.Reset(rdata.playerPref, false);
			else
				PatternsSaveInterface.instance.Reset(rdata.playerPref, true);
            
			if (rdata.callback != null)
				rdata.callback();
		}

        // The per-bar keys items_0 to items_(NUM_BARS-1) are not in resetdata, so they are cleared
        // here after all the callbacks have run; bar 3 is kept in the save's own folder.
        for (int i = 0; i < ActionBars.NUM_BARS; ++i )
        {
            PatternsSaveInterface.instance.Reset("items_" + i, i == 3);
        }
	}
	
	/// <summary>
	/// In art edit mode only the patterns and bar items are written. Otherwise the world, debris
	/// and character blobs are saved first, then patterns, bars and substances, and the success
	/// dialog is shown last.
	/// </summary>
	public static void SaveAll()
	{
		if (WorldEditManager.instance.inArtEditMode)
		{
			instance.SavePlayerPatterns();
			instance.SavePlayerInventory();
		}
		else
		{
			PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(WorldConstructionBench.instance.SaveConstructsCallback), "data", true);
			PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(WorldConstructionBench.instance.SaveDebrisCallback), "debris", true);
			PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(CharacterBench.instance.SaveConstructsCallback), "character", true);
			instance.SavePlayerPatterns();
            instance.SavePlayerInventory();
			instance.SavePlayerSubstanceInventory();
            UIMainMenu.instance.SaveSuccessfulDialog();
		}
	}

	public static PrimManager instance { get {return Singleton<PrimManager>.instance; } }
	
	/// <summary>
	/// Maps a tile type to its BasicPrimitive number; any other tile type gives the byte of
	/// BasicPrimitive.NONE.
	/// </summary>
	public static byte GetPrimIndexFromTileType(Tile.TYPE type)
	{
		BasicPrimitive primitive = BasicPrimitive.NONE;
		if(type == Tile.TYPE.EQUILATERAL)
			primitive = BasicPrimitive.EQUILATERAL;
		else if (type == Tile.TYPE.SQUARE)
			primitive = BasicPrimitive.SQUARE;
		else if (type == Tile.TYPE.ISOSCELES)
			primitive = BasicPrimitive.ISOSCELES;
		
		return (byte)primitive;
	}
	
	/// <summary>
	/// The inverse of GetPrimIndexFromTileType for the three tile primitives; any other index falls
	/// back to EQUILATERAL, so NONE does not round-trip.
	/// </summary>
	public static Tile.TYPE GetTileTypeFromPrimIndex(byte index)
	{
		switch(index)
		{
			case (byte)BasicPrimitive.EQUILATERAL:
				return Tile.TYPE.EQUILATERAL;
			case (byte)BasicPrimitive.SQUARE:
				return Tile.TYPE.SQUARE;
			case (byte)BasicPrimitive.ISOSCELES:
				return Tile.TYPE.ISOSCELES;
			default:
				return Tile.TYPE.EQUILATERAL;
		}
	}
	
	/// <summary>
	/// Writes primIndex onto the prefab's own Tile component, so clones made afterwards already
	/// carry it; any type other than ISOSCELES or SQUARE gets the equilateral prefab.
	/// </summary>
	public Transform GetWorkbenchTilePrefab(Tile.TYPE type)
	{
		var ret = workbenchEquilateral;
		if (type == Tile.TYPE.ISOSCELES) ret = workbenchIsosceles; 
		if (type == Tile.TYPE.SQUARE)    ret = workbenchSquare;

		var tile = ret.GetComponent<Tile>();
		tile.primIndex = GetPrimIndexFromTileType(type);
		
		return ret;
	}

	public Transform GetCoverTilePrefab(Tile.TYPE type)
	{
		var ret = coverEquilateral;
		if (type == Tile.TYPE.ISOSCELES) ret = coverIsosceles; 
		if (type == Tile.TYPE.SQUARE)    ret = coverSquare;

		var tile = ret.GetComponent<Tile>();
		tile.primIndex = GetPrimIndexFromTileType(type);
		
		return ret;
	}

	public Transform GetSubstanceTilePrefab(Tile.TYPE type, Substance.Type substance)
	{

		Transform ret;
		if (Substance.IsInverted(substance))
		{
			ret = substance40Equilateral;
			if (type == Tile.TYPE.ISOSCELES)  ret = substance40Isosceles;
			if (type == Tile.TYPE.SQUARE)     ret = substance40Square;
		}
		else
		{
			ret = substance1Equilateral;
			if (type == Tile.TYPE.ISOSCELES)  ret = substance1Isosceles;
			if (type == Tile.TYPE.SQUARE)     ret = substance1Square;
		}

		return ret;
	}

	/// <summary>
	/// The pool is used only in play mode; outside play mode a plain Instantiate is made and the
	/// tile's Awake is called directly before Launder resets it.
	/// </summary>
	public Tile GetTileOfType(Tile.TYPE type, bool usePool, Substance.Type substance)
	{
		Transform prefab = GetWorkbenchTilePrefab(type);

		Transform clone;
		if (usePool && Application.isPlaying)
			clone = Pool.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		else
			clone = Instantiate(prefab, Vector3.zero, Quaternion.identity) as Transform;

		var tile = clone.GetComponent<Tile>();
		if (!Application.isPlaying)	tile.Awake();
		tile.Launder();
		tile.primIndex = GetPrimIndexFromTileType(type);
		// The first tile of each type fills the mesh cache; later tiles of that type leave it
		// untouched.
		if (tileMeshes[(int)type] == null)
			tileMeshes[(int)type] = new MeshInfo(tile);
		tile.substance = substance;
		
		// The substance is set before the UV correction, which reads the tile's substance.
		tile.CorrectUVsForSubstance();
		return tile;
		
	}

	public Tile GetTileOfType(Tile.TYPE type, bool usePool)
	{
		// Tiles made without a substance get TYPE_NULL.
		return GetTileOfType(type, usePool, Substance.Type.TYPE_NULL);
	}

	//This tries to determine the shape primitive based on the supplied tiles, if its successful it uses known meshes and less rendering memory.
	//if the shape is not successfully determined, "it is rendered from its tiles"
	//opens the possibility for novel shapes and dynamic changes - gelsolin timer mechanics
	
	//in the tilemode the pattern that creates the shape is internal
	//only in tile mode does offset matter which specifies what tile will have its anchorpoint at the players worldcoordinates
	public Shape CreateShape(List<Tile> tiles, Vector3 offset, bool forceFromTiles)
	{
		// An empty list is refused before any pooled object is taken.
		if(tiles.Count <= 0) { Debug.Log("No tiles to convert to a mesh."); return null;	}

		var tShape = PoolInstantiateShape(transform.position, transform.rotation);
		var shape = tShape.GetComponent<Shape>();
		
		// DetectShape returns 0 when the tiles match no known primitive; any other value is a
		// BasicPrimitive number.
		var primitiveIndex = DetectShape(tiles);
		
		// A recognised primitive is rebuilt from its stored mesh through the BasicPrimitive
		// overload. The temporary shape goes back to the pool, but the input tiles are not
		// destroyed on this path.
		if(!forceFromTiles && (primitiveIndex != 0))
		{
			BasicPrimitive basePrimitive = (BasicPrimitive) primitiveIndex;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters["action"] = "SHAPE_DISCOVERED_SAVED";
			parameters["label"] = basePrimitive.ToString();
			Analytics.Event("GAME", parameters);
			
			Debug.Log("Saved Shape Prim Index is " + basePrimitive.ToString());
			PatternsPool.Destroy(tShape.gameObject);
			return CreateShape((BasicPrimitive) primitiveIndex);
		}
		
		// Only after a successful build are the input tiles returned to the pool; on failure the
		// tiles are kept and only the empty shape is released.
		if (shape.CreateFromTiles(tiles.ToArray(), offset))
		{
			foreach (Tile t in tiles)
					PatternsPool.Destroy(t.gameObject);
			return shape;
		}
		else
		{
			Debug.LogError("Could not create Shape from this Tile Set");
			PatternsPool.Destroy(tShape.gameObject);
			return null;
		}
		
	}

	/// <summary>
	/// Returns -1 for null or when the index range is used up. Otherwise it returns the detected
	/// index, which is 0 for an unrecognised shape; in that case the newly assigned number is only
	/// on prim.primIndex.
	/// </summary>
	public int AddShapeToMasterInventory(Prim prim) 
	{
		if (prim == null)
		{
			return -1;
		}

		var shape = prim as Shape;
		
		int shapeIndex = DetectShape(shape.tileInfos);
		if (shapeIndex == 0) //non compactly indexed shape, let's get a new index
		{
			// New indices run from 56 up to 250 inclusive, which allows at most 195 shapes that
			// DetectShape does not recognise. Past that the shape is refused with -1 and is not
			// parented or stored.
			if (nextShapeID > 250) 
			{
				Debug.LogError("Breached the limit of 250 shapes in shape inventory!");  
				return -1;
			}
			
			// Example: the first unrecognised shape gets the value nextShapeID starts with, and
			// the counter then moves up by one; the counter is not reset by
			// RemoveShapesFromMasterInventory.
			prim.primIndex = (byte)(nextShapeID); //assign a shape index
			nextShapeID++;
			masterShapeInventory.Add(prim.transform); //add this shape to the inventory
		}
		else
		{		
			prim.primIndex = (byte)shapeIndex;
			// A recognised primitive already in the list is not stored twice; the incoming object
			// is returned to the pool and the existing entry's index is returned.
			foreach (Transform inventoryshape in masterShapeInventory)		//already in inventory, destroy and don't both adding!
			{
				if (inventoryshape.GetComponent<Prim>().primIndex == prim.primIndex)
				{
					PatternsPool.Destroy(prim.gameObject);
					return shapeIndex;
				}
			}

			if(prim is Shape)
			{
				FixMesh(shapeIndex, prim as Shape);
			}
			
			masterShapeInventory.Add(prim.transform);
		}
		
		if (masterShapeParent == null)
		{
			masterShapeParent = new GameObject("Master Shape Inventory");
		}
		
		prim.gameObject.name = "Primventory "+masterShapeInventory.Count;
		prim.gameObject.transform.parent = masterShapeParent.transform;

		// Inventory entries are kept inactive templates; their mesh is cached by primIndex only if
		// a shared mesh exists.
		prim.gameObject.active = false;
		if (shape.mMeshFilter != null && shape.mMeshFilter.sharedMesh != null)
		{
			MeshInfo mi = new MeshInfo(shape.mMeshFilter.sharedMesh, shape.renderer.bounds);
			shapeMeshes.Add(shape.primIndex, mi);
		}
		return shapeIndex;
	}

	/// <summary>
	/// Only empties the list and the mesh cache; the GameObjects under masterShapeParent are not
	/// destroyed here.
	/// </summary>
	public void RemoveShapesFromMasterInventory()
	{
		masterShapeInventory.Clear();
		shapeMeshes.Clear();
	}

	/// <summary>
	/// Rejects -1 and any index ActionBars already holds, so the same shape is never slotted twice.
	/// </summary>
	public bool AddShapeToInventory(int primdex)
	{
		if (primdex == -1) { Debug.Log("AddShape with illegal primdex -1"); return false;}
		if (ActionBars.instance.HasShape(primdex)) { Debug.Log("adding dupe to inventory bail"); return false; }
		
		ActionBars.instance.LoadShapeIntoFirstQuickSlotAndInventory(primdex);
		return true;
	}

	/// <summary>
	/// Reads one saved bar into the slot positions of the bar field. Pattern items whose index is
	/// not among the loaded player patterns are skipped, so patterns must be loaded before bars.
	/// </summary>
	public IEnumerator LoadInventoryCallback(object retreived)
	{
		InventoryInfoList iil = (InventoryInfoList)retreived;
		if (iil != null && iil.infos != null)
		{
            for (int i = 0; i < iil.infos.Length; ++i)
            {
                if (iil.infos[i].type == (byte)ActionBarItem.ActionBarItemType.PATTERN)
                {
                    if (!PlayerPatternsContainsIndex(iil.infos[i].index))
                    {
                        Debug.Log("failed to create inventory slot because we don't have a pattern "+iil.infos[i].index);
                        continue;
                    }
                }
                
                ActionBarItem item = new ActionBarItem();
                item.itemType = (ActionBarItem.ActionBarItemType)iil.infos[i].type;
                item.indexForType = iil.infos[i].index;
                // The shared val byte means substance for SHAPE and TILE items and anchor face for
                // PATTERN items.
                if (item.itemType == ActionBarItem.ActionBarItemType.SHAPE || item.itemType == ActionBarItem.ActionBarItemType.TILE)
                    item.substance = iil.infos[i].val;
                if (item.itemType == ActionBarItem.ActionBarItemType.PATTERN)
                    item.anchorShapeFace = iil.infos[i].val;
                // For patterns this overwrites the face just read from val; SaveInventoryCallback
                // writes the same face into both fields, so the values agree.
                if (item.itemType == ActionBarItem.ActionBarItemType.SHAPE || item.itemType == ActionBarItem.ActionBarItemType.PATTERN)
                {
                    item.anchorShapeFace = iil.infos[i].anchorShapeFace;
                    item.anchorShapeTwist = iil.infos[i].anchorShapeTwist;
                }
                
                ActionBars.instance.SetItemInSlot(bar, i, item);
            }
        }
		yield return 0;
	}
	
	/// <summary>
	/// The equilateral tile is slotted before anything is read, so it is always present.
	/// </summary>
	void LoadPlayerInventory()
	{
		
		//always give the player the equilateral tile.
		//load it into the first open quickslot
		ActionBars.instance.LoadShapeIntoFirstQuickSlotAndInventory((int)BasicPrimitive.EQUILATERAL); 
		
		// The old PlayerPrefs JSON list is read only when no items_1 file exists, so any bar file
		// saved for bar 1 replaces the legacy path.
		if (!System.IO.File.Exists(PatternsSaveInterface.getFullFileName("items_1")))
		{
			string str = PlayerPrefs.GetString("PlayerShapeInventory" + PatternsSaveInterface.saveName, string.Empty);
			if (!string.IsNullOrEmpty(str))
			{
				LoadShapeInventory(str);
			}
		}

        for (int b = 0; b < ActionBars.NUM_BARS; ++b)
        {
            // The load callback writes into whichever bar this field holds when it runs.
            bar = b;
            if (bar == 3)       // convert old item bar to hotkey only bar
                StartCoroutine(PatternsSaveInterface.instance.RetreiveData("items_" + b, typeof(InventoryInfoList), new PatternsSaveInterface.LoadCallback(LoadInventoryCallback), true));
            else
                StartCoroutine(PatternsSaveInterface.instance.RetreiveData("items_" + b, typeof(InventoryInfoList), new PatternsSaveInterface.LoadCallback(LoadInventoryCallback), false));
        }
	}


	/// <summary>
	/// Shared between the bar save and load loops and their callbacks.
	/// </summary>
	private int bar;
	public void SavePlayerInventory()
	{
        for(int i = 0 ; i < ActionBars.NUM_BARS ; ++i)
        {
            // Must be set before SaveBinaryData so SaveInventoryCallback serialises this bar; bar
            // 3 uses the call without the third argument.
            instance.bar = i;
            if (i == 3)   //dieting item bar cuts save size
                PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(instance.SaveInventoryCallback), "items_" + i);
            else
                PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(instance.SaveInventoryCallback), "items_" + i, false);
        }
	}
	
	/// <summary>
	/// Expects a JSON array of numbers; negative entries are skipped, so "[3,-1,7]" slots shapes 3
	/// and 7 in that order.
	/// </summary>
	private void LoadShapeInventory(string inv) 
	{
		ArrayList list = (ArrayList)MiniJSON.jsonDecode(inv);
		foreach (object it in list)
		{
			int i = System.Convert.ToInt32(it);
			if (i > -1)
			{
				ActionBars.instance.LoadShapeIntoFirstQuickSlotAndInventory(i);
			}
		}
	}
	
	public static void sResetInventory()
	{
		ActionBars.instance.Reset();
	}
	
    // resets instantanous components outside of the item bar
	public void ResetPlayerInventory()
	{
		ActionBars.instance.Reset();
        ResetTiles();
		UpdateHUDWithInventory();
	}
	
	private void AddTileToInventory(Tile.TYPE type)
	{
	    if (masterShapeParent == null)
		    masterShapeParent = new GameObject("Master Shape Inventory");
	
		var tile = GetTileOfType(type, true);
		
		tile.transform.position = this.transform.position;
		tile.transform.rotation = this.transform.rotation;
		var name = "Tile " + type;
		tile.transform.name = name;
		tile.transform.parent = masterShapeParent.transform;
		
		masterShapeInventory.Add(tile.transform);
		Util.SetActive(tile.gameObject, false);
	}
	/// <summary>
	/// Each call appends three more inactive tile objects to masterShapeInventory; nothing removes
	/// earlier ones.
	/// </summary>
	public void ResetTiles()
	{
	    AddTileToInventory(Tile.TYPE.EQUILATERAL);
	    AddTileToInventory(Tile.TYPE.SQUARE);
	    AddTileToInventory(Tile.TYPE.ISOSCELES);
    }
	
	/// <summary>
	/// Builds one InventoryInfo per slot of the current bar; empty slots are stored as type 0.
	/// Indices and values are cast to byte, so anything above 255 wraps.
	/// </summary>
	public object SaveInventoryCallback()
	{
		InventoryInfoList iil = new InventoryInfoList();
		iil.infos = new InventoryInfo[ActionBars.instance.GetBarLength(bar)];
		for (int i = 0; i < iil.infos.Length; ++i)
		{
			InventoryInfo ii = new InventoryInfo();
			ActionBarItem item = ActionBars.instance.GetItemInSlot(bar, i);
			if (item == null)
			{
				ii.type = 0;
			}
			else
			{
				ii.type = (byte)item.itemType;
				ii.index = (byte)item.indexForType;
				if (item.itemType == ActionBarItem.ActionBarItemType.SHAPE || item.itemType == ActionBarItem.ActionBarItemType.TILE)
					ii.val = (byte)item.substance;
				if (item.itemType == ActionBarItem.ActionBarItemType.PATTERN)
					ii.val = (byte)item.anchorShapeFace;
				if (item.itemType == ActionBarItem.ActionBarItemType.SHAPE || item.itemType == ActionBarItem.ActionBarItemType.PATTERN)
				{
					ii.anchorShapeFace = (byte)item.anchorShapeFace;
					ii.anchorShapeTwist = (byte)item.anchorShapeTwist;
				}
			}
			iil.infos[i] = ii;
		}
		
		// Clears the legacy PlayerPrefs list once bar data has been written through this path.
		PlayerPrefs.SetString("PlayerShapeInventory"+PatternsSaveInterface.saveName, string.Empty);

		return iil;
	}
	
	/// <summary>
	/// AddPatternToPlayerInventory may return an existing duplicate's index instead of adding cb;
	/// either way the mesh is rebuilt, the index is slotted, and cb is deactivated.
	/// </summary>
	public void SavePlayerPattern(ConstructBase cb)
	{
		if(null == cb)
			Debug.LogError("Saving pattern with no construct");

		int index = AddPatternToPlayerInventory(cb, -1);
		
		cb.RecreateRenderMesh();

		if(ActionBars.instance.LoadPatternIntoFirstEmptyInventorySlot(index))
		    UpdateHUDWithInventory();

		Util.SetActive(cb.gameObject, false);
	}
	
	public static void sResetPlayerPatterns()
	{
		instance.ResetPlayerPatterns();
	}
	
	/// <summary>
	/// Only Construct entries are destroyed and returned to the pool; other entries are just
	/// dropped when the list is replaced. The cached save infos are also cleared.
	/// </summary>
	public void ResetPlayerPatterns()
	{
		playerPatternInfos = null;
		foreach (ConstructBase cb in playerPatternInventory)
		{
			if (cb != null)
			{
				Construct construct = cb as Construct;
				if (construct != null)
				{
					if (construct.isPattern)
					{
						Debug.Log("destroying pattern!");
					}
					construct.Destroy();
					PatternsPool.Destroy(construct.gameObject);					
				}
			}
		}
		playerPatternInventory.Clear();

		playerPatternInventory = new List<ConstructBase>();
		UpdateHUDWithInventory();
	}
	
	/// <summary>
	/// Accepts only ConstructInfoSnapped01 entries and rebuilds each with its saved myIndex, which
	/// keeps pattern indices stable and advances nextPatternID past them. Loaded patterns are
	/// deactivated after the HUD update.
	/// </summary>
	public IEnumerator LoadPlayerPatternsCallback(object retreived)
	{
		if(masterPatternParent == null)
		    masterPatternParent = new GameObject("Master Pattern Inventory");

		PatternInventoryInfoList cil = (PatternInventoryInfoList)retreived;
		if(cil != null)
		{
			if (cil.infos == null)
			{
				UpdateHUDWithInventory();
				Debug.Log("infos == null ");
				yield break;
			}
			playerPatternInfos = cil.infos;
			for (int i=0; i < playerPatternInfos.Length; i++)
			{
				ConstructInfoSnapped01 snappedInfo = null;
	
				if(playerPatternInfos[i] != null && playerPatternInfos[i].constructInfo != null && playerPatternInfos[i].constructInfo.GetType() == typeof(ConstructInfoSnapped01))
				{
					snappedInfo = (ConstructInfoSnapped01) playerPatternInfos[i].constructInfo;
					Construct c = Construct.ForPattern(snappedInfo);
					// The collider is turned off before the pattern is stored, so inventory
					// templates cannot be hit while hidden.
					c.collider.enabled = false;
					AddPatternToPlayerInventory(c, snappedInfo.myIndex);
					c.ToMesh();
				}
				else
				{
					Debug.Log("UNKNOWN CONSTRUCT TYPE!");
				}
			}
		}
		else
		{
			Debug.Log("FAILED to load player patterns");
		}
		UpdateHUDWithInventory();
		
		if(cil != null)
		{
			for (int i=0; i < playerPatternInventory.Count; i++)
			{
				if(playerPatternInventory[i] == null)
				{
					Debug.Log("patternInventory "+i+" is missing ");
				}
				else
				{
					Util.SetActive(playerPatternInventory[i].gameObject, false);					
				}
			}			
		}
	}
		
	public IEnumerator LoadPlayerPatterns()
	{
		yield return StartCoroutine(PatternsSaveInterface.instance.RetreiveData("patterns", typeof(PatternInventoryInfoList), new PatternsSaveInterface.LoadCallback(LoadPlayerPatternsCallback)));
	}
	
	public void SavePlayerPatterns()
	{
		PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(SavePlayerPatternsCallback), "patterns", false);
	}
	
	private PatternInventoryInfo[] playerPatternInfos;
	/// <summary>
	/// Produces one info per inventory entry, so saved positions match the list. Null or
	/// non-Construct entries leave an empty info, and each Construct stores its patternIndex as
	/// myIndex for reload.
	/// </summary>
	public object SavePlayerPatternsCallback()
	{
		var cbs = playerPatternInventory;
		int number_of_construct_infos = cbs.Count;

		playerPatternInfos = new PatternInventoryInfo[number_of_construct_infos];
		for(int i = 0; i < playerPatternInfos.Length; ++i)
		{
			playerPatternInfos[i] = new PatternInventoryInfo();
			
			if(cbs[i] == null)
			{
				if (playerPatternInfos[i].constructInfo != null)
					playerPatternInfos[i].constructInfo.numShapes = 0;
			}
			else if(cbs[i] is Construct)
			{
				var construct = cbs[i] as Construct;
				playerPatternInfos[i].constructInfo = construct.ConstructToInfoWithConstructConnection();
				playerPatternInfos[i].constructInfo.myIndex = construct.patternIndex;
				construct.ResetScaling();
			}
			else 
			{
				Debug.Log("Unknown Construct type. Are you trying to save a Cluster during play-mode!?");
			}
		}

		return new PatternInventoryInfoList()
		{
			infos = playerPatternInfos
		};
	}

	//new pattern/cluster loadout prototype.
	public IEnumerator LoadPlayerClustersCallback(object retreived)
	{
		ClusterInventoryInfoList cil = (ClusterInventoryInfoList)retreived;
		if (cil != null)
		{
			if (cil.infos == null)
			{
				UpdateHUDWithInventory();
				Debug.Log("infos == null ");
				yield break;
			}
			ClusterInventoryInfo[] playerClusterInfos = cil.infos;
			for (int i = 0; i < playerClusterInfos.Length; i++)
			{
				ClusterInfo01 clusterInfo = null;
	
				if (playerClusterInfos[i].clusterInfo.GetType() == typeof(ClusterInfo01))
				{
					clusterInfo = playerClusterInfos[i].clusterInfo;
				}
				else
				{
					Debug.Log("UNKNOWN CLUSTER TYPE!");
				}
				
				Cluster cluster = null;
				if (clusterInfo != null)
				{
					cluster = Cluster.FromClusterInfo(clusterInfo, Vector3.zero, Quaternion.identity, false, true);
					cluster.RecreateRenderMesh();
					cluster.collider.enabled = false;
					AddPatternToPlayerInventory(cluster, clusterInfo.myIndex);
				}
			}
		}
		else
		{
			Debug.Log("FAILED to load player patterns");
		}
		UpdateHUDWithInventory();
		
		if (cil != null)
		{
			for (int i = 0; i < playerPatternInventory.Count; i++)
			{
				if (playerPatternInventory[i] == null)
				{
					Debug.Log("patternInventory "+i+" is missing ");
				}
				else
				{
					Util.SetActive(playerPatternInventory[i].gameObject, false);					
				}
			}			
		}
	}
	
	public IEnumerator LoadPlayerClusters()
	{
		yield return StartCoroutine(PatternsSaveInterface.instance.RetreiveData("clusters", typeof(ClusterInventoryInfoList), new PatternsSaveInterface.LoadCallback(LoadPlayerClustersCallback)));
	}
	
	public void SavePlayerClusters()
	{
		PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(SavePlayerClustersCallback), "clusters", false);
	}

	/// <summary>
	/// Unlike the pattern save, only Cluster entries are written, so positions in the saved array
	/// do not match list positions; each keeps its patternIndex as myIndex.
	/// </summary>
	public object SavePlayerClustersCallback()
	{
		var cbs = playerPatternInventory;
		List<ClusterInventoryInfo> infos = new List<ClusterInventoryInfo>();
		Debug.Log("save player clusters -- "+playerPatternInventory.Count+" for "+PatternsSaveInterface.getFileName("clusters"));
		for (int i=0; i < cbs.Count; i++)
		{
			if(cbs[i] != null && cbs[i] is Cluster) 
			{
				var cluster = (Cluster)cbs[i];
				ClusterInventoryInfo info = new ClusterInventoryInfo();
				info.clusterInfo = cluster.ToClusterInfo();
				info.clusterInfo.myIndex = cluster.patternIndex;
				infos.Add(info);
			}
		}
		return new ClusterInventoryInfoList()
		{
			infos = infos.ToArray()
		};
	}

	/// <summary>
	/// Linear search by patternIndex over the player pattern list.
	/// </summary>
	private bool PlayerPatternsContainsIndex(int index)
	{
		foreach (ConstructBase cb in playerPatternInventory)
		{
			if (cb.patternIndex == index)
				return true;
		}
		return false;
	}

	private PatternInventoryInfo[] scenePatternInfos;
	/// <summary>
	/// Mirrors SavePlayerPatternsCallback for the scene list but does not store myIndex, so scene
	/// patterns keep no index in the saved data.
	/// </summary>
	public object SaveScenePatternsCallback()
	{
		var cbs = scenePatternInventory;
		int number_of_construct_infos = cbs.Count;
		
		scenePatternInfos = new PatternInventoryInfo[number_of_construct_infos];
		for(int i = 0; i < scenePatternInfos.Length; ++i)
		{
			scenePatternInfos[i] = new PatternInventoryInfo();

			if(cbs[i] == null)
			{
				if (scenePatternInfos[i].constructInfo != null)
					scenePatternInfos[i].constructInfo.numShapes = 0;
			}
			else if(cbs[i] is Construct)
			{
				var construct = cbs[i] as Construct;
				scenePatternInfos[i].constructInfo = construct.ConstructToInfoWithConstructConnection();
				construct.ResetScaling();
			}
			else 
			{
				Debug.Log("Unknown Construct type. Are you trying to save a Cluster during play-mode!?");
			}
		}
		
		return new PatternInventoryInfoList()
		{
			infos = scenePatternInfos
		};
	}
	
	public void SaveScenePatterns()
	{
		PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(SaveScenePatternsCallback), "instanced_patterns", false);
	}

	/// <summary>
	/// Example: with assignedIndex -1 and nextPatternID 5, a new pattern gets index 5 and the
	/// counter becomes 6; loading index 9 while the counter is 6 raises it to 10.
	/// </summary>
	public int AddPatternToPlayerInventory(ConstructBase constructBase, int assignedIndex)
	{
		int index = assignedIndex;

		//no longer guaranteed to have patternIndex available at this stage, funcions could be clusters or constructions.
		if(constructBase is Construct)
		{
			Construct construct = constructBase as Construct;
			// Only Constructs are checked for duplicates; the loop does not stop, so the last
			// equal entry's index wins.
			foreach(ConstructBase cb in playerPatternInventory)
			{
				if(cb is Construct)
				{
					Construct otherc = cb as Construct;
					if(otherc.SimpleEquals(construct))
					{
						Debug.Log(constructBase + " not added to player Inventory because dupe " +index);
						index = otherc.patternIndex;
					}
				}
			}
		}

		// A duplicate is neither added nor destroyed here and the existing index is returned,
		// unless that index happens to equal assignedIndex, in which case the object is still
		// added.
		if(index == assignedIndex)
		{
			constructBase.isPattern = true;

			if(assignedIndex < 0)
			{
				Debug.Log("AddPatternToPlayerInventory "+instance.nextPatternID);
				index = constructBase.patternIndex = instance.nextPatternID;
				instance.nextPatternID ++;
			}
			else
			{
				index = constructBase.patternIndex = assignedIndex;
				instance.nextPatternID = Mathf.Max(instance.nextPatternID, constructBase.patternIndex + 1);
			}

			constructBase.transform.parent = masterPatternParent.transform;
			playerPatternInventory.Add(constructBase);
		}

		return index;
	}
	
	/// <summary>
	/// Substances are kept in art edit mode and cleared only outside it.
	/// </summary>
	public static void sResetSubstances()
	{
		if (!WorldEditManager.instance.inArtEditMode)
			instance.ClearPlayerSubstanceInventory();
	}

	/// <summary>
	/// Reads the count at the slot Substance.Index gives for this type.
	/// </summary>
	internal int PlayerSubstanceAmount(Substance.Type substance)
	{
		return playerSubstanceInventory.amount[Substance.Index(substance)];
	}

	internal void ClearPlayerSubstanceInventory()
	{
		playerSubstanceInventory.ResetAmounts(0);
		UIInGameHud.instance.UpdateSubstanceCounter();
	}

	internal void SavePlayerSubstanceInventory()
	{
		PatternsSaveInterface.instance.SaveBinaryData(new PatternsSaveInterface.SaveCallback(SavePlayerSubstanceInventoryCallback), "substances");
	}

	//is called as a callback when we save our player's inventory, e.g. during SaveAll()
	private object SavePlayerSubstanceInventoryCallback()
	{
		return new MaterialInventory(){inventory = playerSubstanceInventory.amount};
	}

	/// <summary>
	/// Reads the current "substances" file when it exists, otherwise tries the older "inventory"
	/// data; both paths use the same load callback.
	/// </summary>
	internal void LoadPlayerSubstanceInventory()
	{
		if (PatternsSaveInterface.instance.Exists("substances", true))
		{
			StartCoroutine(PatternsSaveInterface.instance.RetreiveData("substances", typeof(MaterialInventoryBase), new PatternsSaveInterface.LoadCallback(LoadPlayerSubstanceInventoryCallback), true));
		}
		else
		{
			StartCoroutine(PatternsSaveInterface.instance.AttemptRetrieveOldData("inventory", typeof(MaterialInventoryBase), new PatternsSaveInterface.LoadCallback(LoadPlayerSubstanceInventoryCallback)));
		}
	}
}
