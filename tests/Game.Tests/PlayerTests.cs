/*
 * Exercises the game's player-facing systems through a simulated engine loop: mining with gear,
 * gear detection from built shapes, debris gathering, environment and shape effects, and sound
 * playback. Each test builds its own GameObjects and managers and calls EngineLoop.Frame to
 * advance time. It then checks counts of active children under effect holders, inventory amounts,
 * tool durability and audio source settings. The helpers let a test describe prefabs, prim
 * managers, shape records and loaded constructs in one line. Membership in the "Engine" collection
 * makes xUnit run these tests one at a time with the other tests in that collection, because they
 * all share the global engine state.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The player, issue 6: mining with the active tool, gear built from prims, gathering debris,
    // environment and shape effects, and sounds.
    [Collection("Engine")]
    public class PlayerTests
    {
        /// <summary>
        /// xUnit creates a fresh instance for every test, so this reset runs before each one and
        /// clears whatever the previous test left in the engine.
        /// </summary>
        public PlayerTests()
        {
            EngineLoop.Reset();
        }

        /// <summary>
        /// Writes a public or non-public instance field by reflection, so a test can fill
        /// serialized fields such as prefab slots and colours. A misspelt field name makes GetField
        /// return null, and the test then fails with a NullReferenceException.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// Builds a mesh-rendered object with its own Diffuse material and passes it to
        /// EngineLoop.MakePrefab. The object's name is what later lookups and the Active name
        /// filter match on.
        /// </summary>
        static Transform Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
            EngineLoop.MakePrefab(go);
            return go.transform;
        }

        // Enough of a PrimManager to build cubes and wedges and to hand out substance tiles.
        static PrimManager MakePrims()
        {
            PrimManager pm = new GameObject("Prims").AddComponent<PrimManager>();
            TestScene.SetTilePrefabs(pm, false, null, "workbench", "substance1", "substance40");
            return pm;
        }

        // A shape record: links are (face, other shape, other's face, twist) fours.
        static ShapeInfo02 Shape(short index, PrimManager.BasicPrimitive prim, int faces, string substance, params int[] links)
        {
            // Every face starts unlinked, with connection -1, back-face 255 and twist 0. Each four
            // in links then overwrites only the face it names. For example, (5, 1, 0, 0) links
            // face 5 to face 0 of shape 1 with no twist.
            ShapeInfo02 si = new ShapeInfo02 { numFaces = (byte)faces, indexInConstruct = index, shapeIndex = (byte)prim,
                substanceIndex = (byte)Substance.ByName(substance), connections = new short[faces], twists = new byte[faces], faceBackToMe = new byte[faces] };
            for (int f = 0; f < faces; f++)
            {
                si.connections[f] = -1;
                si.faceBackToMe[f] = 255;
            }
            // Steps through links four at a time, so a links array whose length is not a multiple
            // of four throws on its last, partial group.
            for (int i = 0; i < links.Length; i += 4)
            {
                si.connections[links[i]] = (short)links[i + 1];
                si.faceBackToMe[links[i]] = (byte)links[i + 2];
                si.twists[links[i]] = (byte)links[i + 3];
            }
            return si;
        }

        // A construct as a save loads it.
        static Construct Load(int index, params ShapeInfo02[] shapes)
        {
            // numShapes comes from the array itself, so the count and the shapes given can never
            // disagree.
            return Construct.FromFixedInfo(new ConstructInfoFixed01 { myIndex = index, numShapes = shapes.Length, shapes = shapes });
        }

        /// <summary>
        /// Counts the direct children of the named holder whose own activeSelf flag is set,
        /// optionally only those with an exact name. Children parked inactive under the holder are
        /// not counted, so the result is the number of effects currently shown.
        /// </summary>
        static int Active(string holder, string named = null)
        {
            int n = 0;
            foreach (Transform t in GameObject.Find(holder).transform)
            {
                if (t.gameObject.activeSelf && (named == null || t.name == named)) n++;
            }
            return n;
        }

        /// <summary>
        /// The tests treat 30 frames as one second, so Frames(30 * 10) stands for ten seconds.
        /// </summary>
        static void Frames(int n)
        {
            for (int i = 0; i < n; i++) EngineLoop.Frame();
        }

        [Fact]
        public void Mining_CracksThenBreaksTheShape_RefusesWhatCannotBeMined_AndBreaksAWornTool()
        {
            new GameObject("Json").AddComponent<JsonManager>();
            new GameObject("Assets").AddComponent<AssetManager>();
            GearManager gm = new GameObject("Gear").AddComponent<GearManager>();
            gm.Init();
            gm.AddGearItem(GearTypes.PRYBAR, Substance.ByName("Coralwood"));
            // Keeps the bar itself so the copper loop below can tell when the active item stops
            // being this bar.
            GearItem prybar = gm.GetActiveItem;
            Construct c = Construct.CreateEmpty("Rock");
            ShapeDetail soil = new ShapeDetail(6, Substance.ByName("Soil"), (int)PrimManager.BasicPrimitive.CUBE);
            c.AddShapeDetail(soil, Vector3.zero, Quaternion.identity);

            // Soil: durability 8 x 6 faces = 48; each hit deals 25 x 1.5 and wears the bar by 1.
            gm.ActiveMineable = new MineableDetail(c, soil, 0);
            // First hit: 37.5 is below 48, so the shape holds and the call returns false. The
            // second hit brings the total to 75, which passes 48, so it returns true.
            Assert.False(gm.MineSubstanceWithActiveGear(Vector3.zero));
            Assert.Equal(37.5f, gm.DamageDealtToShape, 3);
            Assert.True(gm.MineSubstanceWithActiveGear(Vector3.zero));
            // Two hits at 1 wear each took the bar from 100 to 98.
            Assert.Equal(98f, prybar.durability, 3);

            // Eternium has no mineability; a master construct is not ready for mining. Neither wears.
            gm.DamageDealtToShape = 0;
            gm.ActiveMineable = new MineableDetail(c, new ShapeDetail(6, Substance.ByName("Eternium"), (int)PrimManager.BasicPrimitive.CUBE), 0);
            Assert.False(gm.MineSubstanceWithActiveGear(Vector3.zero));
            gm.ActiveMineable = new MineableDetail(c, soil, 0);
            c.masterConstruct = true;
            Assert.False(gm.MineSubstanceWithActiveGear(Vector3.zero));
            c.masterConstruct = false;
            Assert.Equal(98f, prybar.durability, 3);
            // Neither refused hit (Eternium, master construct) dealt damage or wore the bar.
            Assert.Equal(0f, gm.DamageDealtToShape);

            // Copper (360) deals 15 a hit and wears 10: nine cracks take the bar to 8, then it breaks.
            ShapeDetail copper = new ShapeDetail(6, Substance.ByName("Copper"), (int)PrimManager.BasicPrimitive.CUBE);
            c.AddShapeDetail(copper, Vector3.zero, Quaternion.identity);
            gm.ActiveMineable = new MineableDetail(c, copper, 0);
            int hits = 0;
            // The loop ends once the broken bar is no longer the active item. The limit of 20 hits
            // stops a bar that never breaks from looping forever.
            while (gm.GetActiveItem == prybar && hits < 20)
            {
                Assert.False(gm.MineSubstanceWithActiveGear(Vector3.zero));
                hits++;
            }
            // Nine hits dealt 9 x 15 = 135 and took the bar from 98 to 8. The tenth hit found too
            // little durability left, broke the bar, and dealt and wore nothing. 135 stays under
            // copper's 360, so every call returned false.
            Assert.Equal(10, hits);
            Assert.Equal(8f, prybar.durability, 3);
            Assert.Equal(135f, gm.DamageDealtToShape, 3);
            // With the bar gone, one item remains in the inventory and the active gear type falls
            // back to HAND.
            Assert.Equal(1, gm.inventory.Count);
            Assert.Equal(GearTypes.HAND, gm.GetActiveGearType());

            // The hand aims by target: a top grab loops the top clip.
            Mining.ActiveTarget = Mining.Target.TOP;
            Assert.Equal("grab_start", new HandsAnim().GetStartAnim());
            Assert.Equal("grab_loop", new HandsAnim().GetLoopAnim());
        }

        [Fact]
        public void DetectGear_KnowsThePrybar_AndRefusesOtherBuilds()
        {
            MakePrims();
            PrimManager.BasicPrimitive cube = PrimManager.BasicPrimitive.CUBE;
            // Two coralwood cubes stacked through face 5, a jasper cube on top and a jasper wedge on
            // a side of it, laid at the given twist.
            System.Func<string, int, Construct> build = (top, twist) =>
            {
                // Each link is given from both sides with the same twist. Shape 0 face 5 joins
                // shape 1 face 0, shape 1 face 5 joins shape 2 face 0, and shape 2 face 1 joins
                // the prism's face 1.
                Construct c = Load(1,
                    Shape(0, cube, 6, "Coralwood", 5, 1, 0, 0),
                    Shape(1, cube, 6, "Coralwood", 0, 0, 5, 0, 5, 2, 0, 0),
                    Shape(2, cube, 6, top, 0, 1, 5, 0, 1, 3, 1, twist),
                    Shape(3, PrimManager.BasicPrimitive.PRISM, 5, "Jasper", 1, 2, 1, twist));
                // ToShapes turns the loaded records into shapes; the checks below run on its
                // result.
                c.ToShapes();
                return c;
            };

            Construct prybar = build("Jasper", 1);
            Assert.Equal(4, prybar.GetNumShapes());
            Assert.True(DetectGearItem.DetectGear(GearTypes.PRYBAR, prybar));
            // Detection is per requested type: a valid prybar is not reported as a hand.
            Assert.False(DetectGearItem.DetectGear(GearTypes.HAND, prybar));
            // Same build with twist 2: only the wedge's orientation changed, and it is no longer a
            // prybar.
            Assert.False(DetectGearItem.DetectGear(GearTypes.PRYBAR, build("Jasper", 2)));
            // Same build with coralwood in place of the jasper top cube: the substance of that
            // cube also matters.
            Assert.False(DetectGearItem.DetectGear(GearTypes.PRYBAR, build("Coralwood", 1)));

            // A pick: a cube on a cube that holds a pyramid on side face 3 and a handle opposite, on 1.
            Construct pick = Load(2,
                Shape(0, cube, 6, "Stone", 5, 1, 0, 0),
                Shape(1, cube, 6, "Stone", 0, 0, 5, 0, 3, 2, 0, 0, 1, 3, 3, 0),
                Shape(2, PrimManager.BasicPrimitive.PYRAMID, 5, "Stone", 0, 1, 3, 0),
                Shape(3, cube, 6, "Stone", 3, 1, 1, 0));
            // Shape 1 carries four links: face 0 to the base cube, face 5 to nothing listed above
            // it, face 3 to the pyramid and face 1 to the handle cube. The pyramid and the handle
            // each link back to it.
            pick.ToShapes();
            Assert.True(DetectGearItem.IsConstructPick(pick));
        }

        // A stone cube blown up next to (or far from) the dude; at most maxSpawned pieces fly and at
        // most maxCollectable lie collectable.
        static Gatherables Explode(Vector3 dudeAt, int maxSpawned, out PrimManager pm, int maxCollectable = 150)
        {
            // Each call builds a fresh prim manager, bench, destruction manager and dude; the
            // test's constructor has already reset the engine.
            pm = MakePrims();
            new GameObject("Bench").AddComponent<WorldConstructionBench>();
            new GameObject("Destruction").AddComponent<DestructionManager>();
            GameObject go = new GameObject("Gatherables");
            // AddComponent on an inactive object holds back Awake and OnEnable until
            // SetActive(true), so both caps are in place before Gatherables first runs.
            go.SetActive(false);
            Gatherables g = go.AddComponent<Gatherables>();
            g.maxSpawnedObjects = maxSpawned;
            g.maxCollectableObjects = maxCollectable;
            go.SetActive(true);
            GameObject body = new GameObject("Dude");
            body.transform.position = dudeAt;
            Dude dude = body.AddComponent<Dude>();
            new GameObject("Game").AddComponent<GameManager>().dude = dude;
            Construct c = Load(1, Shape(0, PrimManager.BasicPrimitive.CUBE, 6, "Stone"));
            WorldConstructionBench.instance.AddToWorldConstructs(c);
            // One frame lets Gatherables register the dude, which the next assert checks.
            EngineLoop.Frame();
            Assert.Contains(dude, g.mDudes);
            // The explosion is only queued here; the following frame carries it out and leaves the
            // construct with no shapes.
            DestructionManager.QueueShapeExplosion(c.GetShapeDetail(0), 0, c, c.GetCenter(), Vector3.up);
            EngineLoop.Frame();
            Assert.Equal(0, c.GetNumShapes());
            return g;
        }

        [Fact]
        public void Gathering_DebrisBecomesCollectable_IsCapturedByTheDude_AndLandsInTheInventory()
        {
            PrimManager pm;
            // The dude stands 2 away horizontally and 1 below the cube, close enough to capture
            // pieces. At most four pieces may fly at once.
            Gatherables g = Explode(new Vector3(2f, -1f, 0f), 4, out pm);
            int stone = (int)Substance.ByName("Stone");
            // Four pieces fly; the two the full array cannot take go straight to the inventory.
            Assert.Equal(2, pm.playerSubstanceInventory.amount[stone]);
            Assert.Equal(4, g.mCollectablesParent.childCount);

            // Runs at most 120 frames, four seconds, and stops early once all six pieces are
            // counted.
            for (int i = 0; i < 120 && pm.playerSubstanceInventory.amount[stone] < 6; i++)
            {
                // Physics is not simulated: a captured piece flies on its velocity as the engine would move it.
                foreach (Transform t in g.mCollectablesParent)
                {
                    // Here a rigidbody with gravity off marks a captured piece; only those are
                    // moved toward the dude.
                    if (t.rigidbody != null && !t.rigidbody.useGravity) t.position += t.rigidbody.velocity * Time.deltaTime;
                }
                EngineLoop.Frame();
            }
            // The 2 sent straight to the inventory plus the 4 captured make 6, and no collectable
            // is left under the parent.
            Assert.Equal(6, pm.playerSubstanceInventory.amount[stone]);
            Assert.Equal(0, g.mCollectablesParent.childCount);
        }

        [Fact]
        public void Gathering_UncapturedCollectablesTimeOut()
        {
            PrimManager pm;
            // The dude stands 100 away, too far to capture anything. The cap of 50 lets all six
            // pieces fly.
            Gatherables g = Explode(new Vector3(100f, 0f, 0f), 50, out pm);
            Assert.Equal(6, g.mCollectablesParent.childCount);
            // After 300 frames, ten seconds, all six pieces are still waiting.
            Frames(30 * 10);
            Assert.Equal(6, g.mCollectablesParent.childCount);
            // By 330 frames all six are gone without being collected, so a collectable's lifetime
            // lies between ten and eleven seconds.
            Frames(30);
            Assert.Equal(0, g.mCollectablesParent.childCount);
            // Pieces that time out are dropped; nothing reaches the inventory.
            Assert.Equal(0, pm.playerSubstanceInventory.amount[(int)Substance.ByName("Stone")]);
        }

        [Fact]
        public void Gathering_PiecesWaitForRoomAmongTheCollectables()
        {
            PrimManager pm;
            // Room for four collectables: the other two pieces wait until the first four time out.
            Gatherables g = Explode(new Vector3(100f, 0f, 0f), 50, out pm, 4);
            // After eleven seconds the first four have timed out and the two waiting pieces have
            // become collectables.
            Frames(30 * 11);
            Assert.Equal(2, g.mCollectablesParent.childCount);
            // Eleven seconds more and the two late pieces time out too.
            Frames(30 * 11);
            Assert.Equal(0, g.mCollectablesParent.childCount);
        }

        [Fact]
        public void EnvironmentEffects_SlideFootprintAndBounceComeFromThePoolsBySubstance()
        {
            AssetManager am = new GameObject("AM").AddComponent<AssetManager>();
            // Registers only a stone slide, sand footstep and footprint, and stone bounce. Asking
            // for any other substance and effect finds no prefab.
            foreach (string fx in new[] { "FX_Slide_Stone", "FX_Footstep_Sand", "FX_Footprint_Sand", "FX_Bounce_Stone" })
                am.AddAsset(Prefab(fx).gameObject);
            EnvironmentEffectsManager em = new GameObject("EM").AddComponent<EnvironmentEffectsManager>();
            // One frame lets the effects manager set up its pools before anything is spawned.
            EngineLoop.Frame();
            WorldSampleInfo stone = new WorldSampleInfo { substance = Substance.ByName("Stone"), point = new Vector3(1, 0, 0), normal = Vector3.up, gameObject = new GameObject("Ground") };
            WorldSampleInfo sand = new WorldSampleInfo { substance = Substance.ByName("Sand"), point = new Vector3(2, 0, 0), normal = Vector3.up, gameObject = stone.gameObject };

            em.SlideFX.SpawnSlideFX(stone, new Vector3(0, -2, 5), 0.5f);
            // Sand has no slide prefab, so this call shows nothing and only stone's slide counts.
            em.SlideFX.SpawnSlideFX(sand, Vector3.forward, 1f);
            Assert.Equal(1, Active("SlideFX"));
            foreach (Transform t in GameObject.Find("SlideFX").transform)
            {
                if (!t.gameObject.activeSelf) continue;
                Assert.True((t.position - stone.point).magnitude < 1e-4f);
                // The velocity (0, -2, 5) seen against the upward ground normal leaves (0, 0, 5),
                // so the effect faces +z.
                Assert.True((t.forward - Vector3.forward).magnitude < 1e-4f);
                // The third argument, 0.5, becomes the tint alpha.
                Assert.Equal(0.5f, t.renderer.material.GetColor("_TintColor").a, 3);
            }
            // By 61 frames, just over two seconds, the slide effect is no longer active.
            Frames(61);
            Assert.Equal(0, Active("SlideFX"));

            // Sand takes prints: the first step there only starts the trail; a step off it leaves a
            // fading print on the ground, one second and a frame down from sand's five.
            Entity walker = new GameObject("Walker").AddComponent<Entity>();
            walker.move = new Vector3(0, 0, 3);
            em.Footsteps.FootfallFX(sand, walker);
            Assert.Equal(1, Active("Footsteps", "FX_Footstep_Sand"));
            Assert.Equal(0, stone.gameObject.transform.childCount);
            EngineLoop.Frame();
            walker.move = new Vector3(0, 0, 3);
            em.Footsteps.FootfallFX(stone, walker);
            Assert.Equal(1, stone.gameObject.transform.childCount);
            Transform print = stone.gameObject.transform.GetChild(0);
            Assert.Equal("FX_Footprint_Sand", print.name);
            // The print's alpha is (5 - 1 - 1/30) / 5, about 0.793: sand's five-second fade, less
            // one second and one frame.
            Assert.Equal((5f - 1f - 1f / 30f) / 5f, print.renderer.material.GetColor("_TintColor").a, 3);

            em.BounceFX.SpawnBounceFX(stone);
            // Sand has no bounce prefab, so only stone's bounce is active.
            em.BounceFX.SpawnBounceFX(sand);
            Assert.Equal(1, Active("BounceFX"));
        }

        [Fact]
        public void ShapeEffects_PulseSelectStrainAndBreak()
        {
            MakePrims();
            ShapeEffectsManager sem = new GameObject("SEM").AddComponent<ShapeEffectsManager>();
            foreach (string f in new[] { "miningEffectSquare", "selectionEffectSquare" })
            {
                Transform p = Prefab(f);
                p.gameObject.AddComponent<Animation>().AddClip(new AnimationClip(), "pulse");
                // The prefab is named after the field it fills, and the Active filters rely on
                // those names.
                Set(sem, f, p);
            }
            // The four prefabs follow the strain levels: s0 for LOW, s2 for SEVERE, s3 for the
            // break effect.
            Set(sem, "strainEffectsPrefabs", new[] { Prefab("s0"), Prefab("s1"), Prefab("s2"), Prefab("s3") });
            Set(sem, "unbrokenMiningTime", 1f);
            Set(sem, "selectionValidColor", Color.green);
            Set(sem, "selectionInvalidColor", Color.red);
            EngineLoop.Frame();
            ShapeDetail sd = new ShapeDetail(6, Substance.ByName("Stone"), (int)PrimManager.BasicPrimitive.CUBE);
            sd.indexInConstruct = 0;

            // A cube gets one pulse per face, which makes six.
            sem.MineEffectPulse(sd, 1f);
            Assert.Equal(6, Active("Mining Effects"));
            sem.MineEffectSetPercentage(0.5f);
            foreach (Transform t in GameObject.Find("Mining Effects").transform)
            {
                // At 50 percent, each pulse clip is set to time 0.625.
                if (t.gameObject.activeSelf) Assert.Equal(0.625f, t.animation["pulse"].time, 4);
            }
            // After 31 frames, just over a second, every mining pulse has been put away.
            Frames(31);
            Assert.Equal(0, Active("Mining Effects"));

            // Face 2 selected as valid: one effect, green tint, with its animation off.
            sem.Select(sd, 2, true, true);
            Assert.Equal(1, Active("Selection Effects"));
            foreach (Transform t in GameObject.Find("Selection Effects").transform)
            {
                if (!t.gameObject.activeSelf) continue;
                // The square's own centre, turned by the effect's rotation and added to its
                // position, must land on face 2's centre.
                Assert.True((t.position + t.rotation * Tile.squareCenter - sd.GetCenterOfFace(2)).magnitude < 1e-3f);
                Assert.Equal(Color.green, t.renderer.sharedMaterial.GetColor("_TintColor"));
                Assert.False(t.animation.enabled);
                // Calling it again on the same face as invalid turns the same effect red.
                sem.Select(sd, 2, true, false);
                Assert.Equal(Color.red, t.renderer.sharedMaterial.GetColor("_TintColor"));
            }
            // Without a face index, all six faces of the cube are selected.
            sem.Select(sd);
            Assert.Equal(6, Active("Selection Effects"));
            sem.SelectOff();
            Assert.Equal(0, Active("Selection Effects"));

            // Only these four points are checked: 0.5 is LOW, 0.7 MEDIUM, 0.85 SEVERE and 1
            // CATASTROPHIC.
            Assert.Equal(ShapeEffectsManager.StrainType.LOW, sem.GetStrainLevelFromPercent(0.5f));
            Assert.Equal(ShapeEffectsManager.StrainType.MEDIUM, sem.GetStrainLevelFromPercent(0.7f));
            Assert.Equal(ShapeEffectsManager.StrainType.SEVERE, sem.GetStrainLevelFromPercent(0.85f));
            Assert.Equal(ShapeEffectsManager.StrainType.CATASTROPHIC, sem.GetStrainLevelFromPercent(1f));
            // One effect per cube edge; a new level replaces the old, and a clear takes the construct's.
            sem.StrainEffect(7, sd, ShapeEffectsManager.StrainType.LOW);
            Assert.Equal(12, Active("Strain Effects", "s0"));
            sem.StrainEffect(7, sd, ShapeEffectsManager.StrainType.SEVERE);
            Assert.Equal(0, Active("Strain Effects", "s0"));
            Assert.Equal(12, Active("Strain Effects", "s2"));
            sem.StrainEffectClear(7);
            Assert.Equal(0, Active("Strain Effects"));

            sem.BreakEffect(7, sd, 0.5f);
            Assert.Equal(12, Active("Strain Effects", "s3"));
            // 0.5 seconds is 15 frames at 30 per second, so after 16 frames the break effects are
            // gone.
            Frames(16);
            Assert.Equal(0, Active("Strain Effects"));
        }

        [Fact]
        public void Sounds_AnimationEventsPlayThroughSoundManager_AndSubEventsSwitchFilters()
        {
            AudioClip step = new AudioClip { name = "step", length = 0.5f };
            AudioClip pick = new AudioClip { name = "pick", length = 0.5f };
            GameObject body = new GameObject("Tumbler");
            body.transform.position = new Vector3(3, 0, 0);
            Animation anim = body.AddComponent<Animation>();
            anim.clip = new AnimationClip();
            anim.AddClip(anim.clip, "tumble");
            TumblerAnimationEvents events = body.AddComponent<TumblerAnimationEvents>();
            events.walk = new[] { step };
            events.mine = new[] { pick };
            events.AnimStartDelay = 0.2f;
            events.tunes = new[] { new AudioClip { name = "tune", length = 60f } };
            Camera cam = new GameObject("Main Camera").AddComponent<Camera>();

            events.DudeWalk();
            // With no SoundManager present, the walk event plays nothing and creates no one-shot
            // object.
            Assert.Null(GameObject.Find("OneShot step"));
            new GameObject("Sound").AddComponent<SoundManager>();
            events.DudeWalk();
            events.DudeMine();
            AudioSource walk = GameObject.Find("OneShot step").GetComponent<AudioSource>();
            AudioSource mine = GameObject.Find("OneShot pick").GetComponent<AudioSource>();
            Assert.True(walk.isPlaying);
            Assert.True(walk.transform.position == body.transform.position);
            // The pitch is drawn anew for each one-shot, so only its 0.9 to 1.1 range can be
            // checked.
            Assert.InRange(walk.pitch, 0.9f, 1.1f);
            Assert.Equal(12f, walk.minDistance);
            Assert.Equal(85f, walk.maxDistance);
            // The mine sound's maximum distance is ten times the walk sound's 85.
            Assert.Equal(850f, mine.maxDistance);

            // AnimStartDelay 0.2 s is 6 frames: after 3 frames the animation has not started, and
            // by 8 it plays.
            Frames(3);
            Assert.False(anim.isPlaying);
            Frames(5);
            Assert.True(anim.IsPlaying("tumble"));
            AudioSource tune = GameObject.Find("OneShot tune").GetComponent<AudioSource>();
            Assert.True(tune.isPlaying);
            // The tune's one-shot hangs under the main camera, so it follows the camera.
            Assert.Equal(cam.transform, tune.transform.parent);

            AssetManager am = new GameObject("AM").AddComponent<AssetManager>();
            SoundEvent crack = ScriptableObject.CreateInstance<SoundEvent>();
            crack.name = "SE_Crack";
            crack.subEvents = new[] { new SoundEvent.SubEvent { clips = new[] { pick }, useLowPass = true, useEcho = true } };
            am.AddAsset(crack);
            SoundEventManager sem = new GameObject("SEM").AddComponent<SoundEventManager>();
            // The display name crack_earth leads to the SE_Crack asset registered above.
            sem.soundEventData = new SoundEventData { entries = new[] { new SoundEventEntry { displayName = "crack_earth", soundEvent = new AssetManagerRef { name = "SE_Crack" } } } };
            Frames(30);
            // The pick clip plays only if Soil's crack event name resolves to the crack_earth
            // entry.
            SoundEventManager.Trigger(Substance.GetCrackSoundEventName(Substance.ByName("Soil")), Vector3.one);
            GameObject shot = GameObject.Find("OneShot pick");
            Assert.NotNull(shot);
            // The sub-event's flags switch on the low-pass and echo filters; high-pass and reverb
            // stay off.
            Assert.False(shot.GetComponent<AudioHighPassFilter>().enabled);
            Assert.True(shot.GetComponent<AudioLowPassFilter>().enabled);
            Assert.False(shot.GetComponent<AudioReverbFilter>().enabled);
            Assert.True(shot.GetComponent<AudioEchoFilter>().enabled);
        }
    }
}
