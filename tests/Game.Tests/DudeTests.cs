/*
 * These tests cover the player side. They check the GearManager's inventory read from the gear
 * table, DudeAnim and GearAnim picking clips from the Dude's state and the static Mining state,
 * Gravitoid fields and an Entity's gravity and up, the out-of-world bounds check, and the debug
 * displays. Each fact starts from EngineLoop.Reset in the constructor and builds its own objects.
 * MakeGearManager creates the Json and asset managers before the GearManager, and MakeDude builds
 * the animated dude. Mining's state is static and outlives a test.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The player: gear inventory, character animation, gravity fields, out-of-world and debug views.
    [Collection("Engine")]
    public class DudeTests
    {
        /// <summary>
        /// xUnit builds a new instance per fact, so this reset runs before each fact.
        /// </summary>
        public DudeTests()
        {
            EngineLoop.Reset();
        }

        // A GearManager reading the gear table shipped under Assets/Json/NonSync.
        static GearManager MakeGearManager()
        {
            new GameObject("Json").AddComponent<JsonManager>();
            new GameObject("Assets").AddComponent<AssetManager>();
            return new GameObject("Gear").AddComponent<GearManager>();
        }

        // A dude whose animations play on its own object, with the two bones the torso and hold
        // layers are mixed onto. Built inactive so objectToAnimate is set before Awake.
        static DudeAnim MakeDude(out Dude dude)
        {
            GameObject go = new GameObject("Dude");
            go.SetActive(false);
            Transform spine = new GameObject("PatternAvatarSpine").transform;
            spine.parent = go.transform;
            Transform collar = new GameObject("PatternAvatarLArmCollarbone").transform;
            collar.parent = spine;
            go.AddComponent<Animation>();
            DudeAnim anim = go.AddComponent<DudeAnim>();
            anim.objectToAnimate = go;
            go.SetActive(true);
            // No Dude is added here. The test relies on one being on the object once DudeAnim is
            // added and the object is activated.
            dude = go.GetComponent<Dude>();
            return anim;
        }

        /// <summary>
        /// Returns true as soon as any named clip plays, and false for an empty list.
        /// </summary>
        static bool AnyPlaying(Animation a, params string[] names)
        {
            foreach (string n in names)
            {
                if (a.IsPlaying(n)) return true;
            }
            return false;
        }

        [Fact]
        public void Gear_InitTakesTheHand_AddBuildsFromTheTable_NextCycles()
        {
            GearManager gm = MakeGearManager();
            // Init fills the inventory with the bare hand alone, which uses the grab clips.
            gm.Init();

            Assert.Equal(1, gm.inventory.Count);
            Assert.Equal(GearTypes.HAND, gm.GetActiveGearType());
            Assert.Equal("grab_start", gm.GetActiveItem.GetStartAnimation());
            Assert.Equal("grab_loop", gm.GetActiveItem.GetLoopAnimation());
            Assert.Equal("grab_end", gm.GetActiveItem.GetEndAnimation());

            // A Coralwood prybar has a table row, so it is added and becomes the active item with
            // the crowbar clips.
            gm.AddGearItem(GearTypes.PRYBAR, Substance.ByName("Coralwood"));
            Assert.Equal(2, gm.inventory.Count);
            Assert.Equal(GearTypes.PRYBAR, gm.GetActiveGearType());
            Assert.Equal("crowbar_start", gm.GetActiveItem.GetStartAnimation());

            // No table row for a stone prybar: nothing is added and the active item stays.
            gm.AddGearItem(GearTypes.PRYBAR, Substance.ByName("Stone"));
            Assert.Equal(2, gm.inventory.Count);
            Assert.Equal(GearTypes.PRYBAR, gm.GetActiveGearType());

            // The add left the list index on the hand, so the next item is the prybar, then the
            // hand again.
            Assert.True(gm.NextActiveGear());
            Assert.Equal(GearTypes.PRYBAR, gm.GetActiveGearType());
            Assert.True(gm.NextActiveGear());
            Assert.Equal(GearTypes.HAND, gm.GetActiveGearType());

            // NextGearType wraps around: hand gives prybar, and prybar gives hand.
            Assert.Equal(GearTypes.PRYBAR, gm.NextGearType(GearTypes.HAND));
            Assert.Equal(GearTypes.HAND, gm.NextGearType(GearTypes.PRYBAR));
        }

        [Fact]
        public void DudeAnim_SetsLayers_AndPlaysTheLocomotionClips()
        {
            Dude dude;
            DudeAnim anim = MakeDude(out dude);
            Animation a = dude.animation;
            Transform spine = dude.transform.Find("PatternAvatarSpine");

            // The mining clips play on layer 2, mixed onto the spine bone; the hold clip plays on
            // layer 3.
            Assert.Equal(2, a["mining_loop"].layer);
            Assert.Contains(spine, a["mining_loop"].mixingTransforms);
            Assert.Equal(3, a["hold_lefthand_loop"].layer);
            // The Dude also carries an ArmAnimator, with IK off.
            Assert.False(dude.GetComponent<ArmAnimator>().useIK);

            dude.loco = Dude.Loco.Run;
            dude.runSpeedModifier = 0.5f;
            EngineLoop.Frame();
            Assert.True(a.IsPlaying("run"));
            Assert.Equal(WrapMode.Loop, a["run"].wrapMode);
            Assert.Equal(0.6f, a["run"].speed, 3);

            dude.loco = Dude.Loco.RunBack;
            dude.runSpeedModifier = 1f;
            EngineLoop.Frame();
            // Running backwards plays the run clip in reverse, at -1 when the modifier is 1.
            Assert.Equal(-1f, a["run"].speed, 3);

            dude.loco = Dude.Loco.WalkBack;
            EngineLoop.Frame();
            Assert.True(a.IsPlaying("walk"));
            // Switching to walking back stops the run and plays the walk clip at -1.
            Assert.False(a.IsPlaying("run"));
            Assert.Equal(-1f, a["walk"].speed, 3);

            dude.loco = Dude.Loco.Stand;
            EngineLoop.Frame();
            Assert.True(a.IsPlaying("idle"));
            // Standing plays idle at half speed.
            Assert.Equal(0.5f, a["idle"].speed, 3);

            dude.loco = Dude.Loco.Land;
            EngineLoop.Frame();
            Assert.True(a.IsPlaying("land"));
            Assert.Equal(WrapMode.Once, a["land"].wrapMode);
            // Standing waits while the landing clip still plays.
            dude.loco = Dude.Loco.Stand;
            EngineLoop.Frame();
            Assert.True(a.IsPlaying("land"));
            Assert.False(a.IsPlaying("idle"));
        }

        [Fact]
        public void DudeAnim_TwiddleLocksLocomotion_AndHoldFollowsHolden()
        {
            Dude dude;
            MakeDude(out dude);
            Animation a = dude.animation;
            string[] fidgets = { "idle_thinking", "idle_look_down", "idle_look_left", "idle_look_right", "idle_look_up" };

            dude.action = Dude.Action.Twiddle;
            EngineLoop.Frame();
            // The fidget is one of five clips, so the test accepts any of them.
            Assert.True(AnyPlaying(a, fidgets));

            // The fidget's lock keeps the run from starting.
            dude.loco = Dude.Loco.Run;
            EngineLoop.Frame();
            Assert.False(a.IsPlaying("run"));

            dude.action = Dude.Action.None;
            // Two frames pass before the run starts once the action is cleared.
            EngineLoop.Frame();
            EngineLoop.Frame();
            Assert.True(a.IsPlaying("run"));

            // The holden flag alone switches the left-hand hold loop on and off.
            dude.holden = true;
            EngineLoop.Frame();
            Assert.True(a.IsPlaying("hold_lefthand_loop"));
            dude.holden = false;
            EngineLoop.Frame();
            Assert.False(a.IsPlaying("hold_lefthand_loop"));
        }

        [Fact]
        public void Dude_CountsTheTimeInItsAction()
        {
            Dude dude;
            MakeDude(out dude);
            dude.action = Dude.Action.Conjure;
            EngineLoop.Frame();
            // The timer reads 0 on the first frame of the action and 2/30 after two more, so it
            // counts 1/30 s per frame from the frame the action began.
            Assert.Equal(0f, dude.actionTime, 4);
            EngineLoop.Frame();
            EngineLoop.Frame();
            Assert.Equal(2f / 30f, dude.actionTime, 4);
            Assert.True(dude.animation.IsPlaying("conjure_loop"));
        }

        [Fact]
        public void GearAnim_PlaysTheActiveToolsClipForTheMiningState()
        {
            GearManager gm = MakeGearManager();
            gm.Init();
            GameObject go = new GameObject("Arms");
            go.SetActive(false);
            go.AddComponent<Animation>();
            GearAnim gear = go.AddComponent<GearAnim>();
            gear.objectToAnimate = go;
            go.SetActive(true);
            Animation a = go.animation;
            // The crowbar clips play on layer 1.
            Assert.Equal(1, a["crowbar_loop"].layer);

            // GearAnim reads the static Mining.ActiveState, plays the active tool's clip for it,
            // and stores it as PrevState.
            Mining.ActiveState = Mining.State.START;
            gear.Play();
            Assert.True(a.IsPlaying("grab_start"));
            Assert.Equal(Mining.State.START, Mining.PrevState);

            Mining.ActiveState = Mining.State.LOOP;
            gear.Play();
            Assert.True(a.IsPlaying("grab_loop"));
            Assert.Equal(WrapMode.Loop, a["grab_loop"].wrapMode);

            // After the prybar is added, the stop state plays the crowbar's end clip instead of
            // the hand's.
            gm.AddGearItem(GearTypes.PRYBAR, Substance.ByName("Coralwood"));
            Mining.ActiveState = Mining.State.STOP;
            gear.Play();
            Assert.True(a.IsPlaying("crowbar_end"));
            Assert.Equal(Mining.State.STOP, Mining.PrevState);

            Mining.ActiveTarget = Mining.Target.RIGHT;
            // HandsAnim builds clip names from Mining.ActiveTarget: right gives the grab_right
            // clips and bottom the grab_low clips.
            Assert.Equal("grab_right_start", new HandsAnim().GetStartAnim());
            Mining.ActiveTarget = Mining.Target.BOTTOM;
            Assert.Equal("grab_low_loop", new HandsAnim().GetLoopAnim());
            // The target is static, so it is set back to TOP to keep BOTTOM from reaching later
            // tests.
            Mining.ActiveTarget = Mining.Target.TOP;
        }

        [Fact]
        public void Gravitoid_PullsInside_IgnoresOutside_AndFadesPastTheFallOff()
        {
            Gravitoid g = new GameObject("Planet").AddComponent<Gravitoid>();
            g.gravityMinMag = 2f;
            g.gravityMaxMag = 10f;
            g.minDistance = 0f;
            g.maxDistance = 10f;
            Entity e = new GameObject("Rock").AddComponent<Entity>();
            e.height = 0f;

            // Half way out the pull is half way between the magnitudes, towards the centre.
            e.transform.position = new Vector3(0f, 5f, 0f);
            Assert.True(g.Gravitated(e));
            Vector3 pull = g.GetMyGravity(e);
            Assert.Equal(0f, pull.x, 4);
            Assert.Equal(-6f, pull.y, 4);

            e.transform.position = new Vector3(0f, 20f, 0f);
            Assert.False(g.Gravitated(e));

            // With fall-off the field reaches further, fading with the square of the distance.
            g.fallOffOutsideMax = true;
            Assert.True(g.Gravitated(e));
            // At the edge (distance 10) the pull is 2. At 20 it fades to 2 x (10/20)^2 = 0.5.
            Assert.Equal(-0.5f, g.GetMyGravity(e).y, 4);

            g.fallOffOutsideMax = false;
            g.minDistance = 2f;
            // The entity is 1 from the centre, inside the new minDistance of 2, so it is outside
            // the field.
            e.transform.position = new Vector3(1f, 0f, 0f);
            Assert.False(g.Gravitated(e));

            // A field along its y axis turned 90 degrees about z pulls along the world's x.
            g.optionalAxis = Vector3.up;
            g.flatten = false;
            g.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            e.transform.position = new Vector3(5f, 0f, 0f);
            pull = g.GetMyGravity(e);
            // With minDistance 2, the magnitude at 5 is 10 - 8 x (5-2)/(10-2) = 7, pointing along
            // -x toward the centre.
            Assert.Equal(-7f, pull.x, 4);
            Assert.Equal(0f, pull.y, 4);

            // A null entity is never gravitated.
            Assert.False(g.Gravitated(null));
        }

        [Fact]
        public void Entity_TakesItsUpAgainstTheGravityOfTheFieldsItIsIn()
        {
            Gravitoid g = new GameObject("Planet").AddComponent<Gravitoid>();
            g.maxDistance = 100f;
            g.gravityMinMag = 10f;
            Entity e = new GameObject("Rock").AddComponent<Entity>();
            e.height = 0f;
            e.transform.position = new Vector3(30f, 0f, 0f);

            EngineLoop.Frame();
            // The entity sits at x=30, so the field pulls it along -x with magnitude 10, and up
            // points the other way, +x.
            Assert.Equal(1f, e.up.x, 4);
            Assert.Equal(-10f, e.gravity.x, 3);

            // An exclusive field the entity is in acts alone.
            Gravitoid wind = new GameObject("Wind").AddComponent<Gravitoid>();
            wind.transform.position = new Vector3(30f, 10f, 0f);
            // The wind sits 10 above the entity and pushes outward, so its force points down along
            // -y.
            wind.inward = false;
            wind.exclusive = true;
            wind.gravityMinMag = 3f;
            wind.gravityMaxMag = 3f;
            EngineLoop.Frame();
            Assert.Equal(-3f, e.gravity.y, 3);
            Assert.Equal(0f, e.gravity.x, 3);
            Assert.Equal(1f, e.up.y, 4);

            // Moving 3 units in a frame is a speed of 90.
            e.transform.position += new Vector3(0f, 0f, 3f);
            EngineLoop.Frame();
            Assert.Equal(90f, e.move.z, 2);
        }

        /// <summary>
        /// The flag is cleared before each far position because it stays set once raised.
        /// </summary>
        [Fact]
        public void DudeOutOfWorld_FlagsADudeTooFarTooHighOrTooLow()
        {
            bool wasLoaded = PrimManager.doneLoading;
            // doneLoading is static, so its earlier value is saved and restored in finally.
            try
            {
                GameManager gm = new GameObject("Game").AddComponent<GameManager>();
                Dude dude = new GameObject("Dude").AddComponent<Dude>();
                gm.dude = dude;
                DudeOutOfWorld bounds = new GameObject("World").AddComponent<DudeOutOfWorld>();
                bounds.tooFar = 100f;
                bounds.tooHigh = 50f;
                bounds.tooLow = -20f;

                // Nothing is judged while loading.
                PrimManager.doneLoading = false;
                dude.transform.position = new Vector3(500f, 0f, 0f);
                EngineLoop.Frame();
                Assert.False(dude.iOutOfWorld);

                PrimManager.doneLoading = true;
                dude.transform.position = new Vector3(30f, 10f, 0f);
                EngineLoop.Frame();
                Assert.False(dude.iOutOfWorld);

                foreach (Vector3 away in new[] { new Vector3(500f, 0f, 0f), new Vector3(0f, 60f, 0f), new Vector3(0f, -30f, 0f) })
                {
                    dude.iOutOfWorld = false;
                    dude.transform.position = away;
                    EngineLoop.Frame();
                    Assert.True(dude.iOutOfWorld);
                }
                // The dude's root position follows its transform.
                Assert.True(dude.rootPos == dude.transform.position);
            }
            finally
            {
                PrimManager.doneLoading = wasLoaded;
            }
        }

        [Fact]
        public void DebugViews_DrawWithADude_AndTurnOffWithout()
        {
            Dude dude = new GameObject("Dude").AddComponent<Dude>();
            DudeDebugDisplay onDude = dude.gameObject.AddComponent<DudeDebugDisplay>();
            DudeDebugDisplay alone = new GameObject("Alone").AddComponent<DudeDebugDisplay>();
            // The ground sample lies 2 below the dude with an upward normal, which gives an
            // altitude of 2 and a ground normal of +y.
            dude.underFootWorldInfo = WorldSampler.GetInfo(new GameObject("Ground"), new Vector3(0f, -2f, 0f), Vector3.up, -1);
            EngineLoop.Frame();
            EngineLoop.Frame();
            // Only the display on an object that has a Dude stays enabled after two frames.
            Assert.True(onDude.enabled);
            Assert.False(alone.enabled);
            Assert.Equal(2f, dude.altitude, 4);
            Assert.Equal(1f, dude.lastGroundNorm.y, 4);

            WorldConstructionBench bench = new GameObject("Bench").AddComponent<WorldConstructionBench>();
            // COUNT is set as the active substance, and drawing the menu replaces it with
            // TYPE_MASTER.
            bench.activeBuildSubstance = Substance.Type.COUNT;
            DebugSubstanceMenu.instance.DrawActiveSubstance();
            Assert.Equal(Substance.Type.TYPE_MASTER, bench.activeBuildSubstance);
        }
    }
}
