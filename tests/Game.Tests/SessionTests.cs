/*
 * Runs whole game sessions against files on disk. Each test instance gets its own random directory
 * under the temp path as persistentDataPath, with planetA as the save name. Build resets the
 * engine and creates PrimManager, GameManager with its Dude, and a hidden HUD with one substance
 * button. Launch adds the rest of the scene, starts a new or continued game through
 * PrimManager.LaunchGame and pumps frames until doneLoading. Tests change the session and save it,
 * then either read the records back or call Build and Launch again over the same directory to
 * continue in a fresh scene.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The session: starting and continuing a game, saving all and resetting, the pattern library,
    // action bars, substances, discovered-shape hints and the debug keys, with the saves written
    // under a fresh persistentDataPath and read back through PrimManager.
    [Collection("Engine")]
    public class SessionTests
    {
        /// <summary>
        /// Per-save records go in a subfolder of root with this name; shared records go in root
        /// itself (see the bar files below).
        /// </summary>
        const string Save = "planetA";

        /// <summary>
        /// Kept across Build calls, so a second session reads what the first one wrote.
        /// </summary>
        readonly string root;
        /// <summary>
        /// Replaced by every Build, so tests always reach the current session's manager through
        /// this field.
        /// </summary>
        PrimManager pm;
        UIInGameHud hud;
        /// <summary>
        /// The substance button's replaceable; tests read the last text the HUD wrote into it.
        /// </summary>
        RecordingReplaceable counter;

        /// <summary>
        /// A Replaceable that records what it is given instead of showing it.
        /// </summary>
        class RecordingReplaceable : Replaceable
        {
            public object last;

            /// <summary>
            /// Only the latest replacement is kept, whatever the key, so asserts see the value from
            /// the most recent counter update.
            /// </summary>
            public override void Replace(string key, object replacement)
            {
                last = replacement;
            }
        }

        public SessionTests()
        {
            // The random file name gives each test instance its own directory, so instances do not
            // share saves.
            root = Path.Combine(Path.GetTempPath(), "SessionTests", Path.GetRandomFileName());
            Build();
        }

        /// <summary>
        /// Called again in the middle of some tests to start a fresh session over the same root.
        /// </summary>
        void Build()
        {
            EngineLoop.Reset();
            // Every save path below is derived from this root.
            Application.SetPersistentDataPath(root);
            PatternsSaveInterface.saveName = Save;
            // The bars are one shared instance; clearing them here means anything read later comes
            // from this test.
            ActionBars.instance.Reset();
            // Registers a new WorldEditManager asset under its resource name for this session.
            Resources.Register(WorldEditManager.RESOURCE_NAME, ScriptableObject.CreateInstance<WorldEditManager>());

            pm = new GameObject("PrimManager").AddComponent<PrimManager>();
            GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
            gm.dude = new GameObject("Dude").AddComponent<Dude>();

            // The HUD sleeps under the parent of disabled screens, with one substance button whose
            // label records what the counter writes into it.
            GameObject screens = new GameObject("Screens");
            screens.AddComponent<ParentOfDisabled>();
            GameObject hudGo = new GameObject("Hud");
            // Deactivated before the HUD component is added, so the HUD's Awake does not run until
            // the game activates the object; the continue test checks that it does.
            hudGo.SetActive(false);
            hudGo.transform.parent = screens.transform;
            hud = hudGo.AddComponent<UIInGameHud>();
            // An empty array rather than null until Launch fills ten slots.
            hud.quickSlot = new MUIButton[0];
            GameObject button = new GameObject("SubstanceButton");
            button.transform.parent = hudGo.transform;
            hud.substanceButtons = new MUIButton[] { button.AddComponent<MUIButton>() };
            counter = button.AddComponent<RecordingReplaceable>();
            // With this key, the button's replaceable receives the substance amount as text.
            counter.replacementKey = "SubstanceName";
        }

        /// <summary>
        /// LoadPlayerInventory is non-public, so it is found and invoked by reflection; it takes no
        /// arguments, hence null.
        /// </summary>
        void LoadPlayerInventory()
        {
            typeof(PrimManager).GetMethod("LoadPlayerInventory", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pm, null);
        }

        [Fact]
        public void ActionBars_AreSavedPerBarAndLoadedBack()
        {
            ActionBars bars = ActionBars.instance;
            // The cube is expected back in bar 0 slot 0 and in slot 0 of the shape inventory bar.
            bars.LoadShapeIntoFirstQuickSlotAndInventory((int)PrimManager.BasicPrimitive.CUBE);
            ActionBarItem hotkey = new ActionBarItem();
            hotkey.itemType = ActionBarItem.ActionBarItemType.TILE;
            hotkey.indexForType = (int)PrimManager.BasicPrimitive.SQUARE;
            hotkey.substance = 7;
            bars.SetItemInSlot(ActionBars.HOTKEY_BAR, 2, hotkey);

            // One file per bar, named items_<bar>.bytes.
            pm.SavePlayerInventory();
            // Bars 0-2 are the player's own, shared by every save; the hotkey bar belongs to the save.
            Assert.True(File.Exists(Path.Combine(root, "items_0.bytes")));
            Assert.True(File.Exists(Path.Combine(root, "items_2.bytes")));
            Assert.True(File.Exists(Path.Combine(root, Save, "items_3.bytes")));

            // Clearing the bars in memory means the values read next can only come from the files.
            bars.Reset();
            LoadPlayerInventory();

            Assert.Equal(ActionBarItem.ActionBarItemType.SHAPE, bars.GetItemInSlot(0, 0).itemType);
            Assert.Equal((int)PrimManager.BasicPrimitive.CUBE, bars.GetItemInSlot(0, 0).indexForType);
            // Slot 1 was never filled and reads back EMPTY.
            Assert.Equal(ActionBarItem.ActionBarItemType.EMPTY, bars.GetItemInSlot(0, 1).itemType);
            Assert.Equal((int)PrimManager.BasicPrimitive.CUBE, bars.GetItemInSlot(ActionBars.SHAPE_INVENTORY_BAR, 0).indexForType);
            ActionBarItem loaded = bars.GetItemInSlot(ActionBars.HOTKEY_BAR, 2);
            Assert.Equal(ActionBarItem.ActionBarItemType.TILE, loaded.itemType);
            Assert.Equal((int)PrimManager.BasicPrimitive.SQUARE, loaded.indexForType);
            Assert.Equal(7, loaded.substance);
        }

        [Fact]
        public void ActionBars_TakeTheOldPlayerPrefsListUntilTheBarsAreSaved()
        {
            // The older format: a bracketed list of shape indices under a key ending in the save
            // name.
            string oldKey = "PlayerShapeInventory" + Save;
            PlayerPrefs.SetString(oldKey, "[4, 9, -1]");

            // This root has no bar files yet, so loading falls back to the old list.
            LoadPlayerInventory();

            ActionBars bars = ActionBars.instance;
            // Bar 1 starts with an EQUILATERAL tile, then the listed 4 and 9.
            Assert.Equal(ActionBarItem.ActionBarItemType.TILE, bars.GetItemInSlot(1, 0).itemType);
            Assert.Equal((int)PrimManager.BasicPrimitive.EQUILATERAL, bars.GetItemInSlot(1, 0).indexForType);
            Assert.Equal(4, bars.GetItemInSlot(1, 1).indexForType);
            Assert.Equal(9, bars.GetItemInSlot(1, 2).indexForType);
            // The -1 at the end of the list leaves slot 3 EMPTY.
            Assert.Equal(ActionBarItem.ActionBarItemType.EMPTY, bars.GetItemInSlot(1, 3).itemType);
            Assert.True(bars.HasShape(9));
            // Only listed shapes count as owned: 9 is owned, 5 is not.
            Assert.False(bars.HasShape(5));

            // Saving the bars empties the old list, so a later reset does not bring it back.
            pm.SavePlayerInventory();
            // GetString returns the default only for a missing key, so getting "" shows the key is
            // still there but emptied.
            Assert.Equal("", PlayerPrefs.GetString(oldKey, "gone"));
        }

        [Fact]
        public void Substances_AreSavedClearedAndLoaded()
        {
            // Two indices with different amounts, so both the first entry and a later one are
            // checked.
            pm.playerSubstanceInventory.amount[0] = 12;
            pm.playerSubstanceInventory.amount[5] = 3;
            pm.SavePlayerSubstanceInventory();
            // The second argument picks the save's own folder, as in Saved below.
            Assert.True(PatternsSaveInterface.instance.Exists("substances", true));

            pm.ClearPlayerSubstanceInventory();
            Assert.Equal(0, pm.playerSubstanceInventory.amount[0]);
            // The one substance button shows amount[0]: "0" after clearing, "12" after loading.
            Assert.Equal("0", counter.last);

            pm.LoadPlayerSubstanceInventory();
            Assert.Equal(12, pm.playerSubstanceInventory.amount[0]);
            Assert.Equal(3, pm.PlayerSubstanceAmount((Substance.Type)5));
            // The array keeps its full length of one entry per substance up to COUNT.
            Assert.Equal((int)Substance.Type.COUNT, pm.playerSubstanceInventory.amount.Length);
            Assert.Equal("12", counter.last);
        }

        [Fact]
        public void Substances_ComeFromTheOldInventoryRecordWhenNoneAreSaved()
        {
            // A two-amount MaterialInventory is written under "inventory", and no "substances"
            // record exists.
            PatternsSaveInterface.instance.SaveBinaryData(() => new MaterialInventory { inventory = new int[] { 8, 2 } }, "inventory", false);

            pm.LoadPlayerSubstanceInventory();

            // Only the overlap is copied; the rest keeps its value.
            Assert.Equal(8, pm.playerSubstanceInventory.amount[0]);
            // The old record's two amounts fill indices 0 and 1; index 2 keeps its 0.
            Assert.Equal(2, pm.playerSubstanceInventory.amount[1]);
            Assert.Equal(0, pm.playerSubstanceInventory.amount[2]);
            // The counter shows index 0, which came from the old record.
            Assert.Equal("8", counter.last);
        }

        [Fact]
        public void DiscoveredShapes_AreSavedAndLoaded()
        {
            Analytics.Events.Clear();
            pm.DiscoverPrimitive(PrimManager.BasicPrimitive.CUBE);
            // The second discovery of the same shape adds no analytics event.
            pm.DiscoverPrimitive(PrimManager.BasicPrimitive.CUBE);
            Assert.Single(Analytics.Events);
            // Discovering also writes the hintshapes file straight away.
            Assert.True(File.Exists(PatternsSaveInterface.getFullFileName("hintshapes")));

            // A new session starts with nothing discovered until the hints are loaded.
            Object.DestroyImmediate(pm.gameObject);
            // The first manager was destroyed immediately rather than at the end of the frame, so
            // only this one is live.
            PrimManager next = new GameObject("PrimManager").AddComponent<PrimManager>();
            Assert.False(next.HaveWeDiscovered(PrimManager.BasicPrimitive.CUBE));
            next.LoadDiscoveredShapes();
            Assert.True(next.HaveWeDiscovered(PrimManager.BasicPrimitive.CUBE));
            Assert.False(next.HaveWeDiscovered(PrimManager.BasicPrimitive.TETRAHEDRON));

            // The reset clears them and saves the cleared hints.
            PrimManager.ResetDiscovers();
            // ResetDiscovers is static and acts on the live manager.
            Assert.False(next.HaveWeDiscovered(PrimManager.BasicPrimitive.CUBE));
            next.LoadDiscoveredShapes();
            // Loading again still finds nothing, which shows the cleared set was written to the
            // file and not only dropped from memory.
            Assert.False(next.HaveWeDiscovered(PrimManager.BasicPrimitive.CUBE));
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        /// <summary>
        /// Sets the active state before AddComponent, so an inactive panel's Awake waits until the
        /// game shows it.
        /// </summary>
        static T Panel<T>(GameObject parent, bool active) where T : Component
        {
            // Each panel's object is named after its component type.
            GameObject go = Child(parent, typeof(T).Name);
            go.SetActive(active);
            return go.AddComponent<T>();
        }

        // The rest of the game's scene, then the game started as the main screen's play button does
        // and run until it has loaded.
        void Launch(bool newGame)
        {
            // A debug build is registered; the debug-key test switches to final later.
            TestScene.RegisterBuild().type = BuildMode.debug;
            new GameObject("MasterObject").AddComponent<MasterObject>();
            new GameObject("GUIInitializer").AddComponent<GUIInitializer>();
            new GameObject("WorldConstructionBench").AddComponent<WorldConstructionBench>();
            new GameObject("CharacterBench").AddComponent<CharacterBench>();
            // One material serves for both normal and highlight rendering and is also given to the
            // tile prefabs.
            pm.uberMaterial = pm.highlightMaterial = new Material(Shader.Find("Diffuse"));
            TestScene.SetTilePrefabs(pm, true, pm.uberMaterial, "workbench");
            GameObject h = hud.gameObject;
            hud.cameraButton = Child(h, "Camera").AddComponent<MUIButton>();
            hud.menuButton = Child(h, "Menu").AddComponent<MUIButton>();
            hud.repeatButton = Child(h, "Repeat").AddComponent<MUIButton>();
            hud.substanceButton = Child(h, "Substance").AddComponent<MUIButton>();
            hud.unequipButton = Child(h, "Unequip").AddComponent<MUIButton>();
            hud.inventoryButton = Child(h, "Inventory").AddComponent<MUIButton>();
            // Ten quick slots, each with a PrimitiveMesh child holding a MeshFilter and
            // MeshRenderer for the slot's icon; the continue test expects slot 0's icon to get
            // vertices.
            hud.quickSlot = new MUIButton[10];
            for (int i = 0; i < 10; i++)
            {
                hud.quickSlot[i] = Child(h, "Slot " + i).AddComponent<MUIButton>();
                GameObject icon = Child(hud.quickSlot[i].gameObject, "PrimitiveMesh");
                icon.AddComponent<MeshFilter>();
                icon.AddComponent<MeshRenderer>();
            }
            // The HUD's parent is the Screens object from Build, so every panel is a sibling under
            // ParentOfDisabled.
            GameObject screens = h.transform.parent.gameObject;
            // Main and loading screens start active, and the game is expected to hide both once it
            // has loaded. The array fields are given empty arrays rather than left null.
            Panel<UIMainScreen>(screens, true).mainButtons = new MUIButton[0];
            Panel<UILoadingScreen>(screens, true);
            Panel<UIInventoryScreen>(screens, false).inventorySlots = new MUIButton[0];
            Panel<UIOptionsScreen>(screens, false).planetControls = new GameObject[0];
            Panel<UISubstanceScreen>(screens, false).substanceEntries = new Transform[0];
            Panel<UIWorkBench>(screens, false);
            UIMainMenu menu = Panel<UIMainMenu>(screens, false);
            // The dialog starts hidden; SaveAll is expected to show it after a normal save.
            menu.saveSuccessfulDialog = Child(menu.gameObject, "Saved");
            menu.saveSuccessfulDialog.SetActive(false);

            // doneLoading is static, and a test that launches twice would otherwise see it already
            // true from the first session.
            PrimManager.doneLoading = false;
            // One frame first, so the newly added components have started before LaunchGame runs.
            EngineLoop.Frame();
            pm.LaunchGame(newGame);
            // Up to 100 frames; if loading has not finished by then, the assert below fails the
            // test.
            for (int i = 0; i < 100 && !PrimManager.doneLoading; i++)
                EngineLoop.Frame();
            Assert.True(PrimManager.doneLoading);
        }

        /// <summary>
        /// A one-cube construct in the given substance; tests tell saved constructs apart by
        /// substance alone.
        /// </summary>
        static Construct Cube(Substance.Type substance, Vector3 position)
        {
            Construct c = Construct.CreateEmpty("Cube");
            c.transform.position = position;
            // The shape is added at the construct's own position with no rotation.
            c.AddShapeDetail(new ShapeDetail(6, substance, (int)PrimManager.BasicPrimitive.CUBE), position, Quaternion.identity);
            // Gives the construct a render mesh; the pattern test checks that the mesh has
            // vertices.
            c.RecreateRenderMesh();
            return c;
        }

        /// <summary>
        /// Asserts exactly one shape, then returns that shape's substance.
        /// </summary>
        static Substance.Type SubstanceOf(Construct c)
        {
            Assert.Equal(1, c.GetNumShapes());
            return c.GetShapeDetail(0).substance;
        }

        /// <summary>
        /// The anchor is construct 0. The temporary constructs are destroyed once turned into
        /// records, so only the cluster built from the records stays in the scene.
        /// </summary>
        static Cluster TwoCubeCluster()
        {
            ClusterInfo01 info = new ClusterInfo01 { anchorConstructSeqIndex = 0, constructs = new ConstructInfoBase[2] };
            for (int i = 0; i < 2; i++)
            {
                // TYPE_10 + i gives TYPE_10 and then TYPE_11, which the continue test looks for at
                // cluster construct 1.
                Construct c = Cube(Substance.Type.TYPE_10 + i, Vector3.zero);
                info.constructs[i] = c.ConstructToInfoWithConstructConnection();
                Object.DestroyImmediate(c.gameObject);
            }
            return Cluster.FromClusterInfo(info, Vector3.zero, Quaternion.identity, false, true);
        }

        bool Saved(string key, bool forThisSave)
        {
            return PatternsSaveInterface.instance.Exists(key, forThisSave);
        }

        /// <summary>
        /// Holds the key down for exactly one frame and then releases it, so code reading the key
        /// that frame acts once.
        /// </summary>
        static void Press(KeyCode key)
        {
            Input.SetKey(key, true);
            EngineLoop.Frame();
            Input.SetKey(key, false);
        }

        [Fact]
        public void Launch_NewGameThenContinue_BringsTheSessionBack()
        {
            Launch(true);
            Assert.True(hud.gameObject.activeSelf);
            Assert.True(hud.quickSlot[0].transform.Find("PrimitiveMesh").GetComponent<MeshFilter>().sharedMesh.vertexCount > 0);
            Assert.False(UILoadingScreen.instance.gameObject.activeSelf);
            Assert.False(UIMainScreen.instance.gameObject.activeSelf);

            WorldConstructionBench bench = WorldConstructionBench.instance;
            // Each object gets its own substance so it can be recognised after the reload: ground
            // TYPE_05 as a master at (0, -1, 0) without a Rigidbody, rock TYPE_07 at (3, 4, 5)
            // with one, and the character bench TYPE_09.
            Construct ground = Cube(Substance.Type.TYPE_05, new Vector3(0, -1, 0));
            ground.masterConstruct = true;
            bench.AddToWorldConstructs(ground);
            Construct rock = Cube(Substance.Type.TYPE_07, new Vector3(3, 4, 5));
            rock.gameObject.AddComponent<Rigidbody>();
            bench.AddToWorldConstructs(rock);
            CharacterBench.instance.constructs.Add(Cube(Substance.Type.TYPE_09, Vector3.zero));
            // The construct is saved as pattern 1 and the cluster as pattern 2; the scene pattern
            // and the 40 of substance 4 complete the state.
            pm.SavePlayerPattern(Cube(Substance.Type.TYPE_03, Vector3.zero));
            pm.SavePlayerPattern(TwoCubeCluster());
            pm.scenePatternInventory.Add(Cube(Substance.Type.TYPE_08, Vector3.zero));
            pm.playerSubstanceInventory.amount[4] = 40;
            // The planet record is written directly with spawn point (1, 2, 3), which continuing
            // should give both to WorldEditManager and to the Dude.
            PatternsSaveInterface.instance.SaveBinaryData(() => new PlanetInfo { spawnPoint = new SerializableVector3 { x = 1, y = 2, z = 3 } }, "planetInfo");
            // The main menu is active for SaveAll, as in the other tests that expect a full save.
            UIMainMenu.instance.gameObject.SetActive(true);
            PrimManager.SaveAll();
            // The scene and artist pattern libraries are saved by WorldEditManager calls of their
            // own.
            WorldEditManager.instance.SaveScenePatternInventory();
            WorldEditManager.instance.SaveArtistPatternInventory();

            // Build gives fresh managers over the same root, and Launch(false) continues the saved
            // game instead of starting a new one.
            Build();
            Launch(false);

            Construct[] world = WorldConstructionBench.instance.GetWorldConstructs();
            // Only the two world constructs come back, each at its saved position; the Rigidbody
            // returns on the rock and not on the ground.
            Assert.Equal(2, world.Length);
            Construct g = world.Single(c => c.masterConstruct);
            Assert.Equal(Substance.Type.TYPE_05, SubstanceOf(g));
            Assert.Equal(new Vector3(0, -1, 0), g.transform.position);
            Assert.Null(g.rigidbody);
            Construct r = world.Single(c => !c.masterConstruct);
            Assert.Equal(Substance.Type.TYPE_07, SubstanceOf(r));
            Assert.Equal(new Vector3(3, 4, 5), r.transform.position);
            Assert.NotNull(r.rigidbody);
            Assert.Equal(Substance.Type.TYPE_09, SubstanceOf(CharacterBench.instance.constructs.Single()));

            Assert.Equal(2, pm.playerPatternInventory.Count);
            // The saved pattern numbers come back: the construct is 1, loaded hidden, and the
            // cluster is 2.
            Construct pattern = Assert.IsType<Construct>(pm.GetPattern(1));
            Assert.Equal(Substance.Type.TYPE_03, SubstanceOf(pattern));
            Assert.False(pattern.gameObject.activeSelf);
            Cluster cluster = Assert.IsType<Cluster>(pm.GetPattern(2));
            Assert.Equal(2, cluster.GetNumConstructs());
            // Construct 1 of the cluster is the TYPE_11 cube, so the order of constructs inside
            // the cluster is kept.
            Assert.Equal(Substance.Type.TYPE_11, SubstanceOf(cluster.GetConstruct(1)));
            // Pattern bar slots 0 and 1 point at patterns 1 and 2.
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(ActionBarItem.ActionBarItemType.PATTERN, ActionBars.instance.GetItemInSlot(ActionBars.PATTERN_INVENTORY_BAR, i).itemType);
                Assert.Equal(i + 1, ActionBars.instance.GetItemInSlot(ActionBars.PATTERN_INVENTORY_BAR, i).indexForType);
            }
            Assert.Equal(Substance.Type.TYPE_08, SubstanceOf((Construct)pm.scenePatternInventory.Single()));
            Assert.Equal(40, pm.playerSubstanceInventory.amount[4]);
            Assert.Equal(new Vector3(1, 2, 3), WorldEditManager.instance.spawnPoint);
            // The Dude is placed at the saved spawn point.
            Assert.Equal(new Vector3(1, 2, 3), GameManager.instance.dude.transform.position);
        }

        [Fact]
        public void SaveAll_WritesTheSaveAndTheSharedRecords_ResetForSceneClearsTheWorldNotTheLibrary()
        {
            Launch(true);
            WorldConstructionBench.instance.AddToWorldConstructs(Cube(Substance.Type.TYPE_05, Vector3.zero));
            CharacterBench.instance.constructs.Add(Cube(Substance.Type.TYPE_09, Vector3.zero));
            pm.SavePlayerPattern(Cube(Substance.Type.TYPE_03, Vector3.zero));
            pm.playerSubstanceInventory.amount[4] = 40;
            pm.DiscoverPrimitive(PrimManager.BasicPrimitive.CUBE);
            UIMainMenu.instance.gameObject.SetActive(true);

            PrimManager.SaveAll();
            // Per-save records are the world, debris, character, substances and the hotkey bar
            // items_3.
            foreach (string key in new[] { "data", "debris", "character", "substances", "items_3" })
                Assert.True(Saved(key, true), key);
            // Shared records are the pattern library and bars 0 to 2.
            foreach (string key in new[] { "patterns", "items_0", "items_1", "items_2" })
                Assert.True(Saved(key, false), key);
            Assert.True(UIMainMenu.instance.saveSuccessfulDialog.activeSelf);

            // ResetForScene deletes the save's world, debris, character and substance records but
            // keeps items_3 and the shared library.
            PrimManager.ResetForScene();
            foreach (string key in new[] { "data", "debris", "character", "substances" })
                Assert.False(Saved(key, true), key);
            Assert.True(Saved("items_3", true));
            Assert.True(Saved("patterns", false));
            Assert.Empty(WorldConstructionBench.instance.GetWorldConstructs());
            Assert.Empty(CharacterBench.instance.constructs);
            Assert.Equal(0, pm.playerSubstanceInventory.amount[4]);
            Assert.False(pm.HaveWeDiscovered(PrimManager.BasicPrimitive.CUBE));
            // Pattern 1 and its bar slot survive in memory as well.
            Assert.NotNull(pm.GetPattern(1));
            Assert.Equal(ActionBarItem.ActionBarItemType.PATTERN, ActionBars.instance.GetItemInSlot(ActionBars.PATTERN_INVENTORY_BAR, 0).itemType);
        }

        [Fact]
        public void ArtEditMode_SaveAllWritesOnlyPatternsAndBars_ResetForSceneKeepsTheSubstances()
        {
            Launch(true);
            // Art-edit mode changes what SaveAll and ResetForScene touch; this is set after the
            // launch.
            WorldEditManager.instance.inArtEditMode = true;
            WorldConstructionBench.instance.AddToWorldConstructs(Cube(Substance.Type.TYPE_05, Vector3.zero));
            pm.SavePlayerPattern(Cube(Substance.Type.TYPE_03, Vector3.zero));
            pm.playerSubstanceInventory.amount[4] = 40;

            // Only the shared patterns and bars are written: no per-save records, and no save
            // dialog.
            PrimManager.SaveAll();
            Assert.True(Saved("patterns", false));
            Assert.True(Saved("items_0", false));
            Assert.False(Saved("data", true));
            Assert.False(Saved("substances", true));
            Assert.False(UIMainMenu.instance.saveSuccessfulDialog.activeSelf);

            // The reset still clears the world but leaves the 40 of substance 4.
            PrimManager.ResetForScene();
            Assert.Empty(WorldConstructionBench.instance.GetWorldConstructs());
            Assert.Equal(40, pm.playerSubstanceInventory.amount[4]);
        }

        [Fact]
        public void ResetAll_EmptiesTheLibraryTheBarsAndEveryRecord()
        {
            Launch(true);
            Construct pattern = Cube(Substance.Type.TYPE_03, Vector3.zero);
            // The pattern is kept in a local so its object can be checked after the reset.
            pm.SavePlayerPattern(pattern);
            ActionBarItem hotkey = new ActionBarItem { itemType = ActionBarItem.ActionBarItemType.TILE, indexForType = (int)PrimManager.BasicPrimitive.SQUARE };
            ActionBars.instance.SetItemInSlot(ActionBars.HOTKEY_BAR, 1, hotkey);
            pm.playerSubstanceInventory.amount[4] = 40;
            UIMainMenu.instance.gameObject.SetActive(true);
            PrimManager.SaveAll();

            // ResetAll removes shared and per-save records alike.
            PrimManager.ResetAll();
            Assert.Empty(pm.playerPatternInventory);
            // The pattern's object is deactivated and emptied of shapes.
            Assert.False(pattern.gameObject.activeSelf);
            Assert.Equal(0, pattern.GetNumShapes());
            Assert.Equal(ActionBarItem.ActionBarItemType.EMPTY, ActionBars.instance.GetItemInSlot(ActionBars.PATTERN_INVENTORY_BAR, 0).itemType);
            Assert.Equal(0, pm.playerSubstanceInventory.amount[4]);
            foreach (string key in new[] { "patterns", "items_0", "items_1", "items_2" })
                Assert.False(Saved(key, false), key);
            foreach (string key in new[] { "data", "substances", "items_3" })
                Assert.False(Saved(key, true), key);

            // Nothing comes back in the next session.
            Build();
            // The relaunch continues from a root with no records left.
            Launch(false);
            Assert.Empty(pm.playerPatternInventory);
            // Hotkey slot 1 is EMPTY because items_3 was deleted too.
            Assert.Equal(ActionBarItem.ActionBarItemType.EMPTY, ActionBars.instance.GetItemInSlot(ActionBars.HOTKEY_BAR, 1).itemType);
        }

        [Fact]
        public void SavePlayerPattern_NumbersHidesAndSlotsEachPattern_AnEqualOneKeepsTheFirstIndex()
        {
            Launch(true);
            // The cube stands at (2, 0, 0); the matching cube below stands at (9, 0, 0).
            Construct a = Cube(Substance.Type.TYPE_03, new Vector3(2, 0, 0));
            pm.SavePlayerPattern(a);
            Assert.True(a.isPattern);
            Assert.Equal(1, a.patternIndex);
            Assert.Same(a, pm.GetPattern(1));
            // Saved patterns are moved under the "Master Pattern Inventory" object and hidden,
            // keeping their mesh.
            Assert.Equal("Master Pattern Inventory", a.transform.parent.name);
            Assert.False(a.gameObject.activeSelf);
            Assert.True(a.GetMesh().vertexCount > 0);
            Assert.Equal(ActionBarItem.ActionBarItemType.PATTERN, ActionBars.instance.GetItemInSlot(ActionBars.PATTERN_INVENTORY_BAR, 0).itemType);
            Assert.Equal(1, ActionBars.instance.GetItemInSlot(ActionBars.PATTERN_INVENTORY_BAR, 0).indexForType);

            // The same shapes in the same substance, wherever they stand, are that pattern.
            Construct same = Cube(Substance.Type.TYPE_03, new Vector3(9, 0, 0));
            // With -1 instead of a loaded index, an equal pattern is matched to the existing 1.
            Assert.Equal(1, pm.AddPatternToPlayerInventory(same, -1));
            // The matched copy is neither parented nor added to the list.
            Assert.Null(same.transform.parent);
            Assert.Single(pm.playerPatternInventory);

            // A loaded index is kept, and later patterns are numbered after it; clusters are never copies.
            Assert.Equal(7, pm.AddPatternToPlayerInventory(Cube(Substance.Type.TYPE_04, Vector3.zero), 7));
            // Index 7 was used as given and put on no bar, so this save is numbered 8 and takes
            // pattern bar slot 1.
            pm.SavePlayerPattern(Cube(Substance.Type.TYPE_05, Vector3.zero));
            Assert.Equal(Substance.Type.TYPE_05, SubstanceOf((Construct)pm.GetPattern(8)));
            Assert.Equal(8, ActionBars.instance.GetItemInSlot(ActionBars.PATTERN_INVENTORY_BAR, 1).indexForType);
            // The two equal clusters are numbered 9 and 10; the second is not matched to the
            // first.
            pm.SavePlayerPattern(TwoCubeCluster());
            pm.SavePlayerPattern(TwoCubeCluster());
            Assert.IsType<Cluster>(pm.GetPattern(10));
        }

        [Fact]
        public void EditorSaves_ScenePatternsLoadAddedOrReplacing_ArtistLibraryWithTheStoredName()
        {
            Launch(true);
            WorldEditManager wem = WorldEditManager.instance;
            Construct scene = Cube(Substance.Type.TYPE_08, Vector3.zero);
            pm.scenePatternInventory.Add(scene);
            // Two entries to start with, so the test can see the save replace the array.
            wem.savedPatternInventory = new UnityPatternInventoryInfo[2];
            wem.SaveScenePatternInventory();
            // After saving, the array is empty and the scene list still holds the original object.
            Assert.Empty(wem.savedPatternInventory);
            Assert.Same(scene, pm.scenePatternInventory.Single());

            // Loading with false adds the loaded copy after the existing entry, hidden under
            // "Scene Pattern Inventory".
            ArtConstructManager.LoadPatternInventory(false);
            Assert.Equal(2, pm.scenePatternInventory.Count);
            Construct copy = (Construct)pm.scenePatternInventory[1];
            Assert.Equal(Substance.Type.TYPE_08, SubstanceOf(copy));
            Assert.False(copy.gameObject.activeSelf);
            Assert.Equal("Scene Pattern Inventory", copy.transform.parent.name);
            // Loading with true replaces the list: neither earlier object stays in it, and the
            // original has no shapes left.
            ArtConstructManager.LoadPatternInventory(true);
            Construct only = (Construct)pm.scenePatternInventory.Single();
            Assert.NotSame(scene, only);
            Assert.NotSame(copy, only);
            Assert.Equal(0, scene.GetNumShapes());

            PlayerPrefs.SetString("artistName", "Ada");
            // With the manager's artistName empty, saving the artist library takes the name stored
            // in PlayerPrefs.
            wem.artistName = "";
            pm.SavePlayerPattern(TwoCubeCluster());
            // The artist save writes the shared patterns, clusters and items_2 records checked
            // below.
            wem.SaveArtistPatternInventory();
            Assert.Equal("Ada", wem.artistName);
            // A freshly created manager saves too, with its own artistName never set.
            ScriptableObject.CreateInstance<WorldEditManager>().SaveArtistPatternInventory();
            Assert.Equal("Ada", PlayerPrefs.GetString("artistName", "")); // a newly loaded manager keeps the stored name
            foreach (string key in new[] { "patterns", "clusters", "items_2" })
                Assert.True(Saved(key, false), key);
        }

        [Fact]
        public void DebugKeys_F1F2F3_WorkOutsideFinalBuilds()
        {
            Launch(true);
            // F2 sets substance amounts to 2000, checked here at index 0 and index 62.
            Press(KeyCode.F2);
            Assert.Equal(2000, pm.playerSubstanceInventory.amount[0]);
            Assert.Equal(2000, pm.playerSubstanceInventory.amount[62]);

            // The inventory screen shows the whole inventory bar, every catalogue entry F1 puts on it.
            int barLength = ActionBars.instance.GetBarLength(ActionBars.SHAPE_INVENTORY_BAR);
            // One slot per entry of the shape inventory bar, each with a PrimitiveMesh icon child,
            // so every bar entry has a button to draw into.
            MUIButton[] slots = UIInventoryScreen.instance.inventorySlots = new MUIButton[barLength];
            for (int i = 0; i < barLength; i++)
            {
                slots[i] = Child(UIInventoryScreen.instance.gameObject, "Slot " + i).AddComponent<MUIButton>();
                Child(slots[i].gameObject, "PrimitiveMesh").AddComponent<MeshFilter>().gameObject.AddComponent<MeshRenderer>();
            }

            // F1 adds OCTAHEDRON to the master shape inventory and to the bars, and puts EAT in
            // quick bar slot 1.
            Press(KeyCode.F1);
            Assert.Contains(pm.masterShapeInventory, t => t.GetComponent<Prim>().primIndex == (int)PrimManager.BasicPrimitive.OCTAHEDRON);
            Assert.True(ActionBars.instance.HasShape((int)PrimManager.BasicPrimitive.OCTAHEDRON));
            Assert.Equal((int)MiscInventoryTypes.MISC.EAT, ActionBars.instance.GetItemInSlot(ActionBars.QUICK_BAR, 1).indexForType);
            // The entries without a solid (the last is DOORSTOP) are on the bar too, with an empty icon.
            Assert.True(ActionBars.instance.HasShape((int)PrimManager.BasicPrimitive.DOORSTOP));
            // For each shape slot, the icon has vertices exactly when PrimManager has a template
            // for that index; slots that hold no shape are skipped.
            for (int i = 0; i < barLength; i++)
            {
                ActionBarItem item = ActionBars.instance.GetItemInSlot(ActionBars.SHAPE_INVENTORY_BAR, i);
                if (item.itemType != ActionBarItem.ActionBarItemType.SHAPE)
                    continue;
                bool solid = pm.GetPrimTemplate(item.indexForType) != null;
                Assert.Equal(solid, slots[i].transform.Find("PrimitiveMesh").GetComponent<MeshFilter>().mesh.vertexCount > 0);
            }

            // F3 removes the shapes, moves EAT to quick slot 0 and saves the bars, writing items_3
            // to the save folder and not to the shared one.
            Press(KeyCode.F3);
            Assert.False(ActionBars.instance.HasShape((int)PrimManager.BasicPrimitive.OCTAHEDRON));
            Assert.Equal((int)MiscInventoryTypes.MISC.EAT, ActionBars.instance.GetItemInSlot(ActionBars.QUICK_BAR, 0).indexForType);
            Assert.True(Saved("items_0", false));
            Assert.True(Saved("items_2", false));
            Assert.True(Saved("items_3", true));
            Assert.False(Saved("items_3", false));

            TestScene.RegisterBuild().type = BuildMode.final;
            Press(KeyCode.F2);
            Assert.Equal(2000, pm.playerSubstanceInventory.amount[0]);
        }

        [Fact]
        public void Continue_WithADamagedRecord_LoadsTheRestAndFinishes()
        {
            Launch(true);
            WorldConstructionBench.instance.AddToWorldConstructs(Cube(Substance.Type.TYPE_05, Vector3.zero));
            CharacterBench.instance.constructs.Add(Cube(Substance.Type.TYPE_09, Vector3.zero));
            UIMainMenu.instance.gameObject.SetActive(true);
            PrimManager.SaveAll();
            // Replaces the saved world record with a few bytes, so continuing has to cope with a
            // damaged data record.
            File.WriteAllBytes(PatternsSaveInterface.getFullFileName("data", true), new byte[] { 0xff, 0xff, 0x07, 0x42 });

            Build();
            Launch(false);
            // The world comes back empty, while the character bench still loads from its own
            // record and Launch still reaches doneLoading.
            Assert.Empty(WorldConstructionBench.instance.GetWorldConstructs());
            Assert.Equal(Substance.Type.TYPE_09, SubstanceOf(CharacterBench.instance.constructs.Single()));
        }
    }
}
