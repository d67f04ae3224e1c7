/*
 * Tests TimeOfDay's clock arithmetic, JsonFolder's filter on what it may hold, RequireType's
 * reading of field attributes, and BundleDescription's progress, phase names and file names as its
 * flags and fields change. Only the BundleDescription test resets the engine loop; the others just
 * make engine objects.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // In the Engine collection because it makes engine objects, which EngineLoop.Reset would destroy.
    [Collection("Engine")]
    public class DataHelperTests
    {
        // A day length cannot be built otherwise: only Update raises hours, and only below a day length that already has some.
        static TimeOfDay DayOfHours(int hours)
        {
            TimeOfDay day = new TimeOfDay(null);
            // If no private instance field named hours exists, GetField gives null and SetValue
            // throws.
            typeof(TimeOfDay).GetField("hours", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(day, hours);
            return day;
        }

        [Fact]
        public void TimeOfDay_UpdateCarriesAndWrapsAtDayEnd()
        {
            // Two hours make a day of 7200 seconds, so 1800 seconds below reads as 0.25.
            TimeOfDay clock = new TimeOfDay(DayOfHours(2));
            Assert.False(clock.Update(1800f));
            Assert.Equal(0.25f, clock.ToPercent());
            Assert.False(clock.Update(90.5f));
            Assert.Equal(1890.5f, clock.ToSeconds());
            Assert.False(clock.Update(5299.5f));
            // 1890.5 + 5299.5 = 7190, still below 7200, so no new day starts.
            Assert.Equal(7190f, clock.ToSeconds());
            // Crossing 2:00:00 starts a new day at zero; the 10 seconds past it are dropped.
            Assert.True(clock.Update(20f));
            Assert.Equal(0f, clock.ToSeconds());
        }

        [Fact]
        public void TimeOfDay_OperatorsAddSubtractInPlaceAndCompare()
        {
            TimeOfDay day = DayOfHours(24), a = new TimeOfDay(day), b = new TimeOfDay(day);
            a.Update(150f);
            b.Update(45f);
            Assert.True(b < a && a > b && !(a < b));
            // + adds b into a and hands back a itself, not a new clock.
            Assert.Same(a, a + b);
            Assert.Equal(195f, a.ToSeconds());
            // Each - also changes a in place: 195 - 45 - 45 leaves a at 105, while b stays at 45.
            Assert.Equal(105f, (a - b - b).ToSeconds());
            Assert.Equal(45f, b.ToSeconds());
        }

        /// <summary>
        /// Lets the test check that a type derived from JsonFolder is refused as a folder too.
        /// </summary>
        class SubFolder : JsonFolder { }

        [Fact]
        public void JsonFolder_AddsScriptableObjectsButNotFolders()
        {
            JsonFolder folder = ScriptableObject.CreateInstance<JsonFolder>();
            Assert.True(folder.ObjectShouldBeAdded(ScriptableObject.CreateInstance<MUIAtlasData>()));
            Assert.True(folder.ObjectShouldBeAdded(ScriptableObject.CreateInstance<FolderReferencer>()));
            Assert.False(folder.ObjectShouldBeAdded(ScriptableObject.CreateInstance<JsonFolder>()));
            Assert.False(folder.ObjectShouldBeAdded(ScriptableObject.CreateInstance<SubFolder>()));
            Assert.False(folder.ObjectShouldBeAdded(new Texture2D(4, 4)));
            MUIAtlasData gone = ScriptableObject.CreateInstance<MUIAtlasData>();
            Object.DestroyImmediate(gone);
            // An object destroyed after creation is refused as well.
            Assert.False(folder.ObjectShouldBeAdded(gone));
        }

        class Fields
        {
            [RequireType(typeof(Texture2D)), RequireExtension(".png")] public Object typed = null;
            [RequireExtension(".json")] public Object untyped = null;
        }

        [Fact]
        public void RequireType_ListsTypesFromFieldAttributesOnly()
        {
            // Only RequireType attributes count; RequireExtension on either field adds nothing, so
            // untyped gives an empty list.
            Assert.Equal(new[] { typeof(Texture2D) }, RequireType.GetRequiredTypes(typeof(Fields).GetField("typed")));
            Assert.Empty(RequireType.GetRequiredTypes(typeof(Fields).GetField("untyped")));
        }

        [Fact]
        public void BundleDescription_ProgressPhaseAndFilenameFollowState()
        {
            // Reset before the WWW and AssetBundle below are made.
            EngineLoop.Reset();
            BundleDescription bd = new BundleDescription("forest");
            Assert.Equal(0f, bd.LoadProgress);
            Assert.Equal("Unloaded", bd.LoadPhase);
            bd.loading = true;
            Assert.Equal("B.Waiting", bd.LoadPhase);
            // The stand-in's WWW reports progress 1 at once; with no bundle taken yet it is still unfinished.
            bd.streamer = new WWW("file:///no/such/forest.assetbundle");
            Assert.Equal(0.99f, bd.LoadProgress);
            Assert.Equal("B.Loading", bd.LoadPhase);
            bd.loading = false;
            bd.loadedBundle = new AssetBundle();
            Assert.Equal(1f, bd.LoadProgress);
            Assert.Equal("B.Loaded", bd.LoadPhase);
            bd.loadLevel = true;
            Assert.Equal("L.Waiting", bd.LoadPhase);
            bd.levelLoaded = true;
            Assert.Equal("L.Loaded", bd.LoadPhase);
            // Setting asyncOperation moves the phase to L.Loading even though levelLoaded is
            // already true.
            bd.asyncOperation = Application.LoadLevelAsync("forest");
            Assert.Equal("L.Loading", bd.LoadPhase);
            // loadError outranks every other state.
            bd.loadError = true;
            Assert.Equal("Error", bd.LoadPhase);
            BundleDescription level = new BundleDescription("cave", BundleType.Level) { levelFromPlayer = true, loadAsync = true };
            // A level loaded from the player reports 0 until its async load exists and 1 once it
            // does.
            Assert.Equal(0f, level.LoadProgress);
            level.asyncOperation = Application.LoadLevelAsync("cave");
            Assert.Equal(1f, level.LoadProgress);
            // A bundle that is cached and set to unload after caching counts as fully loaded
            // without a loaded bundle.
            Assert.Equal(1f, new BundleDescription("music") { unloadAfterCaching = true, cached = true }.LoadProgress);
            // Without a path the name gets .assetbundle; with a path, its last segment is the file
            // name.
            Assert.Equal("ui.assetbundle", new BundleDescription("ui").GetFilename());
            Assert.Equal("forest.unity3d", new BundleDescription("forest", "levels/forest.unity3d").GetFilename());
            Assert.Equal("song.mp3", new BundleDescription("song", "music/song.mp3").GetFilename());
            foreach (BundleDescription added in new[] { bd, level, new BundleDescription("song", "music/song.mp3") })
            {
                // Each kind keeps only the short name, not the asset path.
                added.AddAsset("Assets/tile.prefab", "tile");
                Assert.Equal(new[] { "tile" }, added.assetNames);
            }
        }
    }
}
