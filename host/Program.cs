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
        // The splash shows its logos and signs the player in before the play button is given back.
        while (Splash.instance != null && Splash.instance.gameObject.activeSelf)
            EngineLoop.Frame();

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
            RunLine(line);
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
        BuildDude();
        // The world's bounds and its gravity: a flat world whose ground lies through the origin,
        // pulled down along the world's up.
        GameObject world = new GameObject("World");
        world.AddComponent<DudeOutOfWorld>();
        Gravitoid gravity = world.AddComponent<Gravitoid>();
        gravity.optionalAxis = Vector3.up;
        gravity.flatten = false;
        BuildScreens();
    }

    // The dude with its collider and its model: the model carries the Animation that DudeAnim and
    // GearAnim play (its bones named as DudeAnim looks them up), the animation events, and the joint
    // the equipped tool hangs from. Built switched off so that its inspector values are in place
    // before it wakes.
    static void BuildDude()
    {
        GameObject go = new GameObject("Dude");
        go.SetActive(false);
        go.AddComponent<Dude>();
        go.AddComponent<SphereCollider>().center = new Vector3(0, 1, 0);
        GameObject model = Child(go, "Model");
        model.AddComponent<Animation>();
        GameObject spine = Child(model, "PatternAvatarSpine");
        Child(spine, "PatternAvatarLArmCollarbone");
        GearManager.instance.CharacterAttachJoint = Child(Child(spine, "PatternAvatarRArmCollarbone"), "GearAttachJoint").transform;
        model.AddComponent<TumblerAnimationEvents>();
        go.AddComponent<DudeAnim>().objectToAnimate = model;
        model.AddComponent<GearAnim>().objectToAnimate = model;
        go.SetActive(true);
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
        // Collisions are handled before the impacts they queue break anything.
        new GameObject("CollisionManager").AddComponent<CollisionManager>();
        new GameObject("DestructionManager").AddComponent<DestructionManager>();
        new GameObject("FormationManager").AddComponent<FormationManager>();
        new GameObject("BombManager").AddComponent<BombManager>();
        new GameObject("Gatherables").AddComponent<Gatherables>();
        new GameObject("GearManager").AddComponent<GearManager>();
        ShapeEffectsManager effects = new GameObject("ShapeEffectsManager").AddComponent<ShapeEffectsManager>();
        foreach (string type in new[] { "Equilateral", "Isosceles", "Square" })
        {
            foreach (string kind in new[] { "break", "mining", "selection" })
                Set(effects, kind + "Effect" + type, EffectPrefab(kind + " " + type));
            Set(effects, "strainEffect" + type, new[] { EffectPrefab("strain0 " + type), EffectPrefab("strain1 " + type),
                EffectPrefab("strain2 " + type), EffectPrefab("strain3 " + type) });
        }
        Set(effects, "strainEffectsPrefabs", new[] { EffectPrefab("strain0"), EffectPrefab("strain1"), EffectPrefab("strain2"), EffectPrefab("strain3") });
        new GameObject("EnvironmentEffectsManager").AddComponent<EnvironmentEffectsManager>();
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("SoundEventManager").AddComponent<SoundEventManager>().soundEventData = SoundEvents();
        new GameObject("WindManager").AddComponent<WindManager>();
        new GameObject("GUIInitializer").AddComponent<GUIInitializer>();
    }

    // A blank effect: a mesh with its own material and one clip.
    static Transform EffectPrefab(string name)
    {
        GameObject go = new GameObject("Effect " + name);
        EngineLoop.MakePrefab(go);
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>().sharedMaterial = Blank(name);
        AnimationClip clip = new AnimationClip();
        clip.length = 1f;
        go.AddComponent<Animation>().AddClip(clip, "pulse");
        return go.transform;
    }

    // The sound events of the data's table (Json/NonSync/SoundEventEntry.json), each naming a blank
    // sound event that plays one silent clip, held by the AssetManager.
    static SoundEventData SoundEvents()
    {
        List<SoundEventEntry> entries = new List<SoundEventEntry>();
        foreach (ManagedEntry entry in JsonManager.ManagedEntriesDictionary[typeof(SoundEventEntry)].Values)
        {
            SoundEventEntry sound = (SoundEventEntry)entry;
            entries.Add(sound);
            SoundEvent blank = ScriptableObject.CreateInstance<SoundEvent>();
            blank.name = sound.soundEvent.name;
            AudioClip clip = new AudioClip();
            clip.name = sound.displayName;
            blank.subEvents = new[] { new SoundEvent.SubEvent { clips = new[] { clip } } };
            AssetManager.instance.AddAsset(blank);
        }
        return new SoundEventData { entries = entries.ToArray() };
    }

    // The UI lies away from the world, so that the world's queries never meet its colliders. The
    // orthographic UI camera looks along +z at a grid of cells one unit wide, 72 pixels on the
    // 1280x720 screen: cell (row, col), rows 0-8 from the top and columns 0-15 from the left, has its
    // middle at pixel (100 + 72 col, 648 - 72 row) from the screen's bottom left.
    static readonly Vector3 UiOrigin = new Vector3(0, 1000, 0);

    // The UI camera with its pointer, the splash, and the screens under the parent of disabled
    // screens: the main screen, the loading screen and the HUD showing, the rest switched off until
    // the game opens them. Each button has its own cell.
    static void BuildScreens()
    {
        GameObject uiCamera = new GameObject("UI Camera", typeof(Camera));
        uiCamera.camera.orthographic = true;
        uiCamera.transform.position = UiOrigin + new Vector3(0, 0, -10);
        uiCamera.AddComponent<MUISystem>();
        Child(uiCamera, "Mouse Pointer").AddComponent<UIMousePointer>();

        GameObject ui = new GameObject("UI");
        ui.transform.position = UiOrigin;
        ui.AddComponent<ParentOfDisabled>();

        GameObject splash = Child(ui, "Splash");
        splash.AddComponent<MeshFilter>();
        splash.AddComponent<MeshRenderer>();
        Splash s = splash.AddComponent<Splash>();
        s.logos = new[] { Blank("logo0"), Blank("logo1"), Blank("sign in") };
        s.waits = new[] { 1f, 1f };

        UIMainScreen main = Child(ui, "Main Screen").AddComponent<UIMainScreen>();
        main.mainButtons = Buttons(main.gameObject, "Play", 1, false, 4, 7);
        Child(ui, "Loading Screen").AddComponent<UILoadingScreen>();

        UIInGameHud hud = Child(ui, "HUD").AddComponent<UIInGameHud>();
        string[] names = { "Camera", "Menu", "Repeat", "Substance", "Unequip", "Inventory" };
        MUIButton[] top = new MUIButton[names.Length];
        for (int i = 0; i < names.Length; i++)
            top[i] = Buttons(hud.gameObject, names[i], 1, false, 0, i)[0];
        hud.cameraButton = top[0];
        hud.menuButton = top[1];
        hud.repeatButton = top[2];
        hud.substanceButton = top[3];
        hud.unequipButton = top[4];
        hud.inventoryButton = top[5];
        hud.quickSlot = Buttons(hud.gameObject, "QuickSlot", ActionBars.instance.GetBarLength(ActionBars.QUICK_BAR), true, 8, 0);
        hud.substanceButtons = Buttons(hud.gameObject, "SubstanceButton", 8, false, 7, 0);
        foreach (MUIButton b in hud.substanceButtons)
        {
            Child(b.gameObject, "SubstanceMesh").AddComponent<MeshRenderer>().sharedMaterial = Blank("substance");
            Label(b.gameObject, "SubstanceCounter");
            Label(b.gameObject, "SubstanceName");
        }

        UIInventoryScreen inventory = Hidden<UIInventoryScreen>(ui, "Inventory");
        inventory.inventorySlots = Buttons(inventory.gameObject, "Slot", ActionBars.instance.GetBarLength(ActionBars.SHAPE_INVENTORY_BAR), true, 1, 0);

        UISubstanceScreen substances = Hidden<UISubstanceScreen>(ui, "Substances");
        substances.substanceEntries = new Transform[(int)Substance.Type.COUNT];
        for (int i = 0; i < substances.substanceEntries.Length; i++)
        {
            GameObject entry = Place(Child(substances.gameObject, "Entry " + i), 1 + i / 16, i % 16);
            foreach (string key in new[] { "SubstanceName", "SubstanceAmount", "SubstanceChange" })
                Label(entry, key);
            substances.substanceEntries[i] = entry.transform;
        }

        UIMainMenu menu = Hidden<UIMainMenu>(ui, "Main Menu");
        menu.saveSuccessfulDialog = Child(menu.gameObject, "Save Successful");
        menu.saveSuccessfulDialog.SetActive(false);

        UIOptionsScreen options = Hidden<UIOptionsScreen>(ui, "Options");
        options.planetControls = new GameObject[] { Child(options.gameObject, "Save"), Child(options.gameObject, "Leave Planet") };
        // The mouse-sensitivity slider spans four cells of row 6, its thumb moving along it.
        GameObject slider = Place(Child(options.gameObject, "Mouse Sensitivity"), 6, 6);
        slider.transform.position += new Vector3(1.5f, 0, 0);
        slider.AddComponent<BoxCollider>().size = new Vector3(4f, 0.9f, 0.1f);
        slider.AddComponent<MouseSensitivity>().thumb = Child(slider, "Thumb").transform;

        UIWorkBench workBench = Hidden<UIWorkBench>(ui, "WorkBench");
        workBench.tileButtons = Buttons(workBench.gameObject, "Tile", 3, false, 5, 0);

        UIHelpScreen help = Hidden<UIHelpScreen>(ui, "Help");
        help.closeButton = Buttons(help.gameObject, "Close", 1, false, 0, 15)[0];
        help.textBody = Label(help.gameObject, "HelpText");
    }

    // A screen that starts switched off, as DisabledSingleton expects.
    static T Hidden<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = Child(parent, name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    // Buttons in the cells from (row, col) on, each with a collider filling its cell; a slot button
    // carries the icon mesh and the counter text the HUD fills.
    static MUIButton[] Buttons(GameObject parent, string name, int count, bool slots, int row, int col)
    {
        MUIButton[] buttons = new MUIButton[count];
        for (int i = 0; i < count; i++)
        {
            GameObject go = Place(Child(parent, count == 1 ? name : name + " " + i), row + (col + i) / 16, (col + i) % 16);
            go.AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 0.1f);
            buttons[i] = go.AddComponent<MUIButton>();
            if (!slots) continue;
            GameObject icon = Child(go, "PrimitiveMesh");
            icon.AddComponent<MeshFilter>();
            icon.AddComponent<MeshRenderer>();
            Child(go, "NewText").AddComponent<BitmapTextRenderer>();
        }
        return buttons;
    }

    static GameObject Place(GameObject go, int row, int col)
    {
        go.transform.position = UiOrigin + new Vector3(col - 7.5f, 4 - row, 0);
        return go;
    }

    // A text that shows what is handed to its key (no font: the text is kept, nothing is drawn).
    static BitmapTextRenderer Label(GameObject parent, string key)
    {
        BitmapTextRenderer text = Child(parent, key).AddComponent<BitmapTextRenderer>();
        text.replacementKey = key;
        return text;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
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

    // One line of input: "@X:Y" moves the pointer to pixel (X, Y) from the screen's bottom left,
    // "down" and "up" press and release the left mouse button and keep it so, and key names (Mouse0
    // among them) are pressed for one frame and released in the next.
    internal static void RunLine(string line)
    {
        string[] names = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string name in names)
        {
            KeyCode k;
            string[] point = name.StartsWith("@") ? name.Substring(1).Split(':') : null;
            float x, y;
            if (point != null && point.Length == 2 && float.TryParse(point[0], out x) && float.TryParse(point[1], out y))
                Input.SetMousePosition(new Vector3(x, y, 0));
            else if (name == "down" || name == "up") Input.SetMouseButton(0, name == "down");
            else if (Enum.TryParse(name, true, out k)) keys.Add(k);
            else Debug.LogWarning("Unknown key " + name);
        }
        foreach (KeyCode k in keys) Input.SetKey(k, true);
        EngineLoop.Frame();
        foreach (KeyCode k in keys) Input.SetKey(k, false);
        if (keys.Count > 0) EngineLoop.Frame();
    }
}
