using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Asset bundles: the download folder is a folder on disk, reached through MasterObject.build.
    [Collection("Engine")]
    public class BundleTests
    {
        /// <summary>
        /// Folder that plays the download server; PutOnServer writes files under its revision
        /// subfolder.
        /// </summary>
        readonly string server;
        /// <summary>
        /// The folder the tests expect downloaded bundles to be copied into, under the persistent
        /// data path.
        /// </summary>
        readonly string cache;

        /// <summary>
        /// xUnit builds a new instance per test, so every test gets its own random root and a fresh
        /// engine loop.
        /// </summary>
        public BundleTests()
        {
            EngineLoop.Reset();
            string root = Path.Combine(Path.GetTempPath(), "BundleTests", Path.GetRandomFileName());
            Application.SetPersistentDataPath(root);
            server = Path.Combine(root, "server");
            cache = Path.Combine(root, "autobuild/iOS/cache");
            // With revision 3 set below, Init turns this into the download path server/3/, as the
            // first test asserts.
            MasterObject.build.remoteBundleURL = "file://" + server + "/";
            // Must match the "3" folder that PutOnServer writes into.
            TestScene.RegisterBuild().svnRevision = 3;
        }

        static AssetList List(string name, bool bundle)
        {
            AssetList list = ScriptableObject.CreateInstance<AssetList>();
            list.name = name;
            list.bundle = bundle;
            return list;
        }

        /// <summary>
        /// Each scene entry becomes a Level bundle named after the file without extension; one with
        /// bundle false is marked levelFromPlayer.
        /// </summary>
        static SceneToBuildEntry Scene(string path, bool bundle)
        {
            return new SceneToBuildEntry { path = path, bundle = bundle };
        }

        // The manager object as the scene holds it; its first frame runs MasterObject's Init pass.
        static BundleManager MakeMaster()
        {
            SceneToBuildDataWrapper scenes = ScriptableObject.CreateInstance<SceneToBuildDataWrapper>();
            scenes.data = new SceneToBuildData { entries = new[] { Scene("Assets/Scenes/forest.unity", true), Scene("Assets/Scenes/Menu.unity", false) } };
            JsonFolder folder = ScriptableObject.CreateInstance<JsonFolder>();
            folder.dataList.Add(scenes);

            GameObject master = new GameObject("Master");
            // Kept inactive while the components are added, so activation sees all four of them
            // together.
            master.SetActive(false);
            master.AddComponent<AssetManager>().assetLists = new List<AssetList> { List("props", true), List("menus", false), List("tools", true) };
            master.AddComponent<JsonManager>().NonSyncData = folder;
            BundleManager bm = master.AddComponent<BundleManager>();
            master.AddComponent<MasterObject>();
            master.SetActive(true);
            EngineLoop.Frame();
            return bm;
        }

        /// <summary>
        /// The three bytes are never read as a bundle: its main asset comes from
        /// AssetBundle.Register under the file name without extension.
        /// </summary>
        void PutOnServer(string fileName)
        {
            Directory.CreateDirectory(Path.Combine(server, "3"));
            File.WriteAllBytes(Path.Combine(server, "3", fileName), new byte[] { 1, 2, 3 });
        }

        static void Frames(int n)
        {
            for (int i = 0; i < n; i++) EngineLoop.Frame();
        }

        static BundleDescription Bundle(BundleManager bm, string name)
        {
            return bm.bundles.Find(b => b.name == name);
        }

        [Fact]
        public void Init_MakesBundlesFromAssetListsAndScenes()
        {
            BundleManager bm = MakeMaster();

            Assert.True(MasterObject.initialized);
            // Order: bundled asset lists in list order (menus is left out), then the scenes in
            // entry order.
            Assert.Equal(new[] { "props", "tools", "forest", "Menu" }, bm.bundles.ConvertAll(b => b.name).ToArray());
            Assert.Equal(BundleType.Assets, Bundle(bm, "props").type);
            Assert.Equal(BundleType.Level, Bundle(bm, "forest").type);
            Assert.False(Bundle(bm, "forest").levelFromPlayer);
            Assert.True(Bundle(bm, "Menu").levelFromPlayer);
            Assert.Equal("file://" + server + "/3/", bm.bundleDownloadPath);
        }

        [Fact]
        public void RequestLoadAssets_DownloadsCachesAndFillsAssetManager()
        {
            BundleManager bm = MakeMaster();
            PutOnServer("props.assetbundle");
            BundleContents contents = ScriptableObject.CreateInstance<BundleContents>();
            GameObject crate = new GameObject("crate");
            EngineLoop.MakePrefab(crate);
            contents.assets.Add(crate);
            // "props" matches props.assetbundle without its extension, so the downloaded bundle's
            // main asset is contents.
            AssetBundle.Register("props", contents);
            int finished = 0;
            bm.loadFinished += () => finished++;

            bm.RequestLoadAssets("props");
            EngineLoop.Frame();
            // One frame in, the download is not finished; two more frames complete it.
            Assert.True(bm.GetLoadProgress() < 1f);
            Frames(2);

            Assert.Same(crate.transform, AssetManager.instance.GetAsset<Transform>("crate"));
            Assert.True(File.Exists(Path.Combine(cache, "props.assetbundle")));
            Assert.True(bm.BundleInCache("props"));
            Assert.Equal(1f, bm.GetLoadProgress());
            Assert.Equal(1, finished);

            // With clearCache set, StartCache deletes the cached file again.
            bm.clearCache = true;
            bm.StartCache();
            Assert.False(File.Exists(Path.Combine(cache, "props.assetbundle")));
        }

        [Fact]
        public void LoadLevel_LoadsTheLevelOnceItsBundleIsIn()
        {
            BundleManager bm = MakeMaster();
            PutOnServer("forest.unity3d");

            BundleDescription forest = bm.LoadLevel("forest");
            Frames(2);

            Assert.Contains("LoadLevel:forest", Application.LevelRequests);
            Assert.Equal("forest", bm.loadedLevelName);
            // One frame later the request flag is cleared and the level bundle's AssetBundle is
            // let go.
            EngineLoop.Frame();
            Assert.False(forest.loadLevel);
            Assert.Null(forest.loadedBundle);
        }

        [Fact]
        public void FailedDownload_SetsLoadFailed_RetryLoadsAgain()
        {
            BundleManager bm = MakeMaster();

            // No tools file is on the server yet, so the read fails.
            bm.RequestLoadAssets("tools");
            Frames(2);
            Assert.True(bm.loadFailed);
            Assert.Equal("Error", Bundle(bm, "tools").LoadPhase);

            PutOnServer("tools.assetbundle");
            AssetBundle.Register("tools", ScriptableObject.CreateInstance<BundleContents>());
            bm.RetryFailedLoad();
            Assert.False(bm.loadFailed);
            // The retry must open a fresh stream, not poll the one Update restarted on the failing frame (BundleManager.cs:598).
            Frames(2);
            Assert.Equal("B.Loaded", Bundle(bm, "tools").LoadPhase);
            Assert.True(bm.BundleInCache("tools"));
        }
    }
}
