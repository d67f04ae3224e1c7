/*
 * Drives MUI widgets through the engine loop with a simulated mouse. Each test resets the engine,
 * builds its objects by hand, steps frames and then reads positions, events, materials or saved
 * preferences. MakeUICamera and ScreenOf map world units on the UI plane to screen pixels, so
 * drags and presses are written in world units. The tests cover list paging, looping and momentum,
 * vertical overscroll, nine-slice images sharing a material, the help screen's pause, the
 * sensitivity slider and the GUI buttons of materialInstanceTest.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class UiTests
    {
        /// <summary>
        /// Advances the loop n frames, one after another.
        /// </summary>
        static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Frame(); }

        // An orthographic UI camera at z -10 looking along +z, half a view 5 units high, with the
        // input system on it.
        static Camera MakeUICamera()
        {
            GameObject go = new GameObject("UICamera");
            go.transform.position = new Vector3(0f, 0f, -10f);
            Camera cam = go.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 5f;
            go.AddComponent<MUISystem>();
            return cam;
        }

        // The screen pixel over a world point on the UI plane.
        static Vector3 ScreenOf(Camera cam, float x, float y)
        {
            // Maps world x from -halfWidth..halfWidth and world y from -size..size onto
            // 0..Screen.width and 0..Screen.height. This holds only for a camera centred on the
            // origin, as MakeUICamera builds it. For example, at aspect 1.6 halfWidth is 8, so x
            // -4 lands a quarter of the way across the screen.
            float halfWidth = cam.orthographicSize * cam.aspect;
            return new Vector3((x / halfWidth + 1f) * 0.5f * Screen.width, (y / cam.orthographicSize + 1f) * 0.5f * Screen.height, 0f);
        }

        /// <summary>
        /// An object whose only component is a BoxCollider of the given size, so pointer rays can
        /// hit it and its bounds can be read.
        /// </summary>
        static GameObject Box(string name, Vector3 size)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<BoxCollider>().size = size;
            return go;
        }

        [Fact]
        public void MUIList_DragPastThresholdTurnsPageAndSpringsOntoIt()
        {
            EngineLoop.Reset();
            Camera cam = MakeUICamera();
            MUIList list = new GameObject("List").AddComponent<MUIList>();
            list.scrollDirection = MUIListDirection.Horizontal;
            list.width = 4f;
            list.height = 2f;
            List<int> pages = new List<int>();
            list.MUIListPageChanged += pages.Add;
            EngineLoop.Frame();

            // Each page is a 4 by 2 box, as wide as the list. Page 0 therefore centres on 0 and
            // page 1 on x 4.
            for (int i = 0; i < 3; i++) list.AddListElement(Box("Page" + i, new Vector3(4f, 2f, 0.1f)));
            Transform listParent = list.transform.Find("ListParent");
            Assert.Equal(3, list.GetDynamicLength());
            Assert.Equal(4f, list.GetDynamicElement(1).collider.bounds.center.x, 3);

            // Press on the list, drag 2 units left in four steps, let go.
            Input.SetMousePosition(ScreenOf(cam, 0f, 0f));
            Input.SetMouseButton(0, true);
            EngineLoop.Frame();
            for (int i = 1; i <= 4; i++)
            {
                Input.SetMousePosition(ScreenOf(cam, -0.5f * i, 0f));
                EngineLoop.Frame();
            }
            // The parent ends at -6 once page 1 sits where page 0 was, which is one 4-unit page on
            // from -2. So the parent starts at -2, and the 2-unit drag, followed one to one, takes
            // it to -4.
            Assert.Equal(-4f, listParent.position.x, 2);
            Input.SetMouseButton(0, false);
            EngineLoop.Frame();
            // By the frame after release, a drag of half the page width has fired the page event
            // exactly once, with page 1.
            Assert.Equal(new[] { 1 }, pages.ToArray());

            // The page spring carries the list on until page 1 sits where page 0 was.
            Frames(90);
            Assert.Equal(-6f, listParent.position.x, 1);

            // A short, slow drag from page 1 springs back onto it.
            Input.SetMousePosition(ScreenOf(cam, 0f, 0f));
            Input.SetMouseButton(0, true);
            EngineLoop.Frame();
            // Ten steps of 0.05 move the pointer only 0.5 units over ten frames. The page list
            // therefore stays at [1] and the parent settles back at -6.
            for (int i = 1; i <= 10; i++) { Input.SetMousePosition(ScreenOf(cam, -0.05f * i, 0f)); EngineLoop.Frame(); }
            Input.SetMouseButton(0, false);
            Frames(90);
            Assert.Equal(new[] { 1 }, pages.ToArray());
            Assert.Equal(-6f, listParent.position.x, 1);
        }

        [Fact]
        public void MUIList_PillsLightPage_LoopingDragWrapsEnd_MomentumCoastsAndWraps()
        {
            EngineLoop.Reset();
            Camera cam = MakeUICamera();
            AssetManager assets = new GameObject("Assets").AddComponent<AssetManager>();
            foreach (string name in new[] { "pillOn", "pillOff" })
            {
                GameObject pill = new GameObject(name);
                // Each pill is half a unit wide. Both pills are registered with the AssetManager
                // under their object names, which the list is then given as prefab names.
                pill.AddComponent<MUIImage>().width = 0.5f;
                EngineLoop.MakePrefab(pill);
                assets.AddAsset(pill);
            }
            MUIList list = new GameObject("List").AddComponent<MUIList>();
            list.scrollDirection = MUIListDirection.Horizontal;
            list.width = 4f; list.height = 2f;
            list.momentum = list.looping = true;
            list.pillFilledPrefabName = "pillOn";
            list.pillEmptyPrefabName = "pillOff";
            EngineLoop.Frame();
            List<Transform> items = new List<Transform>();
            for (int i = 0; i < 5; i++) { items.Add(Box("Item" + i, new Vector3(2f, 2f, 0.1f)).transform); list.AddListElement(items[i].gameObject); }
            // Pills are made when the list is shown: one lit pill in the current page's slot, one dim pill a page.
            list.gameObject.SetActive(false); list.gameObject.SetActive(true);
            MUIImage[] pills = list.GetComponentsInChildren<MUIImage>();
            MUIImage lit = System.Array.Find(pills, p => p.name.StartsWith("pillOn"));
            Assert.Equal(5, pills.Length);
            // The lit pill starts at x -1. After one page turn it is at -0.5, so the pill slots
            // are 0.5 apart, one pill width.
            Assert.Equal(-1f, lit.transform.position.x, 3);

            // Dragging the first item off the left edge brings the last item round in front of it.
            Input.SetMousePosition(ScreenOf(cam, 0f, 0f));
            Input.SetMouseButton(0, true);
            EngineLoop.Frame();
            Input.SetMousePosition(ScreenOf(cam, 0.5f, 0f));
            EngineLoop.Frame();
            // Looping puts the last item exactly one item width, 2 units, to the left of the
            // first.
            Assert.Equal(items[0].position.x - 2f, items[4].position.x, 3);

            // A fast swipe left turns to page 1, then the list coasts on, 2% slower each frame.
            for (int i = 1; i <= 6; i++) { Input.SetMousePosition(ScreenOf(cam, 0.5f - 0.5f * i, 0f)); EngineLoop.Frame(); }
            Input.SetMouseButton(0, false);
            EngineLoop.Frame();
            Assert.Equal(-0.5f, lit.transform.position.x, 3);
            float[] x = new float[3];
            for (int i = 0; i < 3; i++) { x[i] = items[1].position.x; EngineLoop.Frame(); }
            // Item 1 is sampled on three frames in a row. The first step is 0.5 to 0.7 units, and
            // the next step is 0.98 of it.
            Assert.InRange(x[0] - x[1], 0.5f, 0.7f);
            Assert.Equal(0.98f, (x[1] - x[2]) / (x[0] - x[1]), 3);

            // Long after it stops the items still stand edge to edge across the whole window.
            Frames(200);
            List<float> xs = items.ConvertAll(t => t.position.x);
            xs.Sort();
            for (int i = 1; i < 5; i++) Assert.Equal(2f, xs[i] - xs[i - 1], 3);
            // The list window is 4 wide and centred on 0. The leftmost item's left edge must
            // therefore reach -2 or beyond, and the rightmost item's right edge +2 or beyond.
            Assert.True(xs[0] - 1f <= -2f && xs[4] + 1f >= 2f);
        }

        [Fact]
        public void MUIList_VerticalFlickCoastsAndSlows_DragPastTopSpringsBack()
        {
            EngineLoop.Reset();
            Camera cam = MakeUICamera();
            MUIList list = new GameObject("List").AddComponent<MUIList>();
            list.scrollDirection = MUIListDirection.Vertical;
            list.width = 2f; list.height = 4f;
            EngineLoop.Frame();
            // Six rows 2 high make 12 units of content in a list 4 high, which leaves 8 units to
            // scroll.
            for (int i = 0; i < 6; i++) list.AddListElement(Box("Row" + i, new Vector3(2f, 2f, 0.1f)));
            Transform listParent = list.transform.Find("ListParent");

            // A flick up: the rows keep rising after release, slowing, until the last row meets the bottom edge.
            Input.SetMousePosition(ScreenOf(cam, 0f, 0f));
            Input.SetMouseButton(0, true);
            EngineLoop.Frame();
            for (int i = 1; i <= 3; i++) { Input.SetMousePosition(ScreenOf(cam, 0f, 0.2f * i)); EngineLoop.Frame(); }
            Input.SetMouseButton(0, false);
            EngineLoop.Frame();
            float[] y = new float[3];
            for (int i = 0; i < 3; i++) { y[i] = listParent.position.y; Frames(3); }
            Assert.True(y[1] - y[0] > y[2] - y[1] && y[2] - y[1] > 0.5f);
            Frames(60);
            // The top rest position is 2 (see the last check), and the content overhangs by 8, so
            // the scroll stops at 2 + 8 = 10.
            Assert.Equal(10f, listParent.position.y, 3);

            // Dragged 10 down, 2 past the top, the rows lag behind the pointer, then spring back up to the top.
            Input.SetMousePosition(ScreenOf(cam, 0f, 0f));
            Input.SetMouseButton(0, true);
            EngineLoop.Frame();
            for (int i = 1; i <= 10; i++) { Input.SetMousePosition(ScreenOf(cam, 0f, -i)); EngineLoop.Frame(); }
            // Followed one to one, the pointer's 10-unit drag would take the parent from 10 to 0.
            // The range 0.2 to 1 shows that past the top only part of the drag is followed.
            Assert.InRange(listParent.position.y, 0.2f, 1f);
            Input.SetMouseButton(0, false);
            // The button goes up with no frame in between. After 40 frames the parent rests
            // exactly at the top position 2.
            Frames(40);
            Assert.Equal(2f, listParent.position.y, 3);
        }

        [Fact]
        public void MUIImage_NineSliceKeepsBorders_SharesMaterial_SwapsThroughReplace()
        {
            EngineLoop.Reset();
            Texture2D tex = new Texture2D(256, 128), otherTex = new Texture2D(64, 64);
            MUITextureAsset asset = ScriptableObject.CreateInstance<MUITextureAsset>();
            asset.texture = tex;
            // The borders are 32 px of the 256 px width on each side and 16 px of the 128 px
            // height at top and bottom.
            asset.scale9GridBorderLeft = asset.scale9GridBorderRight = 32;
            asset.scale9GridBorderTop = asset.scale9GridBorderBottom = 16;
            MUITextureAsset other = ScriptableObject.CreateInstance<MUITextureAsset>();
            other.name = "other";
            other.texture = otherTex;
            new GameObject("Assets").AddComponent<AssetManager>().AddAsset(other);

            MUIImage a = new GameObject("A").AddComponent<MUIImage>();
            MUIImage b = new GameObject("B").AddComponent<MUIImage>();
            a.transform.localScale = new Vector3(2f, 2f, 1f);
            a.replacementKey = "icon";
            a.SetImageTexture(asset);
            b.SetImageTexture(asset);
            EngineLoop.Frame();

            Mesh mesh = a.mf.sharedMesh;
            // A nine-slice grid has 4 by 4 vertices. Its 9 quads of 2 triangles each give 9 * 2 *
            // 3 = 54 indices.
            Assert.Equal(16, mesh.vertices.Length);
            Assert.Equal(54, mesh.triangles.Length);
            // A 32 px border is 0.32 units in the world, so 0.16 locally at scale 2.
            Assert.Equal(0.16f, mesh.vertices[1].x - mesh.vertices[0].x, 4);
            Material shared = a.mr.sharedMaterial;
            // Two images given the same asset share one material, whose main texture is that
            // asset's texture.
            Assert.Same(shared, b.mr.sharedMaterial);
            Assert.Same(tex, shared.mainTexture);

            Object.Destroy(b.gameObject);
            // Destroy takes effect at the end of the frame, so a frame runs first. The shared
            // material survives because a still uses it.
            EngineLoop.Frame();
            Assert.True(shared != null);

            // A replacement value of mui_hide or mui_show turns the renderer off or on. A value
            // naming a registered asset swaps the texture.
            Util.DoReplacements(a.transform, new Dictionary<string, object> { { "icon", "mui_hide" } });
            Assert.False(a.renderer.enabled);
            Util.DoReplacements(a.transform, new Dictionary<string, object> { { "icon", "mui_show" } });
            Assert.True(a.renderer.enabled);
            Util.DoReplacements(a.transform, new Dictionary<string, object> { { "icon", "other" } });
            EngineLoop.Frame();
            Material swapped = a.mr.sharedMaterial;
            Assert.Same(otherTex, swapped.mainTexture);
            // Its last user swapped away, the first texture's material is given back.
            Assert.True(shared == null);
            // The other asset sets no border values, so the image falls back to a single quad of 4
            // vertices.
            Assert.Equal(4, a.mf.sharedMesh.vertices.Length);

            // The last user of a material gives it back and it is destroyed.
            Object.Destroy(a.gameObject);
            EngineLoop.Frame();
            Assert.True(swapped == null);
        }

        [Fact]
        public void UIHelpScreen_OpeningPausesAndShowsHelpText_ClosingResumes()
        {
            EngineLoop.Reset();
            string helpFile = Application.dataPath + "/StreamingAssets/help.txt";
            // The help text is read from StreamingAssets and compared in full, so this file must
            // exist.
            Assert.True(File.Exists(helpFile));
            GameObject root = new GameObject("Disabled");
            root.AddComponent<ParentOfDisabled>();
            GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
            GameObject main = new GameObject("MainScreen");
            main.transform.parent = root.transform;
            main.SetActive(false);
            // Both screens start inactive under a ParentOfDisabled root. The main screen is given
            // an empty button array.
            main.AddComponent<UIMainScreen>().mainButtons = new MUIButton[0];

            GameObject help = new GameObject("Help");
            help.transform.parent = root.transform;
            help.SetActive(false);
            UIHelpScreen screen = help.AddComponent<UIHelpScreen>();
            screen.closeButton = Box("Close", new Vector3(1f, 1f, 0f)).AddComponent<MUIButton>();
            screen.closeButton.transform.parent = help.transform;
            screen.textBody = new GameObject("Body").AddComponent<BitmapTextRenderer>();
            screen.textBody.transform.parent = help.transform;

            Util.SetActive(help, true);
            EngineLoop.Frame();
            Assert.True(gm.paused);
            Assert.Equal(0f, Time.timeScale);
            // One frame after the help screen is shown, the game is paused, time is stopped and
            // the body holds the file's text.
            Assert.Equal(File.ReadAllText(helpFile), screen.textBody.text);

            // The click runs at once, so the checks follow with no frame: the screen is hidden and
            // time runs again.
            screen.closeButton.DoEvent(MUIEvent.Click);
            Assert.False(help.activeSelf);
            Assert.False(gm.paused);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void MouseSensitivity_SliderShowsSavedValue_PressSavesAndAppliesNewOne()
        {
            EngineLoop.Reset();
            Camera cam = MakeUICamera();
            PlayerPrefs.SetFloat("Mouse Sensitivity", 0.55f);
            GameObject go = Box("Slider", new Vector3(2f, 0.5f, 0f));
            MouseSensitivity slider = go.AddComponent<MouseSensitivity>();
            slider.thumb = new GameObject("Thumb").transform;
            // The thumb starts at the slider's left end, -1, and the first frame moves it to the
            // saved value.
            slider.thumb.position = new Vector3(-1f, 0f, 0f);
            EngineLoop.Frame();
            // The figures fit sensitivity = 0.1 + 0.9 * slider: 0.55 shows as 0.5, and a press at
            // 0.75 saves 0.775.
            Assert.Equal(0.5f, slider.GetSliderValue(), 4);
            Assert.Equal(0f, slider.thumb.position.x, 4);

            // A press three quarters along the slider.
            Input.SetMousePosition(ScreenOf(cam, 0.5f, 0f));
            Input.SetMouseButton(0, true);
            EngineLoop.Frame();
            Input.SetMouseButton(0, false);
            EngineLoop.Frame();
            Assert.Equal(0.775f, PlayerPrefs.GetFloat("Mouse Sensitivity", 0f), 3);
            Assert.Equal(0.75f, slider.GetSliderValue(), 3);
            // On the 2-unit slider the thumb's x is -1 + 2 * value. A press at x 0.5 gives (0.5 +
            // 1) / 2 = 0.75, and the thumb goes to 0.5.
            Assert.Equal(0.5f, slider.thumb.position.x, 3);
        }

        [Fact]
        public void MaterialInstanceTest_GuiButtonsPressWithTheMouse_LaidOutFromTheTop()
        {
            EngineLoop.Reset();
            Material shared = new Material(Shader.Find("Diffuse"));
            MeshRenderer a = new GameObject("A").AddComponent<MeshRenderer>(), b = new GameObject("B").AddComponent<MeshRenderer>();
            a.sharedMaterial = b.sharedMaterial = shared;
            new GameObject("Test").AddComponent<materialInstanceTest>().mat = shared;
            EngineLoop.Frame();

            // The first button's row from the top left gives each renderer its own material, the
            // second's gives them the shared one again.
            foreach (float fromTop in new[] { 10f, 30f })
            {
                // GUI rows are counted from the top of the screen and mouse positions from the
                // bottom, hence Screen.height - fromTop.
                Input.SetMousePosition(new Vector3(10f, Screen.height - fromTop, 0f));
                Input.SetMouseButton(0, true);
                EngineLoop.Frame();
                Input.SetMouseButton(0, false);
                EngineLoop.Frame();
                // After the press 10 px from the top the renderers no longer share the material.
                // After the press at 30 px both have it again.
                Assert.Equal(fromTop == 30f, a.sharedMaterial == shared && b.sharedMaterial == shared);
            }
        }
    }
}
