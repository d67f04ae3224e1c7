/*
 * Runs the in-game HUD: the camera, menu, substance, inventory, unequip and repeat buttons, plus a
 * row of quick slots that show small 3D icons of the shapes, tiles and patterns held in the quick
 * action bar. OnEnable starts a coroutine that waits for MasterObject and GUIInitializer, then
 * wires the buttons and refreshes the counters; Start wires the quick slots separately. Clicking a
 * slot equips or unequips its item on the active bench, while drags move items between slots
 * through ActionBars using the shared fields draggedItem, swappedShapeButton and draggedShape.
 * Hovering a slot spins its icon in a coroutine, and each slot's counter comes from the player's
 * stock of the active build substance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIInGameHud : MonoBehaviour
{
    /// <summary>
    /// Read through DisabledSingleton every time it is accessed, not stored on this class.
    /// </summary>
    public static UIInGameHud instance { get { return DisabledSingleton<UIInGameHud>.instance; } }

    public MUIButton cameraButton;
    public MUIButton menuButton;
    public MUIButton repeatButton;   // this is the button next to the menu button that you will click to do a quickslot action like rotate or add
    public MUIButton substanceButton;
    public MUIButton unequipButton;
    public GameObject SubstanceLoc;
    public GameObject SubstancePrefab;
    /// <summary>
    /// Both arrays stay null until InitRoutine replaces them with nine zeroed entries, and this
    /// happens again on every enable.
    /// </summary>
    int[] currentSubstanceCollectionPos = null;
    int[] currentSubstanceCollectionNeg = null;

    public MUIButton inventoryButton;
    public MUIButton[] quickSlot;
    /// <summary>
    /// Holds one cached MeshFilter per quick slot, taken from each slot's "PrimitiveMesh" child in
    /// SetUpQuickSlots. LoadPrimIntoSlot and LoadPatternIntoSlot index it by slot, so Start must
    /// have run before either is called.
    /// </summary>
    MeshFilter[] primitiveMeshes;
    
    /// <summary>
    /// Set when a drag begins or by SetDraggedItem, and cleared by ResetDraggedShape, by both
    /// ToggleInventory overloads, by CreateQuickSlot and by MouseOverShape.
    /// </summary>
    internal ActionBarItem draggedItem = null;

    [HideInInspector]
    public MUIElement swappedShapeButton = null;
    /// <summary>
    /// While this is non-null, Update pins it to the mouse every frame; originalMeshPosition is the
    /// world position it is returned to.
    /// </summary>
    Transform draggedShape = null;
    Vector3 originalMeshPosition = Vector3.zero;
	/// <summary>
	/// Spawned once over slot newestItemIndex the next time that slot is loaded. LoadPrimIntoSlot
	/// then resets newestItemIndex to -1, so the effect does not repeat.
	/// </summary>
	public Transform newShapeEffect = null;
	[HideInInspector]
	public int newestItemIndex = -1;

    public MUIButton[] substanceButtons;
    List<MUIButton> SubstanceButtons = new List<MUIButton>(); 

    /// <summary>
    /// Maps each substance button index to a substance type. GetButtonWithSubstance and
    /// UpdateSubstanceCounter loop over substanceButtons.Length but index this array, so
    /// substanceButtons must have no more than eight entries.
    /// </summary>
    Substance.Type[] buttonSubstances = new Substance.Type[8];

    private int activeDialog = 0;

    void Start()
    {
		// Runs once per object, whereas OnEnable's setup repeats on every enable.
		SetUpQuickSlots();
	}

    void OnEnable()
    {
        // Because this runs on every enable, the click callbacks are registered again and the
        // substance arrays are rebuilt each time the HUD is shown.
        StartCoroutine(InitRoutine());
    }

    private IEnumerator InitRoutine()
    {
        // gotta have the master object initialized before anything else so that the icons, the help text, etc are ready.
        while (!MasterObject.initialized)
        {
            // Logs once per frame for as long as the wait lasts.
            Debug.Log("!MasterObject.initialized");
            // Yielding 0 resumes the coroutine on the next frame.
            yield return 0;
        }

        while (!GUIInitializer.instance.areListsInitialized)
        {
            yield return 0;
        }
        currentSubstanceCollectionPos = new int[9];
        currentSubstanceCollectionNeg = new int[9];

        for (int i = 0; i < 9; i++)
        {
            currentSubstanceCollectionPos[i] = 0;
            currentSubstanceCollectionNeg[i] = 0;
        }

        cameraButton.SetClickCallback(new MUICallback(CameraModeClicked));
        // The camera button is hidden right after it is wired; EnableGear(true) can show it again
        // later.
        Util.SetActive(cameraButton.gameObject, false);
        menuButton.SetClickCallback(new MUICallback(ToggleMenu));
        substanceButton.SetClickCallback(new MUICallback(ToggleSubstance));
        repeatButton.SetClickCallback(new MUICallback(OnBtnQuickClicked));
                
        
        // Destroys any existing substance buttons before the counters refresh.
        // UpdateSubstanceCounter then skips the resulting null entries through its null check.
        SubstanceButtonSetUp( );
        UpdateSubstanceCounter( );
        UpdateQuickslotCounters();
        
        inventoryButton.SetClickCallback(new MUICallback(ToggleInventory));
        unequipButton.SetClickCallback(new MUICallback(UnequipClicked));

    }

    void ToggleMenu(MUIElement elem)
    {
        // Flips the main menu's active state using the legacy GameObject.active flag.
        Util.SetActive(UIMainMenu.instance.gameObject, !UIMainMenu.instance.gameObject.active);
    }

    void ToggleSubstance(MUIElement elem)
    {
        UISubstanceScreen.ToggleDisplay();
    }

    /// <summary>
    /// Linear search that returns the first button whose mapped substance matches. It returns null
    /// when nothing matches, and also when the matching entry has been destroyed and nulled.
    /// </summary>
    public MUIButton GetButtonWithSubstance(Substance.Type substance)
    {        
            for (int i = 0; i < substanceButtons.Length; i++)
            {
                if (buttonSubstances[i] == substance)
                {                    
                    return substanceButtons[i];
                }
            }
        return null;
    }

    /// <summary>
    /// Returns the first button index whose mapped substance has this integer value, and 0 when
    /// none match, so "not found" looks the same as button 0. For example, if substance 5 sits on
    /// button 3, the result is 3.
    /// </summary>
    public int GetButtonIndexFromSubstanceIndex(int substanceIndex)
    {
        int retValue = 0;
        for (int i = 0; i < 8; i++)
        {
            if ((int)buttonSubstances[i] == substanceIndex)
            {
                retValue = i;
                break;
            }
        }
        return retValue;
    }

    public Substance.Type GetSubstanceOnButton(int buttonIndex)
    {
        return buttonSubstances[buttonIndex];
    }

    /// <summary>
    /// Resolves the name with Substance.ByName, then goes through the typed overload.
    /// </summary>
    public void SetSubstanceOnButton(int buttonIndex, string substanceName)
    {
        Substance.Type substance = Substance.ByName(substanceName);
        SetSubstanceOnButton(buttonIndex, substance);
    }

    /// <summary>
    /// Writes the substance name into the button's "SubstanceCounter" placeholder, records the
    /// mapping, re-UVs the "SubstanceMesh" child and refreshes the counts. If the button entry is
    /// null, which SubstanceButtonSetUp leaves for every entry, nothing is done at all, not even
    /// recording the mapping.
    /// </summary>
    public void SetSubstanceOnButton(int buttonIndex, Substance.Type substance)
    {
        MUIButton button = substanceButtons[buttonIndex];

        if (button != null)
        {
            var btnReplacements = new Dictionary<string, object>();
            btnReplacements["SubstanceCounter"] = Substance.Name(substance);
            Util.DoReplacements(button.transform, btnReplacements);

            buttonSubstances[buttonIndex] = substance;

            Transform mesh = button.transform.FindChild("SubstanceMesh");
            Substance.SetMainTexUVs(mesh.renderer.material, substance);
            UpdateSubstanceCounter();
        }
    }

    /// <summary>
    /// Destroys each existing button's GameObject and nulls its entry, so a second call finds
    /// nothing left to destroy.
    /// </summary>
    public void SubstanceButtonSetUp( )
    {
		for( int i=0; i<substanceButtons.Length; ++i ) {
			if( substanceButtons[i] != null ) {
				Object.Destroy( substanceButtons[i].gameObject );
				substanceButtons[i] = null;
			}
		}
    }

    public void EnableSubstanceButtons(bool enable)
    {
    }

    public void EnableSubstanceCount(bool enable)
    {

    }

    /// <summary>
    /// Hides or shows the six fixed buttons, unlike EnableButtons, which keeps them visible and
    /// only disables them.
    /// </summary>
    public void EnableGear(bool enable)
    {
        Util.SetActive(repeatButton.gameObject, enable);
        Util.SetActive(menuButton.gameObject, enable);
        Util.SetActive(cameraButton.gameObject, enable);
        Util.SetActive(substanceButton.gameObject, enable);
        Util.SetActive(inventoryButton.gameObject, enable);
        Util.SetActive(unequipButton.gameObject, enable);        
    }

    public void EnterCharacterWorkBench()
    {
        EnableSubstanceButtons(false);
        EnableSubstanceCount(false);
        EnableGear(false);
    }

    /// <summary>
    /// This is the only bench entry here that shows the quick slots again after
    /// EnterConstructionWorkBench hid them.
    /// </summary>
    public void EnterWorldWorkBench()
    {
        EnableSubstanceButtons(true);
        EnableSubstanceCount(true);
        EnableGear(true);
        foreach(MUIButton qs in quickSlot){
            Util.SetActive(qs.gameObject, true);
        }
    }

    public void ExitWorldWorkBench()
    {
    }

    public void EnterPrimitiveWorkBench()
    {
        EnableSubstanceButtons(false);
        EnableSubstanceCount(false);
        EnableGear(false);
    }

    /// <summary>
    /// Hides the gear and the quick slots but leaves the substance buttons untouched.
    /// </summary>
    public void EnterConstructionWorkBench()
    {
        EnableGear(false);
        foreach(MUIButton qs in quickSlot){
            Util.SetActive(qs.gameObject, false);
        }
    }

    void UnequipClicked(MUIElement elem)
    {
		Debug.Log( "UnequipClicked" );
        // The world bench is the fallback; when the dude exists, his current bench takes over.
        // QuickSlotCallback and WaitAndLoadBench pick the bench the same way.
        WorkBench activeBench = WorldConstructionBench.instance;
        if (GameManager.instance.dude != null)
        {
            activeBench = GameManager.instance.dude.currentBench;
        }
        activeBench.equippedItem = null;
        UpdateQuickslotCounters();
    }

    void OnBtnQuickClicked(MUIElement elem)
    {
        // Assumes the dude exists, since there is no null check. This only raises the flag;
        // nothing in this class clears it.
        GameManager.instance.dude.currentBench.quickClicked = true;
    }

    void OnBtnRotatePrim(MUIElement elem)
    {
    }

    /// <summary>
    /// Toggles between SURVEY and ACTION; any other mode is left as it is. camSlideScale is reset
    /// to 1 in every case.
    /// </summary>
    void CameraModeClicked(MUIElement elem)
    {
        ExplorationCamera cam = GameManager.instance.dude.cam;
        if (cam.mode == ExplorationCamera.CameraMode.SURVEY)
        {
            cam.mode = ExplorationCamera.CameraMode.ACTION;
        }
        else if (cam.mode == ExplorationCamera.CameraMode.ACTION)
        {
            cam.mode = ExplorationCamera.CameraMode.SURVEY;
        }
        cam.camSlideScale = 1.0f;
    }

    public void UpdateSubstanceCounter()
    {
        // disable substance counter until the dude exists
        if (GameManager.instance.dude == null)
        {
            UpdateQuickslotCounters();
            return;
        }

        // For each button, writes the player's current amount of the mapped substance into its
        // "SubstanceName" placeholder. Entries mapped to COUNT get no text, and null buttons are
        // skipped.
        for( int i=0; i<substanceButtons.Length; ++i ) {
            int substanceIndex = Substance.Index( buttonSubstances[i] );

			if (substanceIndex != (int)Substance.Type.COUNT)
			{
				var replacements = new Dictionary<string, object>();
				replacements["SubstanceName"] = PrimManager.instance.playerSubstanceInventory.amount[substanceIndex].ToString();
				if( substanceButtons[i] != null ) {
					Util.DoReplacements( substanceButtons[i].transform, replacements );
				}
			}
        }
        UpdateQuickslotCounters();
    }

    #region STATUS BAR
    /// <summary>
    /// Forwards the signed change: diff 3 with dir -1 sends -3 to the substance screen.
    /// </summary>
    public void BlingSubstance(int substanceIndex, int diff, int dir)
    {
        UISubstanceScreen.instance.UpdateSubstanceCount((Substance.Type)substanceIndex, diff * dir);
    }
    public void BlongSubstance(int substanceIndex)
    {
    }

    void OnSubstanceClicked(MUIElement elem)
    {
        MUIButton clickedButton = (MUIButton)elem;
        // customData must hold a boxed int index into buttonSubstances; any other type fails this
        // cast.
        int index = (int)clickedButton.customData;

        Substance.Type substance = buttonSubstances[index];
        // Only substances valid for building become the active build substance. Otherwise the
        // selection stays as it was and an error is logged, but the counters and other buttons are
        // still updated below.
        if (Substance.IsValidForBuilding(substance))
        {
            WorldConstructionBench.instance.activeBuildSubstance = substance;
        }
        else
        {
            Debug.LogError("Not for building? " + substance + " at index " + index);
        }
        UpdateQuickslotCounters();        
        
        // turn off all of the others.
        foreach (MUIButton button in substanceButtons)
        {
            if (button != (MUIButton)elem)
                button.SetOn(false);
        }
    }

    /// <summary>
    /// Finds the active build substance among the eight mapped entries, steps one forward or back,
    /// and wraps around. For example, forward from 7 gives 0 and back from 0 gives 7. If the active
    /// substance is not mapped, the search starts at 0, so forward selects 1 and back selects 7.
    /// </summary>
    public void IncrementSubstanceSelected(bool forward)
    {
        int index = 0;
        for(int i=0; i<buttonSubstances.Length; i++) 
        {
            if( buttonSubstances[i] == WorldConstructionBench.instance.activeBuildSubstance ) 
            {
                index = i;
                break;
            }
        }
        index = index + (forward ? 1 : -1);
        if (index >= buttonSubstances.Length)
        {
            index = 0;
        }
        else if (index < 0)
        {
            index = buttonSubstances.Length-1;
        }
        WorldConstructionBench.instance.activeBuildSubstance = buttonSubstances[index];
        UpdateQuickslotCounters();
    }
   
    #endregion
    void Update()
    {
        // Keeps a dragged quick slot icon under the cursor every frame until ResetDraggedShape
        // clears it.
        if (draggedShape != null) UIMousePointer.instance.AnchorToMouse(draggedShape, 0, 0);
    }

    /// <summary>
    /// The parameterless overload is for code callers, and the MUIElement overload is the click
    /// callback; both also drop any drag in progress.
    /// </summary>
    public void ToggleInventory()
    {
        Util.SetActive(UIInventoryScreen.instance.gameObject, !UIInventoryScreen.instance.gameObject.active, false);
        draggedItem = null;
        swappedShapeButton = null;
    }

    public void ToggleInventory(MUIElement elem)
    {
        Util.SetActive(UIInventoryScreen.instance.gameObject, !UIInventoryScreen.instance.gameObject.active, false);
        draggedItem = null;
        swappedShapeButton = null;
    }

    #region PROCESSING SHAPES FOR QUICKSLOTS
    /// <summary>
    /// The target icon size used for the scale and offset of every prim icon in LoadPrimIntoSlot.
    /// </summary>
    public float slotBoundingRadius = 0.33f;
    /// <summary>
    /// Registers six callbacks per slot and tags each slot with customData "quickslot" plus its
    /// index; ActivateQuickSlot parses that index back from the text after the nine-character
    /// prefix. It also caches each slot's mesh filter and clears the mesh so every slot starts
    /// empty.
    /// </summary>
    void SetUpQuickSlots()
    {
		primitiveMeshes = new MeshFilter[quickSlot.Length];
        for (int q = 0; q < quickSlot.Length; q++)
        {
            quickSlot[q].SetClickCallback(new MUICallback(QuickSlotCallback));
            quickSlot[q].SetDoubleClickCallback(new MUICallback(QuickSlotDoubleClickCallback));
            quickSlot[q].SetMouseOverCallback(new MUIMouseOverCallback(MouseOverShape));
            quickSlot[q].SetMouseLeaveCallback(new MUIMouseLeaveCallback(MouseLeaveShape));
            quickSlot[q].SetDragBeginCallback(new MUIDragBeginCallback(BeginDragPrimitiveCallback));
            quickSlot[q].SetDragEndCallback(new MUIDragEndCallback(EndDragPrimitiveCallback));
            quickSlot[q].SetCustomData("quickslot" + q.ToString());
            primitiveMeshes[q] = quickSlot[q].transform.Find("PrimitiveMesh").GetComponent<MeshFilter>();
            primitiveMeshes[q].mesh.Clear();
        }
    }
    /// <summary>
    /// Clears every slot's icon mesh, looking each child up again instead of using primitiveMeshes.
    /// </summary>
    public void ResetQuickSlots()
    {
        for (int q = 0; q < quickSlot.Length; q++)
        {
            MeshFilter mf = quickSlot[q].transform.Find("PrimitiveMesh").GetComponent<MeshFilter>();
            mf.mesh.Clear();
        }
    }

    void QuickSlotCallback(MUIElement elem)
    {
        ActionBarItem item = ActionBars.instance.GetItemFromQuickSlot(elem);
        WorkBench activeBench = WorldConstructionBench.instance;
        
        if (GameManager.instance.dude != null)
        {
            activeBench = GameManager.instance.dude.currentBench;
        }
        // Clicking a slot whose item matches the equipped one by type and indexForType unequips
        // it; any other click equips the slot's item. Because matching is by value, two slots
        // holding the same shape count as the same item.
        if (activeBench.equippedItem != null && activeBench.equippedItem.itemType == item.itemType && activeBench.equippedItem.indexForType == item.indexForType)
        {
            activeBench.equippedItem = null;
        }
        else
        {
            activeBench.equippedItem = item;            
        }
        UpdateQuickslotCounters();                
    }

    void QuickSlotDoubleClickCallback(MUIElement elem)
    {
        // Clearing the hover here and the world bench's equipped item on the next line lets a
        // running SelectQuickslot loop end, which resets the icon before the bench loads.
        MouseLeaveShape(elem);
        WorldConstructionBench.instance.equippedItem = null;
        
        ActionBarItem item = ActionBars.instance.GetItemFromQuickSlot(elem);
        // Shape items go no further until the inventory screen reports that it is ready for the
        // pattern editor.
        if (item.itemType == ActionBarItem.ActionBarItemType.SHAPE && UIInventoryScreen.instance.weAreReadyForPatternEditor == false) return;
        StartCoroutine(WaitAndLoadBench(item));
    }

    /// <summary>
    /// Double clicking on a quick slot shape should enable the tile bench or shape bench.
    /// However, we should wait until the tile gets set up so that we can have a durable UV before transfering to the quick slot.
    /// This is a coroutine so that we don't get some kind of stutter when we first switch to the shape bench
    /// because everything's initializing.
    /// </summary>
    IEnumerator  WaitAndLoadBench(ActionBarItem item)
    {
        // Waits until the end of the frame before switching benches; see the summary above.
        yield return new WaitForEndOfFrame();    
        
        if (item.itemType == ActionBarItem.ActionBarItemType.TILE)
        {
            GameManager.instance.TriggerShapeBench();
        }
        if (item.itemType == ActionBarItem.ActionBarItemType.SHAPE)
        {            
            GameManager.instance.TriggerPatternBench(item);
        }
        // The bench is resolved after the switch, so it is the dude's bench as left by the Trigger
        // call whose equipped item gets cleared.
        WorkBench activeBench = WorldConstructionBench.instance;
        if (GameManager.instance.dude != null)
        {
            activeBench = GameManager.instance.dude.currentBench;
        }
        activeBench.equippedItem = null;
    }

    void LoadPrimIntoSlot(int slotIndex, int newShapeIndex)
    {
        MeshFilter primitiveMesh = primitiveMeshes[slotIndex];
        // The mesh is cleared and shadows are turned off first, so an index of 0 leaves an empty
        // slot with no shadow settings carried over.
        primitiveMesh.mesh.Clear();
        primitiveMesh.renderer.castShadows = false;    // make sure is off so shape doesn't affect AO
        primitiveMesh.renderer.receiveShadows = false;

        if (newShapeIndex != 0)
        {
            primitiveMesh.transform.rotation = Quaternion.identity;
			Prim prim = null;
			bool destroyOnExit = false;
            // Indices at or above EQUILATERAL are tiles. Each tile is fetched for the active build
            // substance, given a fixed orientation and a scale of slotBoundingRadius times 1.5
            // (0.495 at the default 0.33), and returned to the Pool once the slot is set.
            if (newShapeIndex >= (int)PrimManager.BasicPrimitive.EQUILATERAL)
            {                
                prim = PrimManager.instance.GetTileOfType( PrimManager.GetTileTypeFromPrimIndex( (byte)newShapeIndex ), true, WorldConstructionBench.instance.activeBuildSubstance );
				
				destroyOnExit = true;
                ((Tile)prim).SetUVsForMasterMaterial(Substance.Type.TYPE_62);
                primitiveMesh.transform.forward = (Vector3.up - Vector3.forward * 0.25f).normalized;                
                primitiveMesh.transform.up = (-Vector3.forward + Vector3.right).normalized;                
                // Offsets the icon by the tile's center relative to its pivot, scaled by
                // slotBoundingRadius, then moves it back by the radius and left by 0.1.
                primitiveMesh.transform.localPosition = -(prim.GetCenter() - prim.transform.position) * slotBoundingRadius - Vector3.forward * slotBoundingRadius - Vector3.right * 0.1f;

                primitiveMesh.renderer.sharedMaterial = prim.baseMat;
                primitiveMesh.transform.localScale = Vector3.one * slotBoundingRadius * 1.5f;

            }
            else
            {                
				// Shape indices come from templates; a missing template logs an error and leaves
				// the slot empty.
				prim = PrimManager.instance.GetPrimTemplate (newShapeIndex);

				if( prim == null ) {
					Debug.LogError ("we don't have shape " + newShapeIndex);
					return;
				}

				// Put in line with how it gets rotated when added to the world.
				primitiveMesh.transform.forward = (Vector3.forward + Vector3.right).normalized;
                primitiveMesh.transform.up = ( Vector3.up - Vector3.forward ).normalized;
				// Keep the scale consistent. Basic shapes vary a lot but tiles should always be the same.
				float scale = 1f;

				Vector3 iconCenter = prim.GetCenter();
				float boundingRadius = prim.GetBoundingRadiusSqr( iconCenter - primitiveMesh.transform.up * slotBoundingRadius);
				boundingRadius = Mathf.Sqrt( boundingRadius );

				if( boundingRadius > 1 ) {
					scale = (1/boundingRadius)*slotBoundingRadius;
				} else {
					scale = slotBoundingRadius;
				}

                Vector3 primOffset = Vector3.zero;
                primOffset.y -= slotBoundingRadius / 2;

                primitiveMesh.transform.localPosition = primOffset;
                primitiveMesh.transform.localScale = Vector3.one * scale;
            }

            MeshFilter mf = null;
            if (prim == null)
            {
                return;
            }

            // Tiles supply their mesh through GetMeshFilter, while shapes expose mMeshFilter
            // directly.
            if (newShapeIndex >= (int)PrimManager.BasicPrimitive.EQUILATERAL)
            {
                mf = prim.GetMeshFilter();
            }
            else
            {
                mf = ((Shape)prim).mMeshFilter;
            }
            primitiveMesh.mesh = mf.mesh;

            if (newShapeIndex < (int)PrimManager.BasicPrimitive.EQUILATERAL)
            {
                primitiveMesh.renderer.sharedMaterial = PrimManager.instance.uberMaterial;

				Vector3 iconCenter = prim.GetCenter();
				float boundingRadius = prim.GetBoundingRadiusSqr( iconCenter );
				boundingRadius = Mathf.Sqrt( boundingRadius );
				// Shrinks the icon to the slot radius: a bounding radius of 2 gives 0.33/2 =
				// 0.165. A radius below 1 keeps the scale at 0.33, so small shapes are never
				// enlarged.
				float scale = slotBoundingRadius/boundingRadius;

				if( boundingRadius < 1 ) {
					scale = slotBoundingRadius;
				}

				// why are we setting up a bounding box after we've already calculated scale and offset???
				Vector3 min,max;
				prim.GetBoundingBox( prim.transform.worldToLocalMatrix, out min, out max );

				// Lifts shapes that are shorter than their bounding radius. A height of 1 against
				// a radius of 2 at scale 0.165 raises the icon by 0.165; if the height reaches the
				// radius, there is no lift.
				float len = max.y - min.y;
				if( len < boundingRadius ) {
					len = (boundingRadius - len) * scale;
				} else {
					len = 0f;
				}
                
                primitiveMesh.transform.localScale = Vector3.one * scale;
                primitiveMesh.transform.localPosition = (prim.transform.position - prim.GetCenter()) * scale;                
                primitiveMesh.transform.localPosition -= Vector3.forward * scale;
                primitiveMesh.transform.localPosition += Vector3.up * len;
            }
			// The effect plays only when the loaded slot is the newest one, a prefab is set, and
			// the HUD is active. It is parented to the icon, given layer 8 along with its GodRays
			// children, and destroyed after its particle startLifetime.
			if (slotIndex == newestItemIndex
			    && newShapeEffect != null
			    && gameObject.active) {
                Transform t = Pool.Instantiate(newShapeEffect, Vector3.zero, Quaternion.identity).transform;
                t.transform.parent = primitiveMesh.transform;
                t.localPosition = Vector3.forward;
                t.gameObject.layer = 8;

                t.FindChild("GodRays").gameObject.layer = 8;
                t.FindChild("GodRays/GodRays_B").gameObject.layer = 8;

                t.GetComponentInChildren<ParticleSystem>().startSize = 0.5f;
                float lifetime = t.GetComponentInChildren<ParticleSystem>().startLifetime;
				Destroy(t.gameObject, lifetime);
				newestItemIndex = -1;
			}

			if( destroyOnExit ) { // only do this for tiles.
				Pool.Destroy( prim.gameObject );
			}
		}
	}

	/// <summary>
	/// Briefly activates the pattern at unit scale so it can rebuild its render mesh, copies that
	/// mesh into the slot, then deactivates the pattern again. Index 0 just leaves the slot
	/// cleared.
	/// </summary>
	void LoadPatternIntoSlot(int slotIndex, int newPatternIndex)
    {
        MeshFilter pattStorage = primitiveMeshes[slotIndex];        
        pattStorage.mesh.Clear();

        if (newPatternIndex != 0)
        {
            ConstructBase pattBase = PrimManager.instance.GetPattern(newPatternIndex);
            pattBase.transform.localScale = Vector3.one;
            Util.SetActive(pattBase.gameObject, true);
            pattStorage.transform.localRotation = Quaternion.identity;

            pattBase.RecreateRenderMesh();
            pattStorage.mesh = pattBase.GetMesh();
            

            pattStorage.renderer.sharedMaterial = PrimManager.instance.uberMaterial;
            
            Vector3 size = pattStorage.mesh.bounds.size;
            // Fits the largest bounds dimension to 0.5: a size of (2, 1, 4) gives a scale of 0.5/4
            // = 0.125.
            float scale = .5f / (Mathf.Max(new float[] { size.x, size.y, size.z }));
            pattStorage.transform.localScale = Vector3.one * scale;
            pattStorage.transform.localPosition = -Vector3.forward * .3f;
            
            Util.SetActive(pattBase.gameObject, false);
        }
    }

    /// <summary>
    /// If we're switching tiles or anything, then we want to reset the quick slot icons to exactly what is in the data that's been loaded.
    /// </summary>
    public void CreateQuickSlot()
    {
        ActionBar ab = ActionBars.instance.GetBar(ActionBars.QUICK_BAR);
        // Walks a fixed ten slots of QUICK_BAR, so quickSlot must have at least ten entries.
        // Shapes and tiles both go through LoadPrimIntoSlot, which tells them apart by index.
        // EMPTY slots are not reloaded, so they keep whatever mesh they had.
        for (int i = 0; i < 10; i++)
        {
            ActionBarItem item = ab.GetItemInSlot(i);
            
            if (item.itemType == ActionBarItem.ActionBarItemType.SHAPE )
            {
                LoadPrimIntoSlot(i, item.indexForType);
            }
            else if (item.itemType == ActionBarItem.ActionBarItemType.PATTERN)
            {
                LoadPatternIntoSlot(i, item.indexForType);
            }
            else if (item.itemType == ActionBarItem.ActionBarItemType.TILE)
            {
                LoadPrimIntoSlot(i, item.indexForType);
            }
        }
        // Drag state is cleared after the reload, so an icon mid-drag returns to its stored
        // position.
        draggedItem = null;
		swappedShapeButton = null;
		ResetDraggedShape();
        UpdateQuickslotCounters();
    }

    public void CreateQuickSlot(int slot)
    {
        ActionBar ab = ActionBars.instance.GetBar(ActionBars.QUICK_BAR);
        ActionBarItem item = ab.GetItemInSlot(slot);

        if (item.itemType == ActionBarItem.ActionBarItemType.SHAPE || item.itemType == ActionBarItem.ActionBarItemType.TILE)
        {
            LoadPrimIntoSlot(slot, item.indexForType);
        }
        else if (item.itemType == ActionBarItem.ActionBarItemType.PATTERN)
        {
            LoadPatternIntoSlot(slot, item.indexForType);
        }

        draggedItem = null;
        swappedShapeButton = null;
        ResetDraggedShape();
        // Refreshes only this slot's counter rather than the whole row.
        UpdateQuickslotCounters(slot);
    }

    private void BeginDragPrimitiveCallback(MUIElement elem)
    {
        // Drags start only while the inventory screen is open. The slot is emptied in the bar as
        // soon as the drag begins, so until the drag ends the item exists only in draggedItem.
        if( UIInventoryScreen.instance.gameObject.active ) {
            draggedItem = ActionBars.instance.GetItemFromQuickSlot(elem);

            if (draggedItem != null)
            {
                SetDraggedItem(elem, draggedItem, primitiveMeshes[ActionBars.instance.GetButtonIndex(elem)].transform);
                ActionBars.instance.SetItemInQuickSlot(elem, ActionBarItem.ActionBarItemType.EMPTY, -1);
            }
        }
    }

    private void EndDragPrimitiveCallback(MUIElement elem)
    {
        // swappedShapeButton holds the drag origin. If it is null, for example after a hover event
        // cleared it, or if its type is neither "quickslot" nor "inventory", nothing is written
        // back and the slot stays empty.
        if (swappedShapeButton != null)
        {
            string swappedType = ActionBars.instance.GetButtonType(swappedShapeButton);
            if (swappedType == "quickslot")
            {
                // they are both in the quick slot, so we need to do a swap operation and continue drag the shape that was swapped.
                ActionBars.instance.SwapItemsInQuickSlot(elem, swappedShapeButton, draggedItem);
                ResetDraggedShape();
            }
            else if (swappedType == "inventory")
            {
                ActionBars.instance.SetItemInQuickSlot(elem, draggedItem.itemType, draggedItem.indexForType);
            }
        }
    }

    public void SetDraggedItem(MUIElement elem, ActionBarItem item, Transform shape)
    {
        draggedItem = item;
        swappedShapeButton = elem;
        draggedShape = shape;
        // Stores the world position so ResetDraggedShape can put the icon back exactly where it
        // started.
        originalMeshPosition = shape.position;
    }

    public void ResetDraggedShape()
    {
        if (draggedShape != null)
        {
            draggedShape.position = originalMeshPosition;
        }
        draggedShape = null;
        draggedItem = null;
        swappedShapeButton = null;
    }

    /// <summary>
    /// Every slot's counter is blank unless the world bench has something equipped. The count uses
    /// the active build substance, and an index beyond the inventory array counts as 0. Patterns
    /// show "???", tiles show the raw amount, and empty slots show nothing.
    /// </summary>
    public void UpdateQuickslotCounters()
    {
        foreach (MUIButton qs in quickSlot)
        {
            ActionBarItem item = ActionBars.instance.GetItemFromQuickSlot(qs);            
            int substanceIndex = Substance.Index(WorldConstructionBench.instance.activeBuildSubstance);
            
            int numSubstance = 0;
            if (substanceIndex < PrimManager.instance.playerSubstanceInventory.amount.Length)
            {
                numSubstance = PrimManager.instance.playerSubstanceInventory.amount[substanceIndex];
            }
            string value = string.Empty;
            
            if (WorldConstructionBench.instance.equippedItem != null)
            {
                switch (item.itemType)
                {
                    case ActionBarItem.ActionBarItemType.PATTERN:                        
                        value = "???";
                        break;
                    case ActionBarItem.ActionBarItemType.SHAPE:
                        // Integer division: each shape uses one unit of substance per face, so 25
                        // units and a 6-faced shape show 4. A shape with no template shows no count.
                        Prim template = PrimManager.instance.GetPrimTemplate(item.indexForType);
                        if (template == null) break;
                        int numShapes = numSubstance / template.numFaces;
                        value = numShapes.ToString();
                        break;
                    case ActionBarItem.ActionBarItemType.TILE:                        
                        value = numSubstance.ToString();
                        break;
                    case ActionBarItem.ActionBarItemType.EMPTY:
                    default:
                        break;
                }
            }
            // The text goes into every direct child named "NewText".
            foreach (Transform child in qs.transform)
            {
                if (child.name == "NewText")
                {
                    child.GetComponent<BitmapTextRenderer>().SetText(value);
                }
            }
        }
    }

    /// <summary>
    /// Single-slot version of the counter refresh above, using the same rules.
    /// </summary>
    public void UpdateQuickslotCounters(int slot)
    {
        MUIButton qs = quickSlot[slot];
        ActionBarItem item = ActionBars.instance.GetItemFromQuickSlot(qs);
        int substanceIndex = Substance.Index(WorldConstructionBench.instance.activeBuildSubstance);

        int numSubstance = 0;
        if (substanceIndex < PrimManager.instance.playerSubstanceInventory.amount.Length)
        {
            numSubstance = PrimManager.instance.playerSubstanceInventory.amount[substanceIndex];
        }
        string value = string.Empty;

        if (WorldConstructionBench.instance.equippedItem != null)
        {
            switch (item.itemType)
            {
                case ActionBarItem.ActionBarItemType.PATTERN:
                    value = "???";
                    break;
                case ActionBarItem.ActionBarItemType.SHAPE:
                    Prim template = PrimManager.instance.GetPrimTemplate(item.indexForType);
                    if (template == null) break;
                    int numShapes = numSubstance / template.numFaces;
                    value = numShapes.ToString();
                    break;
                case ActionBarItem.ActionBarItemType.TILE:
                    value = numSubstance.ToString();
                    break;
                case ActionBarItem.ActionBarItemType.EMPTY:
                default:
                    break;
            }
        }

        foreach (Transform child in qs.transform)
        {
            if (child.name == "NewText")
            {
                child.GetComponent<BitmapTextRenderer>().SetText(value);
            }
        }        
    }
    /// <summary>
    /// Holds the currently hovered slot. SelectQuickslot keeps spinning while its element equals
    /// this value, and ActivateQuickSlot reads it.
    /// </summary>
    MUIElement currentMouseOverElement = null;

    public void MouseOverShape(MUIElement elem)
    {
        // Hovering cancels any drag bookkeeping, so a hover between drag begin and drag end
        // changes how EndDragPrimitiveCallback behaves.
        instance.draggedItem = null;
        instance.swappedShapeButton = null;

        currentMouseOverElement = elem;

        // No new spin starts when the slot's item is the world bench's equipped item, compared
        // with ==.
        if (WorldConstructionBench.instance.equippedItem == ActionBars.instance.GetItemFromQuickSlot(elem))
        {
            return;
        }

        StartCoroutine(SelectQuickslot(elem));

    }

    public void MouseLeaveShape(MUIElement elem)
    {
        instance.swappedShapeButton = null;
        currentMouseOverElement = null;
    }

    IEnumerator SelectQuickslot(MUIElement elem)
    {
        Transform primitiveMesh = elem.transform.FindChild("PrimitiveMesh");
        
        Vector3 shapeInitialPosition = primitiveMesh.localPosition;
        Quaternion shapeInitialRotation = primitiveMesh.localRotation;
        Vector3 shapeInitialScale = primitiveMesh.localScale;

        // Enlarges the icon by the inventory screen's hover factor and pulls it 0.5 world units
        // along -Z. The saved local transform is restored when the loop ends.
        primitiveMesh.localScale *= UIInventoryScreen.instance.shapeMouseOverSize;
        primitiveMesh.Translate(-Vector3.forward * .5f, Space.World);


        Vector3 rotationPoint = primitiveMesh.renderer.bounds.center;
        // Spins the icon at 50 degrees per second around world up through its starting bounds
        // center, for as long as the slot is hovered or its item stays equipped.
        while (elem == currentMouseOverElement || ActionBars.instance.GetItemFromQuickSlot(elem) == WorldConstructionBench.instance.equippedItem)
        {
            primitiveMesh.RotateAround(rotationPoint, Vector3.up, 50.0f * Time.deltaTime);
            yield return 0;
        }

        primitiveMesh.localPosition = shapeInitialPosition;
        primitiveMesh.localRotation = shapeInitialRotation;
        primitiveMesh.localScale = shapeInitialScale;

        elem.GetComponent<MUIButton>().SetOn(false);
    }

    /// <summary>
    /// numKey indexes quickSlot directly. If another slot is hovered, the numKey slot spins too; if
    /// the hovered slot is numKey itself, nothing starts. The index is parsed from the text after
    /// "quickslot", so "quickslot3" gives 3.
    /// </summary>
    public void ActivateQuickSlot(int numKey)
    {
        if (currentMouseOverElement != null)
        {
            string name = (string)currentMouseOverElement.customData;
            int key = -1;
            bool success = int.TryParse(name.Substring(9), out key);
            if (success)
            {
                if (numKey != key)
                {
                    StartCoroutine(SelectQuickslot(quickSlot[numKey]));
                }
            }
        }
        else
        {
            StartCoroutine(SelectQuickslot(quickSlot[numKey]));
        }
    }

    /// <summary>
    /// Sets the disabled state on the six fixed buttons and on every quick slot without hiding any
    /// of them.
    /// </summary>
    public void EnableButtons(bool enabled)
    {
        cameraButton.SetDisabled(!enabled);
        menuButton.SetDisabled(!enabled);
        repeatButton.SetDisabled(!enabled);   
        substanceButton.SetDisabled(!enabled);
        unequipButton.SetDisabled(!enabled);
        inventoryButton.SetDisabled(!enabled);
        
        foreach (MUIButton qs in quickSlot)
        {
            qs.SetDisabled(!enabled);
        }
        
    }
    #endregion
}
