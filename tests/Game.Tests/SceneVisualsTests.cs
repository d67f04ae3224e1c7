/*
 * Checks rendering helpers one component at a time: sun shadow strength per rendering path, light
 * fading with distance from the camera, scrolling water bump maps, a render queue on a material
 * instance, generated filter-width and control textures, cubemap mip alpha with a swept spec
 * power, a spline stored in local space, and a two-bone IK solver. Each test resets EngineLoop
 * itself, builds a few GameObjects, runs a set number of frames and compares the results. Most
 * comparisons use a tolerance: AssertNear, the FloatNear comparer, or the precision argument of
 * Assert.Equal.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class SceneVisualsTests
    {
        internal static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Frame(); }
        static Camera MakeMainCamera() { return new GameObject("Main Camera").AddComponent<Camera>(); }
        static Color[] Filled(int count, Color c) { return Enumerable.Repeat(c, count).ToArray(); }
        /// <summary>
        /// Compares all four channels as one array, so a failure prints them together. Equality is
        /// exact, so expected values must be computed the same way as the code under test computes
        /// them, for example (9 - i) * 16f / 255f.
        /// </summary>
        static void AssertAll(Color[] cols, Color e) { Assert.All(cols, c => Assert.Equal(new[] { e.r, e.g, e.b, e.a }, new[] { c.r, c.g, c.b, c.a })); }
        /// <summary>
        /// The 1e-3 distance tolerance absorbs rounding from rotations, such as the 90 degree turn
        /// in the spline test.
        /// </summary>
        static void AssertNear(Vector3 e, Vector3 a) { Assert.True((e - a).magnitude < 1e-3f, "expected " + e + ", got " + a); }

        static Light MakeLight(Vector3 position)
        {
            GameObject go = new GameObject("Light");
            go.transform.position = position;
            return go.AddComponent<Light>();
        }

        [Fact]
        public void SunController_DeferredKeepsStartStrength_ForwardUsesForwardStrength()
        {
            EngineLoop.Reset();
            Camera cam = MakeMainCamera();
            Light light = MakeLight(Vector3.zero);
            light.shadowStrength = 0.8f;
            SunController sun = light.gameObject.AddComponent<SunController>();
            sun.forwardShadowStrength = 0.3f;
            // The frame runs SunController's startup, where the light's 0.8 is taken as the
            // deferred strength. UpdateShadowStrength then chooses 0.3 or 0.8 from the main
            // camera's rendering path.
            EngineLoop.Frame();
            cam.renderingPath = RenderingPath.Forward;
            sun.UpdateShadowStrength();
            Assert.Equal(0.3f, light.shadowStrength);
            cam.renderingPath = RenderingPath.DeferredLighting;
            sun.UpdateShadowStrength();
            Assert.Equal(0.8f, light.shadowStrength);
        }

        [Fact]
        public void LightDiminisher_FadesFromStartIntensityAndSwitchesOffFarAway()
        {
            EngineLoop.Reset();
            MakeMainCamera();
            // The camera sits at the origin, so the light starts 25 away; after one frame its
            // intensity of 2 has been halved to 1.
            Light light = MakeLight(new Vector3(0f, 0f, 25f));
            light.intensity = 2f;
            light.gameObject.AddComponent<LightDiminisher>();
            EngineLoop.Frame();
            Assert.True(light.enabled);
            Assert.Equal(1f, light.intensity, 4);
            // Faded from the Start intensity, not from the already faded one.
            light.transform.position = new Vector3(0f, 0f, 32.5f);
            EngineLoop.Frame();
            // At 32.5 the factor is 0.25 of the Start intensity 2. Fading the already faded 1
            // would have given 0.25 instead of 0.5.
            Assert.Equal(0.5f, light.intensity, 4);
            light.transform.position = new Vector3(0f, 50f, 0f);
            EngineLoop.Frame();
            // At 50 away the light is switched off rather than faded.
            Assert.False(light.enabled);
            light.transform.position = new Vector3(5f, 0f, 0f);
            EngineLoop.Frame();
            Assert.True(light.enabled);
            // Back at 5 away it is on again at the full Start intensity, so switching it off did
            // not lose the value.
            Assert.Equal(2f, light.intensity);
        }

        static float[] Offsets(Renderer r)
        {
            // Reads the texture offsets of both bump maps, u and v of each.
            Vector2 a = r.material.GetTextureOffset("_BumpMap"), b = r.material.GetTextureOffset("_BumpMap2");
            return new[] { a.x, a.y, b.x, b.y };
        }

        [Fact]
        public void WaterScroller_ScrollsBothBumpMapsWithTimeAndWraps()
        {
            EngineLoop.Reset();
            GameObject go = new GameObject("Water");
            Renderer r = go.AddComponent<MeshRenderer>();
            WaterScroller ws = go.AddComponent<WaterScroller>();
            // Each bump map has its own u and v scroll speeds, all distinct, so a swapped axis or
            // map would show.
            ws.scrollU1 = 0.1f; ws.scrollV1 = 0.7f; ws.scrollU2 = 0.3f; ws.scrollV2 = 0.9f;
            Frames(31); // the Update of frame n sees Time.time = (n - 1) / 30
            // Frame 31 sees 30/30 = 1 s, so each offset equals its speed.
            Assert.Equal(new[] { 0.1f, 0.7f, 0.3f, 0.9f }, Offsets(r), new FloatNear());
            Frames(30);
            // At 2 s the raw offsets 0.2, 1.4, 0.6 and 1.8 wrap to their fractional parts 0.2,
            // 0.4, 0.6 and 0.8.
            Assert.Equal(new[] { 0.2f, 0.4f, 0.6f, 0.8f }, Offsets(r), new FloatNear());
        }

        [Fact]
        public void MaterialSorter_SetsQueueOnOwnInstanceOnly()
        {
            EngineLoop.Reset();
            Material shared = new Material(Shader.Find("Transparent/Diffuse"));
            GameObject go = new GameObject("Sorted");
            Renderer r = go.AddComponent<MeshRenderer>();
            r.sharedMaterial = shared;
            go.AddComponent<MaterialSorter>();
            // The queue of 3001 is set on the renderer's own material instance.
            Assert.Equal(3001, r.material.renderQueue);
            // The shared material keeps 2000, so the sorter changed only the instance.
            Assert.Equal(2000, shared.renderQueue);
        }

        [Fact]
        public void FilterWidthTexture_HasOneWidthPerMipAndIsSetGlobally()
        {
            EngineLoop.Reset();
            Texture2D tex = CreateFilterWidthTexture.CreateTexture();
            // 512 down to 1 is log2(512) + 1 = 10 mip levels.
            Assert.Equal(new[] { 512, 512, 10 }, new[] { tex.width, tex.height, tex.mipmapCount });
            Assert.Equal(FilterMode.Trilinear, tex.filterMode);
            for (int i = 0; i < 10; i++)
            {
                // Mip i holds (9 - i) * 16 / 255 in every channel: 144/255 at mip 0, falling by
                // 16/255 per level to 0 at mip 9.
                float w = (9 - i) * 16f / 255f;
                AssertAll(tex.GetPixels(i), new Color(w, w, w, w));
            }
            // Shader keeps its global textures in a private static dictionary, read here by
            // reflection to confirm the texture was set under _FILTER_WIDTH_TEX.
            var globals = (Dictionary<string, Texture>)typeof(Shader).GetField("globalTextures", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Same(tex, globals["_FILTER_WIDTH_TEX"]);
        }

        [Fact]
        public void HybridSignedDistance_CopiesTopMipAndBuildsControlTexture()
        {
            EngineLoop.Reset();
            // Mip 0 of sdf gets one colour and mip 1 of normal, 64 by 64, another. This shows
            // which mip the component overwrites and which it leaves alone.
            Texture2D sdf = new Texture2D(128, 128), normal = new Texture2D(128, 128);
            Color sdfColor = new Color(0.25f, 0.5f, 0.75f, 1f), mip1Color = new Color(0.1f, 0.2f, 0.3f, 0.4f);
            sdf.SetPixels(Filled(128 * 128, sdfColor), 0);
            normal.SetPixels(Filled(64 * 64, mip1Color), 1);
            GameObject go = new GameObject("Hybrid");
            Renderer r = go.AddComponent<MeshRenderer>();
            CreateHybridSignedDistanceTexture h = go.AddComponent<CreateHybridSignedDistanceTexture>();
            h.signedDistanceTexture = sdf;
            h.normalMippedTexture = normal;
            EngineLoop.Frame();
            // After one frame the top mip of sdf has been copied into mip 0 of normal, while mip 1
            // is unchanged.
            AssertAll(normal.GetPixels(0), sdfColor);
            AssertAll(normal.GetPixels(1), mip1Color);
            Texture2D control = h.controlTex;
            // 128 down to 1 is log2(128) + 1 = 8 mips; only mip 0 is white, and every lower mip is
            // transparent black.
            Assert.Equal(new[] { 128, 128, 8 }, new[] { control.width, control.height, control.mipmapCount });
            Assert.Equal(FilterMode.Trilinear, control.filterMode);
            for (int i = 0; i < 8; i++)
                AssertAll(control.GetPixels(i), i == 0 ? Color.white : new Color(0f, 0f, 0f, 0f));
            // Both textures go to the renderer's material: normal as _MainTex, the control texture
            // as _ControlTex.
            Assert.Same(normal, r.material.GetTexture("_MainTex"));
            Assert.Same(control, r.material.GetTexture("_ControlTex"));
        }

        [Fact]
        public void RuntimeCubemapCreator_WritesMipAlphaAndSweepsSpecPower()
        {
            EngineLoop.Reset();
            Cubemap cube = new Cubemap(128, TextureFormat.RGBA32, true);
            GameObject go = new GameObject("Cube");
            // The object stays inactive while the fields are assigned, so the work done on
            // activation already sees cubeToConvert and testMat.
            go.SetActive(false);
            RuntimeCubemapCreator rcc = go.AddComponent<RuntimeCubemapCreator>();
            rcc.cubeToConvert = cube;
            rcc.testMat = new Material(Shader.Find("Spec"));
            go.SetActive(true);
            // On every face, mip j has RGB cleared and alpha j * 16 / 255: 0 at the top mip, up to
            // 112/255 at mip 7.
            for (int f = 0; f < 6; f++)
                for (int j = 0; j < 8; j++)
                    AssertAll(cube.GetPixels((CubemapFace)f, j), new Color(0f, 0f, 0f, j * 16f / 255f));
            Frames(3);
            // Three frames in, _SpecPower is 0.1.
            Assert.Equal(0.1f, rcc.testMat.GetFloat("_SpecPower"), 4);
            Frames(42); // 1.5 after 45 frames without the wrap
            // Instead it has wrapped back into the range 0 to 0.5.
            Assert.InRange(rcc.testMat.GetFloat("_SpecPower"), 0f, 0.5f);
        }

        [Fact]
        public void Spline_KeepsNodesLocalAndGivesThemBackInWorldSpace()
        {
            EngineLoop.Reset();
            Spline spline = new GameObject("Spline").AddComponent<Spline>();
            spline.transform.position = new Vector3(10f, 0f, 0f);
            // The spline sits at (10, 0, 0) and AddNode takes world points, so the three nodes are
            // stored locally as (0, 0, 5), (1, 0, 0) and (0, 2, 0).
            spline.AddNode(new Vector3(10f, 0f, 5f));
            spline.AddNode(new Vector3(11f, 0f, 0f));
            spline.AddNode(new Vector3(10f, 2f, 0f));
            // UpdateNode also takes a world point: (12, 0, 0) is local (2, 0, 0). Removing node 0
            // then leaves local (2, 0, 0) and (0, 2, 0).
            spline.UpdateNode(1, new Vector3(12f, 0f, 0f));
            spline.RemoveNodeAtIndex(0);
            // Unlike AddNode, the setter keeps the points as given, as local points; the read-back
            // after the move shows it.
            spline.InterpolatedPoints = new[] { new Vector3(0f, 0f, 1f) };
            // Moved and turned 90 degrees about y: local x now points along world -z.
            spline.transform.position = new Vector3(0f, 5f, 0f);
            // Nodes are returned through the current transform, not the one they were added under.
            spline.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            Vector3[] nodes = spline.Nodes;
            Assert.Equal(2, nodes.Length);
            // Local (2, 0, 0) turns to (0, 0, -2), plus the new position (0, 5, 0).
            AssertNear(new Vector3(0f, 5f, -2f), nodes[0]);
            AssertNear(new Vector3(0f, 7f, 0f), nodes[1]);
            // Local (0, 0, 1) turns to (1, 0, 0), plus (0, 5, 0).
            AssertNear(new Vector3(1f, 5f, 0f), spline.InterpolatedPoints[0]);
        }

        // Upper joint at the origin, middle at (3,0,0), end at (3,4,0): bones of 3 and 4, bent.
        static Transform[] Arm()
        {
            // Each child is parented first and then placed in world space, so its local position
            // is computed from the parent.
            Transform upper = new GameObject("Upper").transform, mid = new GameObject("Mid").transform, end = new GameObject("End").transform;
            mid.parent = upper;
            mid.position = new Vector3(3f, 0f, 0f);
            end.parent = mid;
            end.position = new Vector3(3f, 4f, 0f);
            return new[] { upper, mid, end };
        }

        [Fact]
        public void IkSolver_ReachesTargetBendingSameSideAndStretchesTowardFarTarget()
        {
            EngineLoop.Reset();
            Transform[] arm = Arm();
            new ikSolver().Solve(arm, new Vector3(0f, 5f, 0f));
            AssertNear(Vector3.zero, arm[0].position);
            // The target is 5 away, within the reach 3 + 4 = 7, so the end lands on it. The elbow
            // at (2.4, 1.8, 0) is 3 from the root and 4 from the target.
            AssertNear(new Vector3(0f, 5f, 0f), arm[2].position);
            // The elbow stays on the side it bent toward before (+x of the upper-to-end line).
            AssertNear(new Vector3(2.4f, 1.8f, 0f), arm[1].position);
            arm = Arm();
            // The target 10 away is beyond the reach of 7, so the chain lies straight toward it:
            // elbow at 3 and end at 7 along +y, root unmoved.
            new ikSolver().Solve(arm, new Vector3(0f, 10f, 0f));
            AssertNear(new Vector3(0f, 3f, 0f), arm[1].position);
            AssertNear(new Vector3(0f, 7f, 0f), arm[2].position);
        }
    }

    /// <summary>
    /// Comparer for Assert.Equal on float arrays, treating values within 1e-4 as equal.
    /// </summary>
    class FloatNear : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) { return System.Math.Abs(a - b) <= 1e-4f; }
        /// <summary>
        /// A constant hash keeps every pair that Equals accepts in the same bucket; a tolerance
        /// cannot be matched by any finer hash.
        /// </summary>
        public int GetHashCode(float f) { return 0; }
    }
}
