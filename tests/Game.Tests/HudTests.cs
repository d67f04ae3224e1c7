/*
 * Builds a small scene by hand and exercises the in-game HUD through it. The constructor sets up
 * the managers, a hidden dude standing at the world bench, the screens under a ParentOfDisabled
 * root, and a HUD that starts inactive with six gear buttons, two substance buttons and ten quick
 * slots. Each slot and button gets the named children that the HUD and its tests look up. Tests
 * place items on the quick bar through ActionBars, wake the HUD with StartHud, then fire MUI
 * events and check the bench, camera, game manager, action bar and label texts.
 * PrimManager.UpdateHUDWithInventory is called whenever slot icons must be rebuilt.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Issue 7 jobs 3-5: the in-game HUD (UIInGameHud), its buttons, quick slots and substance buttons.
    [Collection("Engine")]
    public class HudTests
    {
        // A pattern whose render mesh spans 2 x 1 x 1.
        class BoxPattern : ConstructBase
        {
            /// <summary>
            /// The mesh is a single triangle whose bounds run from -1 to 1 in x and from -0.5 to
            /// 0.5 in y and z. The quick-slot test expects this pattern's icon to have 3 vertices
            /// and a local x scale of 0.25.
            /// </summary>
            public override void RecreateRenderMesh()
            {
                Mesh m = new Mesh { vertices = new[] { new Vector3(-1f, -0.5f, -0.5f), new Vector3(1f, 0.5f, 0.5f), new Vector3(1f, -0.5f, 0.5f) }, triangles = new[] { 0, 1, 2 } };
                // Brings the bounds in line with the three vertices before the mesh is handed to
                // SetRenderMesh.
                m.RecalculateBounds();
                SetRenderMesh(m);
            }
        }

        readonly PrimManager pm;
        readonly UIInGameHud hud;
        readonly GameManager gm;
        readonly WorldConstructionBench bench;
        readonly UIInventoryScreen inventory;
        readonly Material tileMat;

        /// <summary>
        /// Time moves only through these explicit engine frames; nothing advances between calls.
        /// </summary>
        static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Frame(); }

        /// <summary>
        /// The object is activated or deactivated before it is parented, and a null parent leaves
        /// it at the scene root.
        /// </summary>
        static GameObject Child(string name, Transform parent, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.SetActive(active);
            go.transform.parent = parent;
            return go;
        }

        /// <summary>
        /// Each button gets a flat 1 x 1 x 0.1 box collider next to its MUIButton.
        /// </summary>
        static MUIButton Button(string name, Transform parent)
        {
            GameObject go = Child(name, parent);
            go.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.1f);
            return go.AddComponent<MUIButton>();
        }

        /// <summary>
        /// A label is a child carrying a BitmapTextRenderer, with a replacement key that stays null
        /// unless one is given.
        /// </summary>
        static void Label(Transform parent, string name, string key = null) { Child(name, parent).AddComponent<BitmapTextRenderer>().replacementKey = key; }

        // The managers, a dude at the world bench, the screens and the HUD asleep under the parent of
        // disabled screens, with its buttons, two substance buttons and ten quick slots.
        public HudTests()
        {
            // Resetting the engine loop and the action bars gives every test instance an empty
            // quick bar and a clean frame loop.
            EngineLoop.Reset();
            ActionBars.instance.Reset();
            // Marks the game as initialised, so the HUD setup runs at once; the setup test clears
            // this flag to make the setup wait.
            MasterObject.initialized = true;
            tileMat = new Material(Shader.Find("Diffuse"));
            Resources.Register(WorldEditManager.RESOURCE_NAME, ScriptableObject.CreateInstance<WorldEditManager>());
            TestScene.RegisterBuild();
            pm = new GameObject("PrimManager").AddComponent<PrimManager>();
            pm.uberMaterial = new Material(Shader.Find("Diffuse"));
            // PrimManager's Start lays one tile of each type into the master inventory.
            TestScene.SetTilePrefabs(pm, false, tileMat, "workbench");
            bench = new GameObject("WorldBench").AddComponent<WorldConstructionBench>();
            new GameObject("ShapeBench").AddComponent<ShapeBench>();
            new GameObject("GUI").AddComponent<GUIInitializer>().areListsInitialized = true;
            gm = new GameObject("GameManager").AddComponent<GameManager>();
            // The dude starts inactive but is already bound to the world bench and a camera, which
            // the HUD's buttons act on.
            gm.dude = Child("Dude", null, false).AddComponent<Dude>();
            gm.dude.currentBench = bench;
            gm.dude.cam = new GameObject("Cam").AddComponent<ExplorationCamera>();

            Transform root = new GameObject("Screens").AddComponent<ParentOfDisabled>().transform;
            Child("Menu", root, false).AddComponent<UIMainMenu>();
            Child("Substances", root, false).AddComponent<UISubstanceScreen>();
            Child("WorkBenchUI", root, false).AddComponent<UIWorkBench>();
            inventory = Child("Inventory", root, false).AddComponent<UIInventoryScreen>();
            // The inventory screen gets an empty slot array, so it has no slots of its own to
            // fill.
            inventory.inventorySlots = new MUIButton[0];
            Transform h = Child("Hud", root, false).transform;
            hud = h.gameObject.AddComponent<UIInGameHud>();
            hud.cameraButton = Button("Camera", h); hud.menuButton = Button("MenuBtn", h); hud.repeatButton = Button("Repeat", h);
            hud.substanceButton = Button("SubstanceBtn", h); hud.inventoryButton = Button("InventoryBtn", h); hud.unequipButton = Button("Unequip", h);
            hud.substanceButtons = new MUIButton[2];
            hud.quickSlot = new MUIButton[10];
            for (int i = 0; i < 10; i++)
            {
                Transform slot = (hud.quickSlot[i] = Button("Slot" + i, h)).transform;
                Child("PrimitiveMesh", slot).AddComponent<MeshFilter>().gameObject.AddComponent<MeshRenderer>();
                Label(slot, "NewText");
                // Only the first two slots also create a substance button, matching the
                // two-element array.
                if (i >= 2) continue;
                Transform b = (hud.substanceButtons[i] = Button("Substance" + i, h)).transform;
                Child("SubstanceMesh", b).AddComponent<MeshRenderer>();
                Label(b, "Name", "SubstanceCounter");
                Label(b, "Amount", "SubstanceName");
            }
        }

        /// <summary>
        /// Returns the item as the bar holds it after the set, because the tests compare items by
        /// reference with Assert.Same.
        /// </summary>
        static ActionBarItem PutInQuickSlot(int slot, ActionBarItem.ActionBarItemType type, int index)
        {
            ActionBars.instance.SetItemInSlot(ActionBars.QUICK_BAR, slot, new ActionBarItem { itemType = type, indexForType = index });
            return ActionBars.instance.GetItemInSlot(ActionBars.QUICK_BAR, slot);
        }

        /// <summary>
        /// Activates the HUD and runs two frames, so the enable-time setup and the frames that
        /// follow have both run.
        /// </summary>
        void StartHud() { Util.SetActive(hud.gameObject, true); Frames(2); }

        string Counter(int slot) { return Text(hud.quickSlot[slot].transform, "NewText"); }

        Transform Icon(int slot) { return hud.quickSlot[slot].transform.Find("PrimitiveMesh"); }

        /// <summary>
        /// Adds the angle between the two forward vectors to the angle between the two up vectors,
        /// which is 0 only when both match. For example, a 90° turn about up gives 90 + 0 = 90.
        /// </summary>
        static float Turned(Quaternion a, Quaternion b) { return Vector3.Angle(a * Vector3.forward, b * Vector3.forward) + Vector3.Angle(a * Vector3.up, b * Vector3.up); }

        static string Text(Transform t, string name) { return t.Find(name).GetComponent<BitmapTextRenderer>().text; }

        [Fact]
        public void Setup_WiresButtonsAndCounters_WaitingForTheGameWhenItIsNotReady()
        {
            ActionBarItem tile = PutInQuickSlot(1, ActionBarItem.ActionBarItemType.TILE, 252);
            bench.equippedItem = tile;
            // Once the tile in slot 1 is equipped, its counter shows this amount, as the assertion
            // after StartHud checks.
            pm.playerSubstanceInventory.amount[(int)Substance.Type.TYPE_62] = 25;
            // The first enable, as the end of a load does it: the setup runs before the HUD's Start.
            StartHud();
            // The setup hides the camera button and destroys the substance buttons. Unity's
            // overloaded == reports a destroyed object as null, so the test uses b == null rather
            // than a plain null check.
            Assert.False(hud.cameraButton.gameObject.activeSelf);
            Assert.All(hud.substanceButtons, b => Assert.True(b == null));
            Assert.Equal("25", Counter(1));

            // Menu, substance and inventory clicks each open their own screen; a second menu click
            // closes the main menu again.
            hud.menuButton.DoEvent(MUIEvent.Click);
            hud.substanceButton.DoEvent(MUIEvent.Click);
            hud.inventoryButton.DoEvent(MUIEvent.Click);
            Assert.True(UIMainMenu.instance.gameObject.activeSelf && UISubstanceScreen.instance.gameObject.activeSelf && inventory.gameObject.activeSelf);
            hud.menuButton.DoEvent(MUIEvent.Click);
            Assert.False(UIMainMenu.instance.gameObject.activeSelf);
            // A camera click switches to SURVEY mode and resets the slide scale from 3 back to 1.
            gm.dude.cam.camSlideScale = 3f;
            hud.cameraButton.DoEvent(MUIEvent.Click);
            Assert.Equal(ExplorationCamera.CameraMode.SURVEY, gm.dude.cam.mode);
            Assert.Equal(1f, gm.dude.cam.camSlideScale);
            hud.repeatButton.DoEvent(MUIEvent.Click);
            Assert.True(bench.quickClicked);
            // Unequipping clears both the bench's equipped item and slot 1's counter.
            hud.unequipButton.DoEvent(MUIEvent.Click);
            Assert.Null(bench.equippedItem);
            Assert.Equal("", Counter(1));

            // Enabled while the game is not initialised, the setup waits for it.
            Util.SetActive(hud.gameObject, false);
            // The camera button is shown again here, so that hiding it later proves the delayed
            // setup ran.
            hud.cameraButton.gameObject.SetActive(true);
            MasterObject.initialized = false;
            bench.equippedItem = tile;
            StartHud();
            // While the flag is false, the setup neither hides the camera button nor fills the
            // counter; one frame after the flag is set, both happen.
            Assert.True(hud.cameraButton.gameObject.activeSelf);
            Assert.Equal("", Counter(1));
            MasterObject.initialized = true;
            Frames(1);
            Assert.False(hud.cameraButton.gameObject.activeSelf);
            Assert.Equal("25", Counter(1));
        }

        [Fact]
        public void QuickSlots_IconsComeFromTheBar_ClickEquipsAndCountersFollow()
        {
            StartHud();
            Shape cube = (Shape)pm.GetPrimTemplate((int)PrimManager.BasicPrimitive.CUBE);
            ConstructBase pattern = Child("Pattern", null, false).AddComponent<BoxPattern>();
            // Slot 2 refers to this pattern by the same index, 7.
            pattern.patternIndex = 7;
            pm.playerPatternInventory.Add(pattern);
            ActionBarItem cubeItem = PutInQuickSlot(0, ActionBarItem.ActionBarItemType.SHAPE, (int)PrimManager.BasicPrimitive.CUBE);
            PutInQuickSlot(1, ActionBarItem.ActionBarItemType.TILE, 252);
            PutInQuickSlot(2, ActionBarItem.ActionBarItemType.PATTERN, 7);
            pm.UpdateHUDWithInventory();

            MeshFilter cubeIcon = Icon(0).GetComponent<MeshFilter>(), tileIcon = Icon(1).GetComponent<MeshFilter>(), patternIcon = Icon(2).GetComponent<MeshFilter>();
            Assert.True(cubeIcon.sharedMesh.vertexCount > 0);
            Assert.Equal(cube.mMeshFilter.sharedMesh.vertexCount, cubeIcon.sharedMesh.vertexCount);
            Assert.Same(pm.uberMaterial, cubeIcon.renderer.sharedMaterial);
            Assert.Equal(pm.GetTileMeshInfo(Tile.TYPE.SQUARE).vertices.Length, tileIcon.sharedMesh.vertexCount);
            Assert.Same(tileMat, tileIcon.renderer.sharedMaterial);
            Assert.Equal(3, patternIcon.sharedMesh.vertexCount);
            Assert.Equal(0.25f, patternIcon.transform.localScale.x, 4);
            Vector3 patternAt = patternIcon.transform.localPosition;
            // Loaded again, the pattern icon stays put; a shape with no template leaves its slot empty.
            PutInQuickSlot(3, ActionBarItem.ActionBarItemType.SHAPE, 200);
            // The icons are rebuilt twice, once with the cube equipped and once with nothing
            // equipped, to show that the pattern icon's position does not drift.
            bench.equippedItem = cubeItem;
            pm.UpdateHUDWithInventory();
            bench.equippedItem = null;
            pm.UpdateHUDWithInventory();
            Assert.Equal(patternAt, patternIcon.transform.localPosition);
            Assert.Equal(0, Icon(3).GetComponent<MeshFilter>().sharedMesh.vertexCount);
            // Building the icon leaves the pattern object itself inactive.
            Assert.False(pattern.gameObject.activeSelf);
            Assert.Equal("", Counter(0));

            pm.playerSubstanceInventory.amount[(int)Substance.Type.TYPE_62] = 25;
            hud.quickSlot[0].DoEvent(MUIEvent.Click);
            Assert.Same(cubeItem, bench.equippedItem);
            // With the cube equipped, the counters read "4" for the cube, "25" for the tile, "???"
            // for the pattern and nothing for the slot without a template.
            Assert.Equal(new[] { "4", "25", "???", "" }, new[] { Counter(0), Counter(1), Counter(2), Counter(3) });
            // Clicking the equipped slot again unequips it and blanks every counter.
            hud.quickSlot[0].DoEvent(MUIEvent.Click);
            Assert.Null(bench.equippedItem);
            Assert.Equal(new[] { "", "", "" }, new[] { Counter(0), Counter(1), Counter(2) });
        }

        [Fact]
        public void QuickSlots_DoubleClickOpensTheBenchOfTheItem()
        {
            StartHud();
            ActionBarItem shape = PutInQuickSlot(0, ActionBarItem.ActionBarItemType.SHAPE, (int)PrimManager.BasicPrimitive.CUBE);
            bench.equippedItem = PutInQuickSlot(1, ActionBarItem.ActionBarItemType.TILE, 252);

            // Double-clicking the equipped tile unequips it at once. One frame later the game is
            // at the shape bench, the dude's current bench is ShapeBench, and the menu button is
            // hidden.
            hud.quickSlot[1].DoEvent(MUIEvent.DoubleClick);
            Assert.Null(bench.equippedItem);
            Frames(1);
            Assert.Equal(GameManager.BENCH.SHAPE, gm.bench);
            Assert.Same(ShapeBench.instance, gm.dude.currentBench);
            Assert.False(hud.menuButton.gameObject.activeSelf);

            // A shape waits for the inventory screen to be ready for the pattern editor.
            hud.quickSlot[0].DoEvent(MUIEvent.DoubleClick);
            // While weAreReadyForPatternEditor is false, the double click leaves the game at the
            // shape bench.
            Frames(1);
            Assert.Equal(GameManager.BENCH.SHAPE, gm.bench);
            inventory.weAreReadyForPatternEditor = true;
            hud.quickSlot[0].DoEvent(MUIEvent.DoubleClick);
            Frames(1);
            // Once the screen is ready, the game moves to the pattern bench with the slot's item
            // as patternBenchItem, and the quick slots are hidden.
            Assert.Equal(GameManager.BENCH.PATTERN, gm.bench);
            Assert.Same(shape, gm.patternBenchItem);
            Assert.False(hud.quickSlot[0].gameObject.activeSelf);
        }

        [Fact]
        public void QuickSlots_HoverSpinsTheIconWhileHoveredOrEquipped_ThenRestoresIt()
        {
            // The HUD is turned 90° about z before it starts; the later checks compare the icon's
            // local pose, so the exact restore is tested under a rotated parent.
            hud.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            StartHud();
            PutInQuickSlot(0, ActionBarItem.ActionBarItemType.SHAPE, (int)PrimManager.BasicPrimitive.CUBE);
            pm.UpdateHUDWithInventory();
            Transform icon = Icon(0);
            Vector3 position = icon.localPosition, scale = icon.localScale;
            Quaternion rotation = icon.localRotation;

            hud.quickSlot[0].DoEvent(MUIEvent.NewMouseOver);
            Frames(3);
            // Hovering scales the icon by the inventory screen's shapeMouseOverSize and turns it
            // by more than a degree within three frames.
            Assert.Equal(scale.x * inventory.shapeMouseOverSize, icon.localScale.x, 4);
            Quaternion turned = icon.localRotation;
            Assert.True(Turned(rotation, turned) > 1f);
            // Equipped, it keeps spinning after the pointer leaves.
            hud.quickSlot[0].DoEvent(MUIEvent.Click);
            hud.quickSlot[0].DoEvent(MUIEvent.MouseLeave);
            Frames(3);
            Assert.True(Turned(turned, icon.localRotation) > 1f);

            // The second click unequips the item. Two frames later, scale, position and rotation
            // are back to their values from before the hover.
            hud.quickSlot[0].DoEvent(MUIEvent.Click);
            Frames(2);
            Assert.Equal(scale, icon.localScale);
            Assert.True((position - icon.localPosition).magnitude < 1e-4f);
            Assert.True(Turned(rotation, icon.localRotation) < 0.01f);
        }

        [Fact]
        public void QuickSlots_DragSwapsWithTheDropTarget_DropOnItsOwnSlotKeepsTheItem()
        {
            // A UI camera with MUISystem and a mouse pointer are set up for the drag, during which
            // the icon follows the mouse.
            GameObject ui = new GameObject("UICamera");
            ui.transform.position = new Vector3(0f, 0f, -10f);
            ui.AddComponent<Camera>().gameObject.AddComponent<MUISystem>();
            new GameObject("Pointer").AddComponent<UIMousePointer>();
            StartHud();
            ActionBarItem shape = PutInQuickSlot(0, ActionBarItem.ActionBarItemType.SHAPE, (int)PrimManager.BasicPrimitive.CUBE);
            ActionBarItem tile = PutInQuickSlot(1, ActionBarItem.ActionBarItemType.TILE, 252);
            pm.UpdateHUDWithInventory();
            ActionBar bar = ActionBars.instance.GetBar(ActionBars.QUICK_BAR);

            // With the inventory closed a quick slot cannot be dragged.
            hud.quickSlot[0].DoEvent(MUIEvent.DragBegin);
            // The drag attempt is refused, so the bar still holds the shape in slot 0.
            Assert.Same(shape, bar.GetItemInSlot(0));

            hud.inventoryButton.DoEvent(MUIEvent.Click);
            Transform icon = Icon(0);
            Vector3 home = icon.position;
            // The mouse is put at (10, 10) before the drag starts. Starting the drag empties slot
            // 0 in the bar, and one frame later the icon has moved away from its home position.
            Input.SetMousePosition(new Vector3(10f, 10f, 0f));
            hud.quickSlot[0].DoEvent(MUIEvent.DragBegin);
            Assert.Equal(ActionBarItem.ActionBarItemType.EMPTY, bar.GetItemInSlot(0).itemType);
            Frames(1);
            Assert.True((home - icon.position).magnitude > 0.1f);

            // The drop target is recorded by whatever the pointer is over when it lets go.
            hud.swappedShapeButton = hud.quickSlot[1];
            // Ending the drag over slot 1 swaps the two items in the bar, returns the icon to its
            // home position and clears draggedItem.
            hud.quickSlot[0].DoEvent(MUIEvent.DragEnd);
            Assert.Same(shape, bar.GetItemInSlot(1));
            Assert.Same(tile, bar.GetItemInSlot(0));
            Assert.Equal(home, icon.position);
            Assert.Null(hud.draggedItem);

            // Dragging slot 1 and dropping it where it started leaves the shape in slot 1.
            hud.quickSlot[1].DoEvent(MUIEvent.DragBegin);
            hud.quickSlot[1].DoEvent(MUIEvent.DragEnd);
            Assert.Same(shape, bar.GetItemInSlot(1));
        }

        // The HUD's setup destroys its substance buttons, so they are used before it is first enabled.
        [Fact]
        public void SubstanceButtons_ShowNameAndAmount_SelectionCyclesThroughThem()
        {
            // Sets amounts 7 and 9 at substance indices 3 and 5; entry 5 of the substance screen
            // receives the change and amount labels.
            pm.playerSubstanceInventory.amount[3] = 7;
            pm.playerSubstanceInventory.amount[5] = 9;
            Transform entry = Child("Entry5", null).transform;
            Label(entry, "Change", "SubstanceChange");
            Label(entry, "Amount", "SubstanceAmount");
            UISubstanceScreen.instance.substanceEntries = new Transform[] { null, null, null, null, null, entry };
            bench.activeBuildSubstance = Substance.Type.TYPE_05;
            bench.equippedItem = PutInQuickSlot(1, ActionBarItem.ActionBarItemType.TILE, 252);

            // One overload takes a substance name and the other a substance type; both fill a
            // button.
            hud.SetSubstanceOnButton(0, Substance.Name(Substance.Type.TYPE_03));
            hud.SetSubstanceOnButton(1, Substance.Type.TYPE_05);
            Transform b0 = hud.substanceButtons[0].transform, b1 = hud.substanceButtons[1].transform;
            Assert.Equal(Substance.Name(Substance.Type.TYPE_03), Text(b0, "Name"));
            // The equipped tile's counter shows 9, the amount of the active build substance
            // TYPE_05 at index 5, which is also the value on button 1.
            Assert.Equal(new[] { "7", "9", "9" }, new[] { Text(b0, "Amount"), Text(b1, "Amount"), Counter(1) });
            Assert.Equal(Substance.GetUVOffset(Substance.Type.TYPE_05), b1.Find("SubstanceMesh").renderer.material.GetTextureOffset("_MainTex"));
            Assert.Equal(Substance.Type.TYPE_05, hud.GetSubstanceOnButton(1));
            Assert.Equal(1, hud.GetButtonIndexFromSubstanceIndex(5));
            Assert.Same(hud.substanceButtons[1], hud.GetButtonWithSubstance(Substance.Type.TYPE_05));

            bench.activeBuildSubstance = Substance.Type.TYPE_03;
            // Stepping forward from TYPE_03 on button 0 selects TYPE_05 on button 1.
            hud.IncrementSubstanceSelected(true);
            Assert.Equal(Substance.Type.TYPE_05, bench.activeBuildSubstance);
            hud.IncrementSubstanceSelected(false);
            hud.IncrementSubstanceSelected(false);
            // Two backward steps from button 1 are expected to end on whatever
            // GetSubstanceOnButton returns for index 7.
            Assert.Equal(hud.GetSubstanceOnButton(7), bench.activeBuildSubstance);
            // Restores TYPE_05 as the active build substance, so the counter checks below follow
            // index 5.
            bench.activeBuildSubstance = Substance.Type.TYPE_05;

            // The counters follow the inventory as PrimManager changes it.
            pm.ClearPlayerSubstanceInventory();
            // Clearing the inventory sets button 1's amount and the equipped tile's counter to
            // "0".
            Assert.Equal(new[] { "0", "0" }, new[] { Text(b1, "Amount"), Counter(1) });

            pm.playerSubstanceInventory.amount[5] = 9;
            // A change of 3 with sign -1 is shown as "-3" on entry 5, next to its current amount
            // of 9.
            hud.BlingSubstance(5, 3, -1);
            Assert.Equal(new[] { "-3", "9" }, new[] { Text(entry, "Change"), Text(entry, "Amount") });
        }

        [Fact]
        public void Modes_ShowAndHideTheGearAndQuickSlots_DisabledButtonsIgnoreClicks()
        {
            StartHud();
            MUIButton[] gear = { hud.cameraButton, hud.menuButton, hud.repeatButton, hud.substanceButton, hud.inventoryButton, hud.unequipButton };
            // The construction bench hides the gear buttons and the quick slots, the world bench
            // shows both, and the character bench hides only the gear.
            hud.EnterConstructionWorkBench();
            Assert.All(gear, b => Assert.False(b.gameObject.activeSelf));
            Assert.All(hud.quickSlot, b => Assert.False(b.gameObject.activeSelf));
            hud.EnterWorldWorkBench();
            Assert.All(gear, b => Assert.True(b.gameObject.activeSelf));
            Assert.All(hud.quickSlot, b => Assert.True(b.gameObject.activeSelf));
            hud.EnterCharacterWorkBench();
            Assert.All(gear, b => Assert.False(b.gameObject.activeSelf));
            Assert.All(hud.quickSlot, b => Assert.True(b.gameObject.activeSelf));

            hud.EnableButtons(false);
            // While the buttons are disabled, DoEvent returns false for both a gear button and a
            // quick slot, and the main menu stays closed.
            Assert.False(hud.menuButton.DoEvent(MUIEvent.Click) || hud.quickSlot[0].DoEvent(MUIEvent.Click));
            Assert.False(UIMainMenu.instance.gameObject.activeSelf);
            hud.EnableButtons(true);
            GameObject saved = UIMainMenu.instance.saveSuccessfulDialog = Child("Saved", UIMainMenu.instance.transform, false);
            // Opening the main menu also leaves its save-successful dialog hidden.
            hud.menuButton.DoEvent(MUIEvent.Click);
            Assert.True(UIMainMenu.instance.gameObject.activeSelf);
            Assert.False(saved.activeSelf);
        }
    }
}
