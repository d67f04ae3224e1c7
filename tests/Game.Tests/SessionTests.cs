using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The session's saves: action bars, substance inventory and discovered-shape hints, written
    // to files under a fresh persistentDataPath and read back through PrimManager.
    [Collection("Engine")]
    public class SessionTests
    {
        const string Save = "planetA";

        readonly string root;
        readonly PrimManager pm;
        readonly UIInGameHud hud;
        readonly RecordingReplaceable counter;

        class RecordingReplaceable : Replaceable
        {
            public object last;

            public override void Replace(string key, object replacement)
            {
                last = replacement;
            }
        }

        public SessionTests()
        {
            EngineLoop.Reset();
            root = Path.Combine(Path.GetTempPath(), "SessionTests", Path.GetRandomFileName());
            Application.SetPersistentDataPath(root);
            PatternsSaveInterface.saveName = Save;
            ActionBars.instance.Reset();
            Resources.Register(WorldEditManager.RESOURCE_NAME, ScriptableObject.CreateInstance<WorldEditManager>());

            pm = new GameObject("PrimManager").AddComponent<PrimManager>();
            GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
            gm.dude = new GameObject("Dude").AddComponent<Dude>();

            // The HUD sleeps under the parent of disabled screens, with one substance button whose
            // label records what the counter writes into it.
            GameObject screens = new GameObject("Screens");
            screens.AddComponent<ParentOfDisabled>();
            GameObject hudGo = new GameObject("Hud");
            hudGo.SetActive(false);
            hudGo.transform.parent = screens.transform;
            hud = hudGo.AddComponent<UIInGameHud>();
            hud.quickSlot = new MUIButton[0];
            GameObject button = new GameObject("SubstanceButton");
            button.transform.parent = hudGo.transform;
            hud.substanceButtons = new MUIButton[] { button.AddComponent<MUIButton>() };
            counter = button.AddComponent<RecordingReplaceable>();
            counter.replacementKey = "SubstanceName";
        }

        void LoadPlayerInventory()
        {
            typeof(PrimManager).GetMethod("LoadPlayerInventory", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pm, null);
        }

        [Fact]
        public void ActionBars_AreSavedPerBarAndLoadedBack()
        {
            ActionBars bars = ActionBars.instance;
            bars.LoadShapeIntoFirstQuickSlotAndInventory((int)PrimManager.BasicPrimitive.CUBE);
            ActionBarItem hotkey = new ActionBarItem();
            hotkey.itemType = ActionBarItem.ActionBarItemType.TILE;
            hotkey.indexForType = (int)PrimManager.BasicPrimitive.SQUARE;
            hotkey.substance = 7;
            bars.SetItemInSlot(ActionBars.HOTKEY_BAR, 2, hotkey);

            pm.SavePlayerInventory();
            // Bars 0-2 are the player's own, shared by every save; the hotkey bar belongs to the save.
            Assert.True(File.Exists(Path.Combine(root, "items_0.bytes")));
            Assert.True(File.Exists(Path.Combine(root, "items_2.bytes")));
            Assert.True(File.Exists(Path.Combine(root, Save, "items_3.bytes")));

            bars.Reset();
            LoadPlayerInventory();

            Assert.Equal(ActionBarItem.ActionBarItemType.SHAPE, bars.GetItemInSlot(0, 0).itemType);
            Assert.Equal((int)PrimManager.BasicPrimitive.CUBE, bars.GetItemInSlot(0, 0).indexForType);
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
            string oldKey = "PlayerShapeInventory" + Save;
            PlayerPrefs.SetString(oldKey, "[4, 9, -1]");

            LoadPlayerInventory();

            ActionBars bars = ActionBars.instance;
            Assert.Equal(ActionBarItem.ActionBarItemType.TILE, bars.GetItemInSlot(1, 0).itemType);
            Assert.Equal((int)PrimManager.BasicPrimitive.EQUILATERAL, bars.GetItemInSlot(1, 0).indexForType);
            Assert.Equal(4, bars.GetItemInSlot(1, 1).indexForType);
            Assert.Equal(9, bars.GetItemInSlot(1, 2).indexForType);
            Assert.Equal(ActionBarItem.ActionBarItemType.EMPTY, bars.GetItemInSlot(1, 3).itemType);
            Assert.True(bars.HasShape(9));
            Assert.False(bars.HasShape(5));

            // Saving the bars empties the old list, so a later reset does not bring it back.
            pm.SavePlayerInventory();
            Assert.Equal("", PlayerPrefs.GetString(oldKey, "gone"));
        }

        [Fact]
        public void Substances_AreSavedClearedAndLoaded()
        {
            pm.playerSubstanceInventory.amount[0] = 12;
            pm.playerSubstanceInventory.amount[5] = 3;
            pm.SavePlayerSubstanceInventory();
            Assert.True(PatternsSaveInterface.instance.Exists("substances", true));

            pm.ClearPlayerSubstanceInventory();
            Assert.Equal(0, pm.playerSubstanceInventory.amount[0]);
            Assert.Equal("0", counter.last);

            pm.LoadPlayerSubstanceInventory();
            Assert.Equal(12, pm.playerSubstanceInventory.amount[0]);
            Assert.Equal(3, pm.PlayerSubstanceAmount((Substance.Type)5));
            Assert.Equal((int)Substance.Type.COUNT, pm.playerSubstanceInventory.amount.Length);
            Assert.Equal("12", counter.last);
        }

        [Fact]
        public void Substances_ComeFromTheOldInventoryRecordWhenNoneAreSaved()
        {
            PatternsSaveInterface.instance.SaveBinaryData(() => new MaterialInventory { inventory = new int[] { 8, 2 } }, "inventory", false);

            pm.LoadPlayerSubstanceInventory();

            // Only the overlap is copied; the rest keeps its value.
            Assert.Equal(8, pm.playerSubstanceInventory.amount[0]);
            Assert.Equal(2, pm.playerSubstanceInventory.amount[1]);
            Assert.Equal(0, pm.playerSubstanceInventory.amount[2]);
            Assert.Equal("8", counter.last);
        }

        [Fact]
        public void DiscoveredShapes_AreSavedAndLoaded()
        {
            Analytics.Events.Clear();
            pm.DiscoverPrimitive(PrimManager.BasicPrimitive.CUBE);
            pm.DiscoverPrimitive(PrimManager.BasicPrimitive.CUBE);
            Assert.Single(Analytics.Events);
            Assert.True(File.Exists(PatternsSaveInterface.getFullFileName("hintshapes")));

            // A new session starts with nothing discovered until the hints are loaded.
            Object.DestroyImmediate(pm.gameObject);
            PrimManager next = new GameObject("PrimManager").AddComponent<PrimManager>();
            Assert.False(next.HaveWeDiscovered(PrimManager.BasicPrimitive.CUBE));
            next.LoadDiscoveredShapes();
            Assert.True(next.HaveWeDiscovered(PrimManager.BasicPrimitive.CUBE));
            Assert.False(next.HaveWeDiscovered(PrimManager.BasicPrimitive.TETRAHEDRON));

            // The reset clears them and saves the cleared hints.
            PrimManager.ResetDiscovers();
            Assert.False(next.HaveWeDiscovered(PrimManager.BasicPrimitive.CUBE));
            next.LoadDiscoveredShapes();
            Assert.False(next.HaveWeDiscovered(PrimManager.BasicPrimitive.CUBE));
        }
    }
}
