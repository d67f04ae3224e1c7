// The start: plays the engine's part for the game's code. It sets the data and save folders,
// creates what the game's scene would hold, calls the game's own start as the main screen's play
// button would, and runs frames, pressing the keys named on each line of standard input for one
// frame, until the input ends; then it saves the game the way the game's own save does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
    const int MaxLoadFrames = 3000;

    public static int Main(string[] args)
    {
        string data = Path.Combine(AppContext.BaseDirectory, "Assets");
        string save = Path.Combine(Directory.GetCurrentDirectory(), "run", "save");
        bool forceNew = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--new") forceNew = true;
            else if (args[i] == "--data" && i + 1 < args.Length) data = Path.GetFullPath(args[++i]);
            else if (args[i] == "--save" && i + 1 < args.Length) save = Path.GetFullPath(args[++i]);
            else { Console.Error.WriteLine("usage: host [--data DIR] [--save DIR] [--new]"); return 2; }
        }
        Directory.CreateDirectory(save);
        Application.SetDataPath(data);
        Application.SetPersistentDataPath(save);
        Debug.Log("Data folder " + data + ", save folder " + save);

        BuildScene();
        // The scene's first frame: PrimManager.Start builds the template tiles, MasterObject
        // initialises the managers, the HUD wires its quick slots. Then the main screen shows
        // and the HUD hides until the game is loaded.
        EngineLoop.Frame();
        UIInGameHud.instance.gameObject.SetActive(false);

        bool newGame = forceNew || !PatternsSaveInterface.instance.Exists("data", true);
        PrimManager.instance.LaunchGame(newGame);
        while (!PrimManager.doneLoading)
        {
            if (EngineLoop.FrameCount > MaxLoadFrames)
            {
                Debug.LogError("The game did not finish loading in " + MaxLoadFrames + " frames");
                return 1;
            }
            EngineLoop.Frame();
        }
        Debug.Log("Loaded " + (newGame ? "a new game" : "the saved game") + " after " + EngineLoop.FrameCount + " frames: " + Summary());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            KeyCode[] keys = ParseKeys(line);
            foreach (KeyCode k in keys) Input.SetKey(k, true);
            EngineLoop.Frame();
            foreach (KeyCode k in keys) Input.SetKey(k, false);
            if (keys.Length > 0) EngineLoop.Frame();
        }
        Debug.Log("Input ended after " + EngineLoop.FrameCount + " frames: " + Summary());
        // Saved as from the menu's save button, with the menu open.
        UIMainMenu.instance.gameObject.SetActive(true);
        PrimManager.SaveAll();
        return 0;
    }

    // What the player has: the substances, the world's constructs and the items on the bars.
    static string Summary()
    {
        object inventory = Get(PrimManager.instance, "playerSubstanceInventory");
        int[] amount = (int[])Get(inventory, "amount");
        int total = 0, kinds = 0;
        foreach (int a in amount)
        {
            total += a;
            if (a != 0) kinds++;
        }
        int items = 0;
        for (int bar = 0; bar < ActionBars.NUM_BARS; bar++)
            for (int slot = 0; slot < ActionBars.instance.GetBarLength(bar); slot++)
            {
                ActionBarItem item = ActionBars.instance.GetItemInSlot(bar, slot);
                if (item != null && item.itemType != ActionBarItem.ActionBarItemType.EMPTY) items++;
            }
        return "substances " + total + " in " + kinds + " kinds, world constructs "
            + WorldConstructionBench.instance.GetWorldConstructs().Length + ", bar items " + items;
    }

    // The scene: resources, the master object with the data managers, the cameras and the sun,
    // the game's managers and benches, the dude, and the screens.
    static void BuildScene()
    {
        Resources.Register(WorldEditManager.RESOURCE_NAME, ScriptableObject.CreateInstance<WorldEditManager>());
        GeneratedBuildData buildData = ScriptableObject.CreateInstance<GeneratedBuildData>();
        buildData.type = BuildMode.debug;
        Resources.Register("GeneratedBuildData", buildData);

        // Built switched off so that its inspector values are in place before it wakes.
        GameObject master = new GameObject("MasterObject");
        master.SetActive(false);
        master.AddComponent<AssetManager>().assetLists.Add(EffectPlaceholders());
        master.AddComponent<JsonManager>().NonSyncData = ScriptableObject.CreateInstance<JsonFolder>();
        master.AddComponent<BundleManager>();
        master.AddComponent<MasterObject>();
        master.SetActive(true);
        GearPlaceholders();

        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener));
        camera.AddComponent<ExplorationCamera>();
        GameObject sun = new GameObject("Sun", typeof(Light));
        sun.AddComponent<SunController>();
        new GameObject("FocusHandler", typeof(FocusHandler));
        new GameObject("GameCenterParent", typeof(GameCenterParent));

        BuildPrimManager();
        BuildManagers();
        new GameObject("Dude").AddComponent<Dude>();
        BuildScreens();
    }

    // A blank prefab for each effect the substance table names (footsteps, footprints, bounces,
    // slides), as the player's asset list would hold the real ones.
    static AssetList EffectPlaceholders()
    {
        AssetList list = ScriptableObject.CreateInstance<AssetList>();
        list.name = "Effects";
        HashSet<string> names = new HashSet<string>();
        foreach (object row in (Array)Get(Substance.instance, "rows"))
            foreach (string field in new[] { "footstepFX", "footprintFX", "bounceFX", "slideFX" })
            {
                string name = (string)Get(row, field);
                if (name == null || !names.Add(name)) continue;
                GameObject prefab = new GameObject(name);
                EngineLoop.MakePrefab(prefab);
                list.assets.Add(prefab);
            }
        return list;
    }

    // A blank prefab and icon for each tool of the gear table.
    static void GearPlaceholders()
    {
        foreach (ManagedEntry entry in JsonManager.ManagedEntriesDictionary[typeof(GearDamageItemEntry)].Values)
        {
            GearDamageItemEntry gear = (GearDamageItemEntry)entry;
            GameObject prefab = new GameObject(gear.prefabItem.name);
            EngineLoop.MakePrefab(prefab);
            AssetManager.instance.AddAsset(prefab);
            MUITextureAsset icon = ScriptableObject.CreateInstance<MUITextureAsset>();
            icon.name = gear.icon.name;
            AssetManager.instance.AddAsset(icon);
        }
    }

    // PrimManager with its looks and its tile and shape prefabs.
    static void BuildPrimManager()
    {
        PrimManager pm = new GameObject("PrimManager").AddComponent<PrimManager>();
        pm.uberMaterial = Blank("uber");
        pm.uberMaterialZBias = Blank("uberZBias");
        pm.uberTileMaterial = Blank("uberTile");
        pm.highlightMaterial = Blank("highlight");
        pm.highlightSubstanceMaterial = Blank("highlightSubstance");
        pm.hiddenFresnelMaterial = Blank("hiddenFresnel");
        pm.debrisMaterial = Blank("debris");
        pm.highlightRed = new Color(1, 0, 0, 1);
        pm.highlightGreen = new Color(0, 1, 0, 1);
        pm.highlightBlue = new Color(0, 0, 1, 1);

        string[] types = { "Equilateral", "Isosceles", "Square" };
        Tile.TYPE[] tileTypes = { Tile.TYPE.EQUILATERAL, Tile.TYPE.ISOSCELES, Tile.TYPE.SQUARE };
        for (int i = 0; i < 3; i++)
        {
            Set(pm, "workbench" + types[i], TilePrefab(pm, "Workbench " + types[i], tileTypes[i], true));
            Set(pm, "substance1" + types[i], TilePrefab(pm, "Substance1 " + types[i], tileTypes[i], true));
            Set(pm, "substance40" + types[i], TilePrefab(pm, "Substance40 " + types[i], tileTypes[i], true));
            // A cover tile has no collider; ConvertToCoverTile gives it one.
            Set(pm, "cover" + types[i], TilePrefab(pm, "Cover " + types[i], tileTypes[i], false));
        }

        GameObject shape = new GameObject("Shape");
        EngineLoop.MakePrefab(shape);
        shape.AddComponent<MeshFilter>();
        shape.AddComponent<MeshRenderer>().sharedMaterial = pm.uberMaterial;
        shape.AddComponent<MeshCollider>();
        shape.AddComponent<Shape>();
        Set(pm, "shapePrefab", shape.transform);
    }

    // A tile prefab in its plainest true form: the tile's slab mesh as the game computes it, and
    // its corner balls (the isosceles has base 1, long sides 2 and a ball half way up each long
    // side, five in all), ordered as Tile.Awake indexes them.
    static Transform TilePrefab(PrimManager pm, string name, Tile.TYPE type, bool withCollider)
    {
        GameObject go = new GameObject("Tile " + name);
        EngineLoop.MakePrefab(go);
        PrimManager.MeshInfo info = pm.GetTileMeshInfo(type);
        Mesh mesh = new Mesh();
        mesh.name = name;
        mesh.vertices = info.vertices;
        mesh.normals = info.normals;
        mesh.tangents = info.tangents;
        mesh.uv = info.uvs;
        mesh.triangles = info.indices;
        mesh.RecalculateBounds();
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        go.AddComponent<MeshRenderer>().sharedMaterial = Blank(name);
        if (withCollider) go.AddComponent<MeshCollider>().sharedMesh = mesh;
        go.AddComponent<Tile>().tileType = type;

        Vector3[] corners;
        if (type == Tile.TYPE.SQUARE)
            corners = new[] { Tile.squarePoint0, Tile.squarePoint1, Tile.squarePoint2, Tile.squarePoint3 };
        else if (type == Tile.TYPE.ISOSCELES)
            corners = new[] { Tile.isoscelesPoint0, Tile.isoscelesPoint1, (Tile.isoscelesPoint1 + Tile.isoscelesPoint2) / 2,
                Tile.isoscelesPoint2, (Tile.isoscelesPoint2 + Tile.isoscelesPoint0) / 2 };
        else
            corners = new[] { Tile.equilateralPoint0, Tile.equilateralPoint1, Tile.equilateralPoint2 };
        for (int i = 0; i < corners.Length; i++)
        {
            GameObject ball = new GameObject("Ball " + i);
            ball.transform.parent = go.transform;
            ball.transform.localPosition = corners[i];
            ball.AddComponent<MagnetBall>().order = i;
        }
        return go.transform;
    }

    // The game's managers and benches, each on its own object with its inspector defaults;
    // effects, sounds and other art stay empty.
    static void BuildManagers()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("WorldConstructionBench").AddComponent<WorldConstructionBench>();
        new GameObject("CharacterBench").AddComponent<CharacterBench>();
        new GameObject("ShapeBench").AddComponent<ShapeBench>();
        new GameObject("DestructionManager").AddComponent<DestructionManager>();
        new GameObject("CollisionManager").AddComponent<CollisionManager>();
        new GameObject("FormationManager").AddComponent<FormationManager>();
        new GameObject("BombManager").AddComponent<BombManager>();
        new GameObject("Gatherables").AddComponent<Gatherables>();
        new GameObject("GearManager").AddComponent<GearManager>();
        new GameObject("ShapeEffectsManager").AddComponent<ShapeEffectsManager>();
        new GameObject("EnvironmentEffectsManager").AddComponent<EnvironmentEffectsManager>();
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("SoundEventManager").AddComponent<SoundEventManager>();
        new GameObject("WindManager").AddComponent<WindManager>();
        new GameObject("GUIInitializer").AddComponent<GUIInitializer>();
    }

    // The UI camera with its pointer, and the screens under the parent of disabled screens: the
    // main screen, the loading screen and the HUD showing, the rest switched off until the game
    // opens them.
    static void BuildScreens()
    {
        GameObject uiCamera = new GameObject("UI Camera", typeof(Camera));
        uiCamera.AddComponent<MUISystem>();
        Child(uiCamera, "Mouse Pointer").AddComponent<UIMousePointer>();

        GameObject ui = new GameObject("UI");
        ui.AddComponent<ParentOfDisabled>();

        UIMainScreen main = Child(ui, "Main Screen").AddComponent<UIMainScreen>();
        main.mainButtons = Buttons(main.gameObject, "Play", 1, false);
        Child(ui, "Loading Screen").AddComponent<UILoadingScreen>();

        UIInGameHud hud = Child(ui, "HUD").AddComponent<UIInGameHud>();
        hud.cameraButton = Buttons(hud.gameObject, "Camera", 1, false)[0];
        hud.menuButton = Buttons(hud.gameObject, "Menu", 1, false)[0];
        hud.repeatButton = Buttons(hud.gameObject, "Repeat", 1, false)[0];
        hud.substanceButton = Buttons(hud.gameObject, "Substance", 1, false)[0];
        hud.unequipButton = Buttons(hud.gameObject, "Unequip", 1, false)[0];
        hud.inventoryButton = Buttons(hud.gameObject, "Inventory", 1, false)[0];
        hud.quickSlot = Buttons(hud.gameObject, "QuickSlot", ActionBars.instance.GetBarLength(ActionBars.QUICK_BAR), true);
        hud.substanceButtons = Buttons(hud.gameObject, "SubstanceButton", 8, false);
        foreach (MUIButton b in hud.substanceButtons)
            Child(b.gameObject, "SubstanceMesh").AddComponent<MeshRenderer>().sharedMaterial = Blank("substance");

        UIInventoryScreen inventory = Hidden<UIInventoryScreen>(ui, "Inventory");
        inventory.inventorySlots = Buttons(inventory.gameObject, "Slot", 16, true);

        UISubstanceScreen substances = Hidden<UISubstanceScreen>(ui, "Substances");
        substances.substanceEntries = new Transform[(int)Substance.Type.COUNT];
        for (int i = 0; i < substances.substanceEntries.Length; i++)
            substances.substanceEntries[i] = Child(substances.gameObject, "Entry " + i).transform;

        UIMainMenu menu = Hidden<UIMainMenu>(ui, "Main Menu");
        menu.saveSuccessfulDialog = Child(menu.gameObject, "Save Successful");
        menu.saveSuccessfulDialog.SetActive(false);

        UIOptionsScreen options = Hidden<UIOptionsScreen>(ui, "Options");
        options.planetControls = new GameObject[] { Child(options.gameObject, "Save"), Child(options.gameObject, "Leave Planet") };

        UIWorkBench workBench = Hidden<UIWorkBench>(ui, "WorkBench");
        workBench.tileButtons = Buttons(workBench.gameObject, "Tile", 3, false);
    }

    // A screen that starts switched off, as DisabledSingleton expects.
    static T Hidden<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = Child(parent, name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    // Buttons; a slot button carries the icon mesh and the counter text the HUD fills.
    static MUIButton[] Buttons(GameObject parent, string name, int count, bool slots)
    {
        MUIButton[] buttons = new MUIButton[count];
        for (int i = 0; i < count; i++)
        {
            GameObject go = Child(parent, count == 1 ? name : name + " " + i);
            buttons[i] = go.AddComponent<MUIButton>();
            if (!slots) continue;
            GameObject icon = Child(go, "PrimitiveMesh");
            icon.AddComponent<MeshFilter>();
            icon.AddComponent<MeshRenderer>();
            Child(go, "NewText").AddComponent<BitmapTextRenderer>();
        }
        return buttons;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static Material Blank(string name)
    {
        Material m = new Material(Shader.Find("Diffuse"));
        m.name = name;
        return m;
    }

    // Inspector values the game keeps private, as the engine fills them from the scene.
    static void Set(object target, string field, object value)
    {
        Field(target.GetType(), field).SetValue(target, value);
    }

    static object Get(object target, string field)
    {
        return Field(target.GetType(), field).GetValue(target);
    }

    static FieldInfo Field(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (f != null) return f;
        }
        throw new MissingFieldException(type.Name, name);
    }

    static KeyCode[] ParseKeys(string line)
    {
        string[] names = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string name in names)
        {
            KeyCode k;
            if (Enum.TryParse(name, true, out k)) keys.Add(k);
            else Debug.LogWarning("Unknown key " + name);
        }
        return keys.ToArray();
    }
}
