/*
 * These tests check three sources of game data. GeneratedBuildData is read from Resources, or
 * comes back blank with a console error. A ResourceReferencer registers its assets with the
 * AssetManager, and the JsonManager merges the data folder's wrappers with the JSON files found
 * under Application.dataPath. Every fact runs in the "Engine" xUnit collection, which xUnit runs
 * one test at a time, because the engine state they touch is static. xUnit builds a new class
 * instance per fact, so the constructor's EngineLoop.Reset runs before each one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Build data, data definitions and asset registration.
    [Collection("Engine")]
    public class DataTests
    {
        /// <summary>
        /// Runs before every fact, so each one starts from a freshly reset engine loop rather than
        /// from whatever the previous fact registered.
        /// </summary>
        public DataTests()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void GeneratedBuildData_ComesFromResources_OrBlankWithAnError()
        {
            // The first half registers a stored asset under the resource name "GeneratedBuildData"
            // and expects instance to hand back that exact object.
            GeneratedBuildData stored = ScriptableObject.CreateInstance<GeneratedBuildData>();
            stored.svnRevision = 42;
            Resources.Register("GeneratedBuildData", stored);
            Assert.Same(stored, GeneratedBuildData.instance);

            // Reset between the halves so that the registration is gone and the getter has to take
            // its fallback path.
            EngineLoop.Reset();
            // The missing-resource error goes to Console.Out. It is captured here, and the finally
            // block restores the console even if the getter throws, so later tests do not write
            // into this log.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            GeneratedBuildData blank;
            try { blank = GeneratedBuildData.instance; }
            finally { Console.SetOut(console); }
            // The fallback object is blank: revision 0 and the release build mode.
            Assert.Equal(0, blank.svnRevision);
            Assert.Equal(BuildMode.release, blank.type);
            Assert.Contains("Error: No GeneratedBuildData", log.ToString());
        }

        [Fact]
        public void ResourceReferencer_RegistersItsAssetsWithAssetManager()
        {
            // The AssetManager exists before the referencer and the frame, because the referencer
            // registers into AssetManager.instance.
            new GameObject("Assets").AddComponent<AssetManager>();
            Material glow = new Material(Shader.Find("Diffuse")) { name = "glow" };
            GameObject pill = new GameObject("pill");
            EngineLoop.MakePrefab(pill);
            new GameObject("Referencer").AddComponent<ResourceReferencer>().allAssets = new UnityEngine.Object[] { glow, pill };

            // The assertions come only after one engine frame, during which the referencer's
            // registration runs.
            EngineLoop.Frame();

            Assert.Same(glow, AssetManager.instance.GetAsset<Material>("glow"));
            // A prefab GameObject is found by asking for its Transform. Asking for a Material
            // under the name "pill" returns null, so a lookup matches on both name and type.
            Assert.Same(pill.transform, AssetManager.instance.GetAsset<Transform>("pill"));
            Assert.Null(AssetManager.instance.GetAsset<Material>("pill"));
        }

        [Fact]
        public void ItemListing_TakesItsIdFromAnInt()
        {
            // The int 7 becomes the listing's id wrapper, so its inner id field reads 7.
            ItemListing listing = new ItemListing(7, 3);
            Assert.Equal(7, listing.id.id);
            Assert.Equal(3, listing.numberOfItems);
        }

        [Fact]
        public void JsonManager_IndexesEntriesOfTheDataFolderAndTheJsonFiles()
        {
            // Folder-side data: a single Item with id 4 whose prefab is an AssetManagerRef named
            // "rope".
            GenericItemDataWrapper items = ScriptableObject.CreateInstance<GenericItemDataWrapper>();
            items.data = new GenericItemData { entries = new[] { new Item { id = 4, displayName = "rope", prefab = new AssetManagerRef { name = "rope" } } } };
            JsonFolder folder = ScriptableObject.CreateInstance<JsonFolder>();
            folder.dataList.Add(items);
            new GameObject("Json").AddComponent<JsonManager>().NonSyncData = folder;
            string dataPath = Application.dataPath;
            // A fresh random folder under the temp path, so test runs never read one another's
            // JSON files.
            string data = Path.Combine(Path.GetTempPath(), "DataTests", Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(data, "Json/NonSync"));
            // A file-side entry whose defaultItem refers to item 4 by id alone.
            File.WriteAllText(Path.Combine(data, "Json/NonSync/EquippableSlot.json"), "[{\"id\": 1, \"displayName\": \"hand\", \"defaultItem\": {\"id\": 4}}]");

            Dictionary<Type, Dictionary<int, ManagedEntry>> entries;
            // The data path points at the temp folder only while ManagedEntriesDictionary is read,
            // and the finally block puts it back even on failure.
            Application.SetDataPath(data);
            try { entries = JsonManager.ManagedEntriesDictionary; }
            finally { Application.SetDataPath(dataPath); }

            // Entries are keyed first by type, then by id. Casting the prefab reference to string
            // yields its name, here "rope".
            Assert.Equal("rope", (string)((Item)entries[typeof(Item)][4]).prefab);
            EquippableSlot hand = (EquippableSlot)entries[typeof(EquippableSlot)][1];
            Assert.Equal("hand", hand.displayName);
            Assert.Equal(4, hand.defaultItem.id);
            // A type with no data in either source still gets an empty inner dictionary, not a
            // missing key.
            Assert.Empty(entries[typeof(ChallengeEntry)]);
        }
    }
}
