/*
 * Drives the Splash and WindManager components frame by frame through EngineLoop, in the Engine
 * collection so these tests do not run in parallel with the other engine tests. The constructor
 * resets EngineLoop for each test. Private fields of the login instance and of WindManager are
 * written by reflection: one fixes the sign-in state, the others collapse the wind's random ranges
 * to single values. The splash tests check which logo material shows after given frame counts and
 * whether the main screen's button is enabled again. The wind tests check the turn at the end of
 * each duration and the scaling with height above master constructs.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Issue 8 jobs 2 and 3: the splash with its sign-in gate, and the wind.
    [Collection("Engine")]
    public class SceneTests
    {
        /// <summary>
        /// At 1/30 s per frame (frame n's Update sees (n - 1) / 30), n frames map directly onto the
        /// splash waits and wind durations used below.
        /// </summary>
        static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Frame(); }
        /// <summary>
        /// Looks up a non-public instance field by name. A misspelt name makes GetField return
        /// null, and the SetValue call then throws, which fails the test during setup.
        /// </summary>
        static void Set(object target, string field, object value) { target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value); }
        /// <summary>
        /// The result of DoEvent is read as whether the button accepted the click; a disabled
        /// button is expected to refuse it.
        /// </summary>
        static bool Clickable(MUIButton b) { return b.DoEvent(MUIEvent.Click); }

        /// <summary>
        /// Three separate materials, so Assert.Same can tell by reference which logo is showing;
        /// logos[2] serves as the sign-in warning.
        /// </summary>
        readonly Material[] logos;

        public SceneTests()
        {
            EngineLoop.Reset();
            logos = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
        }

        /// <summary>
        /// The MeshRenderer is added before the Splash, because the tests read the splash
        /// renderer's sharedMaterial. The waits of 0.5 s and 1 s belong to logos[0] and logos[1],
        /// 1.5 s in all.
        /// </summary>
        Splash MakeSplash()
        {
            GameObject go = new GameObject("Splash");
            go.AddComponent<MeshRenderer>();
            Splash s = go.AddComponent<Splash>();
            s.logos = logos;
            s.waits = new float[] { 0.5f, 1f };
            return s;
        }

        /// <summary>
        /// Builds UI &gt; Main &gt; Play with ParentOfDisabled on the root and a UIMainScreen whose
        /// only main button is Play, so the splash's effect on the buttons shows on Play.
        /// </summary>
        MUIButton MakeMainScreen()
        {
            GameObject ui = new GameObject("UI");
            ui.AddComponent<ParentOfDisabled>();
            GameObject main = new GameObject("Main");
            main.transform.parent = ui.transform;
            MUIButton play = new GameObject("Play").AddComponent<MUIButton>();
            play.transform.parent = main.transform;
            main.AddComponent<UIMainScreen>().mainButtons = new[] { play };
            return play;
        }

        [Fact]
        public void Splash_ShowsEachLogoForItsWait_ThenTheSignInWarningUntilSignedIn()
        {
            // Writes the private loggedIn field directly, because the shared login instance may
            // already be signed in from another test.
            Set(TorvelixLogin.instance, "loggedIn", false);
            MUIButton play = MakeMainScreen();
            // Play is disabled first, so a later successful click shows that the splash enabled it
            // again.
            play.SetDisabled(true);
            Splash s = MakeSplash();

            // Frame 10 sees 9/30 = 0.3 s, still inside the 0.5 s wait of the first logo.
            Frames(10);
            Assert.Same(logos[0], s.renderer.sharedMaterial);
            // 12.8 by 7.2 is a 16:9 quad.
            Assert.Equal(new Vector3(12.8f, 7.2f, 1f), s.transform.localScale);
            // 25 frames reach 24/30 = 0.8 s: past 0.5, inside the 1.5 s of both waits, so the
            // second logo shows.
            Frames(15);
            Assert.Same(logos[1], s.renderer.sharedMaterial);
            Assert.True(s.gameObject.activeSelf);
            // 50 frames reach 49/30 ≈ 1.63 s, past both waits, so the signed-out branch has run.
            Frames(25);
            // Not signed in: the warning showed, the sign-in ran, and the buttons were given back. The
            // stand-in signs in at once, so the blocked stretch between cannot be seen.
            Assert.Same(logos[2], s.renderer.sharedMaterial);
            Assert.True(TorvelixLogin.instance.IsLoggedIn());
            Assert.True(Clickable(play));
            Assert.False(s.gameObject.activeSelf);
        }

        [Fact]
        public void Splash_SignedIn_HidesAfterTheLogosWithoutTouchingTheButtons()
        {
            TorvelixLogin.instance.DoLogin();
            MUIButton play = MakeMainScreen();
            play.SetDisabled(true);
            Splash s = MakeSplash();

            // Signed in, 1.63 s leaves the second logo showing and hides the splash. logos[2]
            // never appears, and Play stays disabled.
            Frames(50);
            Assert.Same(logos[1], s.renderer.sharedMaterial);
            Assert.False(s.gameObject.activeSelf);
            Assert.False(Clickable(play));
        }

        [Fact]
        public void Splash_ASecondOneRestartsTheFirstAndGoes_OrHandsOverToTheLogicTimeline()
        {
            TorvelixLogin.instance.DoLogin();
            Splash first = MakeSplash();
            Frames(25);
            Assert.Same(logos[1], first.renderer.sharedMaterial);

            // A second splash made while one is running is expected to destroy itself within a
            // frame and restart the first one from logos[0].
            Splash second = MakeSplash();
            Frames(1);
            // UnityEngine.Object's == reports a destroyed object as equal to null, so this checks
            // destruction, not a null reference.
            Assert.True(second == null);
            Assert.Same(first, Splash.instance);
            Assert.Same(logos[0], first.renderer.sharedMaterial);
            Assert.True(first.gameObject.activeSelf);

            // With an object named Logic in the scene, a new splash instead destroys that object
            // and hides the first splash.
            GameObject logic = new GameObject("Logic");
            MakeSplash();
            Frames(1);
            Assert.True(logic == null);
            Assert.False(first.gameObject.activeSelf);
        }

        /// <summary>
        /// Min and max are equal for speed, duration and angle change, so every random pick is
        /// fixed: speed 5, a new direction every 0.5 s, turned by 30 degrees.
        /// </summary>
        static WindManager MakeWind(bool nearest)
        {
            WindManager wm = new GameObject("Wind").AddComponent<WindManager>();
            Set(wm, "minWindSpeed", 5f);
            Set(wm, "maxWindSpeed", 5f);
            Set(wm, "minWindDuration", 0.5f);
            Set(wm, "maxWindDuration", 0.5f);
            Set(wm, "minWindAngleChange", 30f);
            Set(wm, "maxWindAngleChange", 30f);
            Set(wm, "useNearestMasterConstruct", nearest);
            return wm;
        }

        [Fact]
        public void Wind_TurnsByTheAngleStepAtTheEndOfEachDuration()
        {
            WindManager wm = MakeWind(false);
            // After the first frame the wind has length 5 and lies in the horizontal plane (y =
            // 0).
            Frames(1);
            Vector3 w0 = wm.wind;
            Assert.Equal(5f, w0.magnitude, 4);
            Assert.Equal(0f, w0.y);
            // 11 frames reach 10/30 ≈ 0.33 s, under the 0.5 s duration, so the wind has not turned
            // yet.
            Frames(10);
            Assert.Equal(w0, wm.wind);
            // 21 frames reach 20/30 ≈ 0.67 s: one duration has ended, so there is exactly one 30
            // degree turn.
            Frames(10);
            Vector3 w1 = wm.wind;
            Assert.Equal(5f, w1.magnitude, 4);
            Assert.Equal(30f, Vector3.Angle(w0, w1), 2);
            // Always the same way round.
            Frames(15);
            // The preceding 15 frames reach frame 36, 35/30 ≈ 1.17 s, past the second duration's
            // end at 1 s, so there is one more turn.
            Assert.Equal(30f, Vector3.Angle(w1, wm.wind), 2);
            // The y of a cross product gives the sense of a turn about the vertical axis; equal
            // signs mean both turns went the same way.
            Assert.Equal(Mathf.Sign(Vector3.Cross(w0, w1).y), Mathf.Sign(Vector3.Cross(w1, wm.wind).y));
        }

        /// <summary>
        /// Registers the construct with the bench, which is where GetWind looks for master
        /// constructs.
        /// </summary>
        static Construct Master(float y)
        {
            Construct c = Construct.CreateEmpty("Ground");
            c.transform.position = new Vector3(0, y, 0);
            c.masterConstruct = true;
            WorldConstructionBench.instance.AddToWorldConstructs(c);
            return c;
        }

        [Fact]
        public void Wind_GrowsWithHeightAboveTheFirstOrNearestMasterConstruct()
        {
            // GetWind looks up master constructs through WorldConstructionBench.instance, so one
            // must exist before any wind query.
            new GameObject("Bench").AddComponent<WorldConstructionBench>();
            WindManager first = MakeWind(false);
            WindManager nearest = MakeWind(true);
            Frames(1);
            Vector3 w = first.wind;
            // No master construct: the wind as it blows.
            Assert.Equal(w, first.GetWind(new Vector3(0, 100, 0)));
            Assert.Equal(nearest.wind, nearest.GetWind(new Vector3(0, 100, 0)));

            Master(2f);
            // A plain construct is registered between the two masters, so "first" has to mean the
            // first master, not the first construct.
            Construct plain = Construct.CreateEmpty("Plain");
            WorldConstructionBench.instance.AddToWorldConstructs(plain);
            Master(30f);
            // (5, 12, 5) is 10 above the first master at y 2; x and z play no part, and a height
            // of 10 gives four times the wind.
            Assert.Equal(w * 4f, first.GetWind(new Vector3(5, 12, 5)));
            // A height of 1 leaves the wind unchanged.
            Assert.Equal(w, first.GetWind(new Vector3(0, 3, 0)));
            // -8 is 10 below the master and gets the same factor as 10 above, so the distance is
            // taken without sign.
            Assert.Equal(w * 4f, first.GetWind(new Vector3(0, -8, 0)));
            // The nearest master counts instead: 25 is 5 from the one at 30.
            Vector3 n = nearest.wind;
            // Distance 5 from the master at 30 gives a factor of 2.
            Assert.Equal(n * 2f, nearest.GetWind(new Vector3(0, 25, 0)));
            // (0, 12, 0) is 10 from the master at 2 and 18 from the one at 30, so the lower one
            // counts and the factor is again 4.
            Assert.Equal(n * 4f, nearest.GetWind(new Vector3(0, 12, 0)));
        }
    }
}
