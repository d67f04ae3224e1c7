/*
 * Checks small UI and engine helpers against the test engine loop: atlas lookup by name, the depth
 * table, DisabledSingleton's search, FocusHandler and RealTimeManager. Tests that use engine state
 * begin with EngineLoop.Reset. The shared Engine collection keeps them from running in parallel
 * with the other engine tests. CaptureLog redirects Console.Out so a test can read what a lookup
 * logged.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// An empty component that exists only as the type DisabledSingleton searches for, so the count
    /// it logs depends only on the panels made in the test.
    /// </summary>
    public class HiddenPanel : MonoBehaviour { }

    [Collection("Engine")]
    public class UiHelperTests
    {
        /// <summary>
        /// Puts the earlier writer back in finally, so an assertion failing inside action still
        /// leaves console output working for later tests.
        /// </summary>
        static string CaptureLog(Action action)
        {
            TextWriter old = Console.Out, sw = new StringWriter();
            Console.SetOut(sw);
            try { action(); }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        [Fact]
        public void MUIAtlasData_LooksUpAtlasAndRectIgnoringCase()
        {
            MUIAtlasData data = ScriptableObject.CreateInstance<MUIAtlasData>();
            data.textureNames = new[] { "btn_ok", "icon" };
            data.atlases = new[] { "atlasA", "atlasB" };
            data.textureCoordinates = new[] { new Rect(0f, 0f, 0.5f, 0.5f), new Rect(0.5f, 0.25f, 0.25f, 0.125f) };
            // The three arrays are parallel by index, so ICON, matched to icon without regard to
            // case, picks the second atlas and the second rect.
            Assert.Equal("atlasB", data.GetAtlasName("ICON"));
            Assert.Null(data.GetAtlasName("missing"));
            Rect r = data.GetTexCoord("Icon"), none = data.GetTexCoord("missing");
            Assert.Equal(new[] { 0.5f, 0.25f, 0.25f, 0.125f }, new[] { r.x, r.y, r.width, r.height });
            Assert.Equal(new[] { 0f, 0f, 0f, 0f }, new[] { none.x, none.y, none.width, none.height });
        }

        [Fact]
        public void MUIDepth_CentresOneDepthInEachBand()
        {
            // The values are the centres of four equal bands 2.5 wide from 0 to 10, for example (0
            // + 2.5) / 2 = 1.25.
            Assert.Equal(new[] { 1.25f, 3.75f, 6.25f, 8.75f }, MUIDepth.depths.ToArray(), new FloatNear());
            Assert.Same(MUIDepth.depths, MUIDepth.depths);
        }

        [Fact]
        public void DisabledSingleton_FindsTheOneInactiveComponentUnderParentOfDisabled()
        {
            EngineLoop.Reset();
            string log = CaptureLog(() => Assert.Null(DisabledSingleton<HiddenPanel>.instance));
            Assert.Contains("ParentOfDisabled.instance was null", log);
            GameObject root = new GameObject("Disabled");
            root.AddComponent<ParentOfDisabled>();
            log = CaptureLog(() => Assert.Null(DisabledSingleton<HiddenPanel>.instance));
            Assert.Contains("found 0", log);
            GameObject[] panels = { new GameObject("Panel0"), new GameObject("Panel1") };
            foreach (GameObject p in panels)
            {
                p.SetActive(false);
                p.AddComponent<HiddenPanel>();
                p.transform.parent = root.transform;
            }
            // Two inactive panels give no result, the same as none: the lookup stays null and logs
            // the count of 2.
            log = CaptureLog(() => Assert.Null(DisabledSingleton<HiddenPanel>.instance));
            Assert.Contains("found 2", log);
            // DestroyImmediate removes the panel at once, while Destroy waits for the end of the
            // frame. The next lookup therefore sees one candidate without running a frame.
            UnityEngine.Object.DestroyImmediate(panels[0]);
            Assert.Same(panels[1].GetComponent<HiddenPanel>(), DisabledSingleton<HiddenPanel>.instance);
        }

        [Fact]
        public void FocusHandler_LosingFocusPausesAudioAndRegainingResumes()
        {
            EngineLoop.Reset();
            GameObject go = new GameObject("Focus"), second = new GameObject("Focus2");
            go.transform.parent = new GameObject("Parent").transform;
            go.AddComponent<FocusHandler>();
            Assert.Null(go.transform.parent); // detached so that it survives level loads
            second.AddComponent<FocusHandler>();
            EngineLoop.Frame();
            Assert.True(second == null); // a second handler removes itself
            EngineLoop.SendFocus(false);
            Assert.False(FocusHandler.focused);
            Assert.True(AudioListener.pause);
            EngineLoop.SendFocus(true);
            Assert.True(FocusHandler.focused);
            Assert.False(AudioListener.pause);
        }

        [Fact]
        public void RealTimeManager_StartsAtDefaultThenMeasuresUnscaledFrameTime()
        {
            EngineLoop.Reset();
            SceneVisualsTests.Frames(3); // first used a while after startup
            RealTimeManager rtm = RealTimeManager.Instance;
            // Before any measured frame the delta is the 0.02 default, even though three frames
            // have already passed.
            Assert.Equal(0.02f, rtm.realDeltaTime);
            EngineLoop.Frame();
            Assert.Equal(0f, rtm.realDeltaTime); // measured from its first use in this frame, not from startup
            Time.timeScale = 0.5f;
            // Three frames at half timeScale still give 1/30 s, so each frame of the test loop
            // counts as 1/30 s of real time.
            SceneVisualsTests.Frames(3);
            Time.timeScale = 1f;
            Assert.Equal(1f / 30f, rtm.realDeltaTime, 5); // real frame time, not scaled by timeScale
            Assert.Same(rtm, RealTimeManager.Instance);
        }
    }
}
