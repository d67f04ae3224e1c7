/*
 * These tests exercise destruction end to end: radial, conical and substance blasts, mining,
 * impacts, shattering, crater-making falls, bomb formations and placement overlap. MakeWorld
 * resets the engine and adds one of each manager. Cubes, Build and Bomb assemble constructs
 * through WorldConstructionBench, and Stand places them in the world. Frames advances time, and
 * Send calls private Unity message handlers by reflection so collisions and triggers can be faked.
 * Logged captures the sound-event lines these handlers print. The static dude and the static flags
 * PrimManager.doneLoading and SoundEventManager.Verbose are shared across facts, so Dispose puts
 * the flags back after each one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // Issue 5: explosions, mining, impacts, craters, bombs, formations and placement overlap.
    [Collection("Engine")]
    public class DestructionTests : IDisposable
    {
        /// <summary>
        /// Substance types are looked up by name once and shared by all the facts.
        /// </summary>
        static readonly Substance.Type Stone = Substance.ByName("Stone"), Brim = Substance.ByName("Brimstone"),
            Star = Substance.ByName("Starene"), Ice = Substance.ByName("Ice");
        /// <summary>
        /// Static so the helpers and facts can reach it; MakeWorld assigns a new one each time it
        /// runs.
        /// </summary>
        static Dude dude;

        /// <summary>
        /// xUnit calls Dispose after every fact. It clears the two static flags that facts set, so
        /// the next fact in the collection starts with loading unfinished and sound logging off.
        /// </summary>
        public void Dispose()
        {
            PrimManager.doneLoading = false;
            SoundEventManager.Verbose = false;
        }

        // The managers of a level, tile prefabs for rewards and covers, and the dude far off at z=50.
        static void MakeWorld()
        {
            // doneLoading is reset after the engine reset, so restored formations wait until a
            // fact sets it to true.
            EngineLoop.Reset();
            PrimManager.doneLoading = false;
            PrimManager pm = new GameObject("PrimManager").AddComponent<PrimManager>();
            pm.highlightMaterial = new Material(Shader.Find("Diffuse")) { name = "highlight" };
            pm.uberMaterial = new Material(Shader.Find("Diffuse")) { name = "uber" };
            TestScene.SetTilePrefabs(pm, false, new Material(Shader.Find("Diffuse")), "workbench", "substance1", "substance40");
            new GameObject("Bench").AddComponent<WorldConstructionBench>();
            GameManager gm = new GameObject("GM").AddComponent<GameManager>();
            // Each listed manager gets its own GameObject named after its type.
            foreach (Type t in new[] { typeof(Gatherables), typeof(DestructionManager), typeof(FormationManager), typeof(BombManager), typeof(CollisionManager), typeof(SoundEventManager) })
                new GameObject(t.Name).AddComponent(t);
            GameObject dg = new GameObject("Dude");
            dg.transform.position = new Vector3(0, 0, 50);
            dg.AddComponent<SphereCollider>();
            dg.AddComponent<Rigidbody>();
            gm.dude = dude = dg.AddComponent<Dude>();
            // One frame runs after the managers are created and before any fact builds constructs.
            EngineLoop.Frame();
        }

        /// <summary>
        /// Each EngineLoop frame is 1/30 s, as DudeTests' action timer shows, so 15 frames are half
        /// a second and 30 frames are one second.
        /// </summary>
        static void Frames(int n) { for (int i = 0; i < n; i++) EngineLoop.Frame(); }

        // Unit cubes at the given centres, joined where they touch, standing in the world.
        internal static Construct Cubes(Substance.Type sub, params Vector3[] at)
        {
            // Each centre gets a six-faced shape with prim 4 of the given substance. It is added
            // at identity rotation to a single construct, and Stand then joins shapes whose faces
            // touch.
            Construct c = WorldConstructionBench.instance.MakeConstruct();
            foreach (Vector3 p in at)
                c.AddShapeDetail(new ShapeDetail(6, sub, 4), p, Quaternion.identity);
            return Stand(c);
        }

        /// <summary>
        /// This registers the construct as a world construct, puts it on the WorldConstructs layer,
        /// finds face connections and rebuilds the render mesh. The collider shares that mesh, and
        /// the facts' vertex counts are read from it.
        /// </summary>
        internal static Construct Stand(Construct c)
        {
            WorldConstructionBench.instance.AddToWorldConstructs(c);
            c.gameObject.layer = LayerMask.NameToLayer("WorldConstructs");
            c.FindAllFaceConnections(c);
            c.RecreateRenderMesh();
            return c;
        }

        static Vector3 X(float x) { return new Vector3(x, 0, 0); }

        // A recipe's shapes: the first at `at`, each next one laid by its face on face ontoFace of shape onto.
        static Construct Build(Vector3 at, ShapeDetail first, params (ShapeDetail sd, int onto, int ontoFace, int face)[] rest)
        {
            // The first shape sits at `at`. Each later tuple names a shape, the index of a shape
            // already in c, that shape's face, and the new shape's own face.
            Construct c = WorldConstructionBench.instance.MakeConstruct();
            c.AddShapeDetail(first, at, Quaternion.identity);
            foreach (var r in rest)
            {
                // Each new shape starts alone in a temporary construct at the origin and is
                // snapped onto c. A failed snap fails the test at once instead of producing a
                // wrong layout. The shape then moves into c, and the empty temporary GameObject is
                // destroyed.
                Construct tmp = WorldConstructionBench.instance.MakeConstruct();
                tmp.AddShapeDetail(r.sd, Vector3.zero, Quaternion.identity);
                Assert.True(tmp.SnapToConstruct(c, r.onto, r.ontoFace, 0, r.face, 0));
                c.MoveShapeDetail(r.sd, tmp);
                Object.Destroy(tmp.gameObject);
            }
            return Stand(c);
        }

        static ShapeDetail Sd(int faces, Substance.Type sub, int prim) { return new ShapeDetail(faces, sub, prim); }

        // The bombs' layout: a Brimstone pyramid and cube, and a third shape on the cube's far face.
        static Construct Bomb(Vector3 at, ShapeDetail third, int thirdFace, Substance.Type? cube = null, ShapeDetail pyramid = null)
        {
            // A null cube or pyramid defaults to Brimstone. The ice bomb passes an Ice cube and a
            // Starene pyramid.
            return Build(at, Sd(6, cube ?? Brim, 4), (pyramid ?? Sd(5, Brim, 3), 0, 1, 0), (third, 0, 3, thirdFace));
        }

        static int Captured(string layer)
        {
            // Gatherables are split by layer. A popped or mined cover tile lands on Collectible,
            // while the faces of a shape taken whole land on LockedCollectible.
            return Object.FindObjectsOfType(typeof(GatherableTypes)).Count(o => ((Component)o).gameObject.layer == LayerMask.NameToLayer(layer));
        }

        internal static void Send(Component target, string message, object arg)
        {
            // The handler is found as a non-public instance method that takes one argument. If no
            // such method exists, GetMethod returns null and the call throws.
            target.GetType().GetMethod(message, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new[] { arg });
        }

        // Runs act with the sound events logged; returns the log.
        static string Logged(Action act)
        {
            // Verbose makes the SoundEventManager print its events. Both the console and the flag
            // are restored in finally, so a failing act does not leave them changed.
            TextWriter old = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            SoundEventManager.Verbose = true;
            try { act(); }
            finally { Console.SetOut(old); SoundEventManager.Verbose = false; }
            return log.ToString();
        }

        // The vertices of the construct's collider, which shares the render mesh.
        static int Solid(Construct c) { return c.GetComponent<MeshCollider>().sharedMesh.vertexCount; }

        /// <summary>
        /// Counts only lines that equal the text exactly after trimming, so a repeated event is
        /// counted once per occurrence.
        /// </summary>
        static int Count(string log, string what) { return log.Split('\n').Count(l => l.Trim() == what); }

        [Fact]
        public void RadialBlastPopsPushesAndRewardsTheShapesInItsRadiusThenSplitsAndRemeshesTheRestAndSparesMasters()
        {
            MakeWorld();
            // The bomb floats at y=6, above the wall's centre, so only its role as the target
            // decides its fate.
            Construct bomb = Cubes(Brim, new Vector3(2, 6, 0));
            Construct wall = Cubes(Stone, X(0), X(1), X(2), X(3), X(4));
            Construct master = Cubes(Stone, new Vector3(2, 0, 1));
            master.masterConstruct = true;
            ShapeDetail left = wall.GetShapeDetail(1), right = wall.GetShapeDetail(3), end = wall.GetShapeDetail(4);
            // A lone cube far off gives the vertex count of a one-cube mesh, used to compare
            // against the remeshed wall.
            int oneCube = Cubes(Stone, new Vector3(0, 0, 20)).GetComponent<MeshFilter>().sharedMesh.vertexCount;

            // The master construct is queued as a target too and lies 1 from the centre, yet it
            // still keeps its cube.
            DestructionManager.QueueRadialExplosion(master, X(2), 1.2f);
            DestructionManager.QueueRadialExplosion(bomb, X(2), 1.2f);
            Frames(12);

            // The target goes whole; of the others only what lies within 1.2 of the centre.
            Assert.Equal(0, bomb.GetNumShapes());
            Assert.Equal(1, master.GetNumShapes());
            Assert.Null(left.construct);
            Assert.Equal(LayerMask.NameToLayer("Debris"), left.shape.gameObject.layer);
            // Pushed once, level and away from the centre: 320 over the piece's mass of 6.
            Assert.Equal(-320f / 6, left.shape.rigidbody.velocity.x, 3);
            Assert.Equal(320f / 6, right.shape.rigidbody.velocity.x, 3);
            Assert.Equal(0f, left.shape.rigidbody.velocity.y);
            // Every 4th face of the 4 popped cubes (faces 0 and 4) comes to the player.
            Assert.Equal(8, Captured("Collectible"));
            // The cube at x=4 lost its link and flies off as an island; the wall keeps x=0, remeshed.
            Assert.Equal(1, wall.GetNumShapes());
            Assert.Equal(0f, wall.GetShapeDetail(0).GetCenter().x, 3);
            Assert.NotSame(wall, end.construct);
            Assert.NotNull(end.construct.rigidbody);
            Assert.Equal(oneCube, wall.GetComponent<MeshFilter>().sharedMesh.vertexCount);
            // After 60 more frames (2 s), the debris shape has been destroyed, so Unity's
            // overloaded equality makes its reference compare as null.
            Frames(60);
            Assert.Null(left.shape);
        }

        [Fact]
        public void AShapeBehindACloseOneIsTakenOnceAndOnlyBlankedWhenEmptyingIsOnEvenFarFromTheOrigin()
        {
            // The same layout runs twice, first without and then with emptyAffectedTiles, each
            // time in a freshly made world.
            foreach (bool empty in new[] { false, true })
            {
                MakeWorld();
                DestructionManager.instance.emptyAffectedTiles = empty;
                // The origin is moved to x=100 so the cone test is checked away from the world
                // origin.
                Vector3 o = X(100);
                Construct bomb = Cubes(Brim, o + new Vector3(0, 6, 0));
                Cubes(Stone, o + X(0.9f));
                // 9 degrees off the close shape's line, inside its cone of about 19.
                ShapeDetail behind = Cubes(Stone, o + new Vector3(1.9f, 0, 0.3f)).GetShapeDetail(0);

                DestructionManager.QueueRadialExplosion(bomb, o, 3f);
                Frames(6);

                // A speed of exactly one push, 320 over a mass of 6, shows that the shape behind
                // was taken only once.
                Assert.Null(behind.construct);
                if (empty)
                    Assert.Null(behind.shape);
                else
                    Assert.Equal(320f / 6, behind.shape.rigidbody.velocity.magnitude, 3);
            }
        }

        [Fact]
        public void ConicalBlastTakesOnlyTheShapesInsideItsCone()
        {
            MakeWorld();
            Construct bomb = Cubes(Brim, new Vector3(0, 6, 0));
            ShapeDetail ahead = Cubes(Stone, X(3)).GetShapeDetail(0), aside = Cubes(Stone, new Vector3(3, 0, 3)).GetShapeDetail(0),
                behind = Cubes(Stone, X(-2)).GetShapeDetail(0);

            // The cone runs from the origin toward (5.5, 0, 0). The shape ahead lies on that line,
            // aside lies 45 degrees off it, and behind lies opposite.
            DestructionManager.QueueConicalExplosion(bomb, Vector3.zero, 0.6f, X(5.5f));
            Frames(10);

            Assert.Null(ahead.construct);
            Assert.NotNull(aside.construct);
            Assert.NotNull(behind.construct);
        }

        [Fact]
        public void SubstanceBlastTurnsShapesInItsRadiusAndCoversOpenFacesInTheWider()
        {
            MakeWorld();
            Construct row = Cubes(Stone, X(0), X(1), X(2));
            ShapeDetail a = row.GetShapeDetail(0), b = row.GetShapeDetail(1), c = row.GetShapeDetail(2);

            // Ice is applied about the origin with radii 0.5 and 1.5. Cube a at distance 0 lies
            // inside the first radius, b at 1 only inside the second, and c at 2 inside neither.
            DestructionManager.QueueSubstanceExplosion(Ice, null, Vector3.zero, 0.5f, 1.5f);
            Frames(6);

            Assert.Equal(new[] { Ice, Stone, Stone }, new[] { a.substance, b.substance, c.substance });
            for (int f = 0; f < 6; f++)
            {
                // b is joined to both a and c, so its two linked faces stay bare and its other
                // four faces get an Ice cover.
                Assert.Equal(b.IsConnected(f) ? (Substance.Type?)null : Ice, b.GetTileCoverDetail(f)?.substance);
                Assert.Null(c.GetTileCoverDetail(f));
            }
        }

        [Fact]
        public void MiningTakesACoverTileAloneThenTheWholeShapeAndRemovalAndCraterStrippingKeepToTheirShare()
        {
            MakeWorld();
            Construct row = Cubes(Stone, X(0), X(1), X(2));
            ShapeDetail mid = row.GetShapeDetail(1), end = row.GetShapeDetail(2);
            // Vertex count of the row before any cover, for comparison after mining.
            int bare = Solid(row);
            mid.AddTileCoverNoRemesh(2, Substance.ByName("Clay"), row);
            row.RecreateRenderMesh();

            // The first hit on face 2 takes only the Clay cover. The collider drops back to the
            // bare count, the shape stays in the row, and a single Clay tile becomes a
            // Collectible.
            DestructionManager.QueueShapeExplosion(mid, 2, row, mid.GetCenter(), -Vector3.up);
            Frames(2);
            Assert.Equal(bare, Solid(row));
            Assert.Null(mid.GetTileCoverDetail(2));
            Assert.Same(row, mid.construct);
            Assert.Equal(1, Captured("Collectible"));
            Assert.Equal(Substance.ByName("Clay"), ((GatherableTypes)Object.FindObjectOfType(typeof(GatherableTypes))).substance);

            // The second hit on the same face takes the whole shape. Its six faces become
            // LockedCollectibles, and the cube at x=2, now cut off, moves to a construct of its
            // own.
            DestructionManager.QueueShapeExplosion(mid, 2, row, mid.GetCenter(), -Vector3.up);
            Frames(1);
            Assert.Null(mid.construct);
            Assert.Equal(6, Captured("LockedCollectible"));
            Assert.Equal(1, row.GetNumShapes());
            Assert.NotSame(row, end.construct);

            ShapeDetail first = row.GetShapeDetail(0);
            DestructionManager.QueueShapeRemoval(first, row);
            Frames(2);
            Assert.Null(first.construct);
            // Assert.Null cannot see a destroyed Unity object, because its C# reference is not
            // null. Unity's overloaded == does see it.
            Assert.True(row == null);
            // Still 1 + 6 gatherables, so removing a shape adds none.
            Assert.Equal(7, Object.FindObjectsOfType(typeof(GatherableTypes)).Length);

            end.AddTileCoverNoRemesh(1, Substance.ByName("Clay"), end.construct);
            end.AddTileCoverNoRemesh(2, Stone, end.construct);
            end.construct.RecreateRenderMesh();
            // end has a Clay cover on face 1 and a Stone cover on face 2 before it is cratered.
            DestructionManager.CraterShapeExplosion(end, 2, end.construct, end.GetCenter(), -Vector3.up);
            Frames(1);
            Assert.Equal(36, Solid(end.construct));
            Assert.Null(end.GetTileCoverDetail(1));
            Assert.Null(end.GetTileCoverDetail(2));
            Assert.NotNull(end.construct);
            // Only the two covers come away as tiles, each of its own substance.
            Frames(4);
            // Skip(7) passes over the seven earlier gatherables. It relies on FindObjectsOfType
            // returning them in creation order.
            var tiles = Object.FindObjectsOfType(typeof(GatherableTypes)).Cast<GatherableTypes>().Skip(7).Select(g => g.substance);
            Assert.Equal(new[] { Substance.ByName("Clay"), Stone }, tiles);
        }

        [Fact]
        public void ImpactBreaksTheSofterSideAndShatterBreaksAConstructIntoTiles()
        {
            MakeWorld();
            Construct clay = Cubes(Substance.ByName("Clay"), X(0)), copper = Cubes(Substance.ByName("Copper"), X(1));
            // Both constructs are turned into shapes so each has a collider to pass to
            // QueueImpact.
            clay.ToShapes();
            copper.ToShapes();
            Collider soft = clay.GetShape(0).collider, hard = copper.GetShape(0).collider;

            // Copper hits clay along Vector3.left, first with velocity (9, 0, 0), which leaves the
            // clay standing, then with (20, 0, 0), which breaks it.
            DestructionManager.QueueImpact(copper, hard, soft, X(0.5f), Vector3.left, X(9));
            Frames(1);
            // GetWorldConstruct returns null once a construct has left the world, so the index
            // shows whether the clay survived.
            Assert.NotNull(WorldConstructionBench.instance.GetWorldConstruct(clay.myIndex));

            DestructionManager.QueueImpact(copper, hard, soft, X(0.5f), Vector3.left, X(20));
            Frames(1);
            Assert.Null(WorldConstructionBench.instance.GetWorldConstruct(clay.myIndex));
            Assert.NotNull(WorldConstructionBench.instance.GetWorldConstruct(copper.myIndex));
            Assert.Equal(6, Captured("Collectible"));

            // In conservative mode a face shared inside the construct gives one tile, not two.
            GameManager.instance.conservativeTileMode = true;
            Construct pair = Cubes(Stone, new Vector3(0, 0, 5), new Vector3(1, 0, 5));
            DestructionManager.QueueShatter(pair);
            Frames(1);
            Assert.Null(WorldConstructionBench.instance.GetWorldConstruct(pair.myIndex));
            // Two cubes have 12 faces, but their shared one counts once in conservative mode,
            // giving 11 new tiles on top of the 6 from the clay.
            Assert.Equal(6 + 11, Captured("Collectible"));
        }

        [Fact]
        public void AFastHeavyBodyCratersTheBreakableShapesOnItsPathWithTheSoundOfTheSubstancePair()
        {
            MakeWorld();
            Construct ground = Cubes(Substance.ByName("Soil"), X(-2), X(-1), X(0), X(1), X(2));
            // The soil cube at x=1 is made a master substance, so it should survive the crater.
            ground.GetShapeDetail(3).substance = Substance.Type.TYPE_MASTER;
            ShapeDetail far = ground.GetShapeDetail(0), hit = ground.GetShapeDetail(2), eternal = ground.GetShapeDetail(3);
            Construct boulder = Cubes(Substance.ByName("Iron"), new Vector3(0, 1.05f, 0));
            boulder.gameObject.AddComponent<Rigidbody>().mass = 10;
            // disableDestruction keeps the boulder whole, so only the ground can break.
            boulder.disableDestruction = true;
            // Builds a collision of the boulder falling at the given speed, with a contact point
            // on the ground just under it.
            Func<float, Collision> fall = speed => new Collision(new Vector3(0, -speed, 0), new[] {
                new ContactPoint(new Vector3(0.1f, 0.5f, 0.2f), Vector3.up, boulder.collider, ground.collider) });

            string log = Logged(() =>
            {
                // 0.5 x 10 is under the 6 that breaks soil: a knock, no crater.
                Send(boulder, "OnCollisionEnter", fall(0.5f));
                Frames(2);
                Assert.Equal(5, ground.GetNumShapes());
                // Two knocks in one frame raise the bar for a sound, but not past 1: the first is heard.
                Send(boulder, "OnCollisionEnter", fall(0.5f));
                Send(boulder, "OnCollisionEnter", fall(0.5f));
                Frames(2);
                // At speed 30 the product 30 x 10 = 300 is far over 6, so the fall craters.
                Send(boulder, "OnCollisionEnter", fall(30));
                Frames(2);
            });

            // Test scenes have no clip named impact_earth_metal, so the manager logs the missing
            // event instead of playing it.
            Assert.Contains("No sound event impact_earth_metal", log);
            Assert.Equal(3, Count(log, "Impact earth with metal"));
            // The ground's physics material is named after its substance.
            Assert.Equal("Soil", ground.collider.sharedMaterial.name);
            // The cubes at x=0 and x=-1 are taken, the master cube at x=1 and the cube at x=2
            // stay, and the cube at x=-2, cut off, leaves as its own construct.
            Assert.Null(hit.construct);
            Assert.Null(ground.GetShapeDetail(1));
            Assert.Same(ground, eternal.construct);
            Assert.NotNull(ground.GetShapeDetail(4));
            Assert.NotSame(ground, far.construct);
            // Two cubes taken whole, six faces each, give 12 locked tiles.
            Assert.Equal(12, Captured("LockedCollectible"));
        }

        static Construct Restore(Construct c, FormationId id)
        {
            // Sets up a formation on an existing construct from its id, as a load from a save
            // does.
            FormationManager.instance.SetupFormation(c, (int)id);
            return c;
        }

        [Fact]
        public void BombsRestoredFromSaveAreArmedAgainAndEachExplodesOnceOnItsOwnTrigger()
        {
            MakeWorld();
            Construct contact = Bomb(X(0), Sd(5, Star, 3), 0);
            Restore(contact, FormationId.BOMB_CONTACT);
            Frames(1);
            // Restored formations wait for the level to finish loading.
            Assert.Null(contact.GetComponent<ContactBomb>());
            PrimManager.doneLoading = true;
            Frames(1);
            Assert.NotNull(contact.GetComponent<ContactBomb>());
            Assert.NotNull(contact.GetComponent<Formation>());

            Construct time = Restore(Bomb(X(10), Sd(5, Star, 2), 1), FormationId.BOMB_TIME);
            Construct trigger1 = Restore(Bomb(X(20), Sd(5, Star, 8), 0), FormationId.BOMB_TRIGGER);
            Construct trigger2 = Restore(Bomb(X(30), Sd(5, Star, 8), 0), FormationId.BOMB_TRIGGER);
            Construct plunger = Restore(Build(X(40), Sd(6, Star, 4), (Sd(5, Star, 3), 0, 1, 0)), FormationId.BOMB_PLUNGER);
            Construct beam = Restore(Bomb(X(50), Sd(6, Star, 4), 1), FormationId.BOMB_BEAM);
            ShapeDetail nextToBeam = Cubes(Stone, new Vector3(50, 0, 1.5f)).GetShapeDetail(0);
            Construct proxy = Restore(Bomb(X(60), Sd(7, Star, 7), 1), FormationId.BOMB_PROXY);
            Frames(1);
            // A collision whose contact pairs the contact bomb's collider with the dude's.
            Collision touch = new Collision(Vector3.up, new[] { new ContactPoint(X(0.5f), Vector3.up, contact.collider, dude.collider) });

            string log = Logged(() =>
            {
                // The contact bomb is touched twice in one frame but is asserted to explode once.
                Send(contact, "OnCollisionEnter", touch);
                Send(contact, "OnCollisionEnter", touch);
                Send(proxy.GetComponentInChildren<ChildTrigger>(), "OnTriggerEnter", dude.collider);
                // Deleting the beam bomb from the world sets it off, and its blast takes the stone
                // cube 1.5 to its side.
                WorldConstructionBench.instance.DeleteConstructFromWorld(beam, true);
                plunger.NotifyReaped();
                Frames(8);
                Assert.Equal(0, contact.GetNumShapes());
                Assert.Equal(0, proxy.GetNumShapes());
                Assert.Null(nextToBeam.construct);
                // The plunger blows its pyramid and goes; its trigger bombs follow one per half second.
                Assert.Equal(1, plunger.GetNumShapes());
                Assert.Null(plunger.GetShapeDetail(1));
                Assert.Null(plunger.GetComponent<Plunger>());
                Assert.Null(plunger.GetComponent<Formation>());
                Assert.Equal(0, trigger1.GetNumShapes());
                Assert.Equal(3, trigger2.GetNumShapes());
                Frames(15);
                Assert.Equal(0, trigger2.GetNumShapes());
                Assert.Equal(3, time.GetNumShapes());
                // The time bomb still has its three shapes after 23 frames and none after 70 more.
                Frames(70);
                Assert.Equal(0, time.GetNumShapes());
            });
            Assert.Equal(6, Count(log, "No sound event explosion"));
        }

        [Fact]
        public void AConstructHoldingARecipeBecomesItsDeviceOnceTheRecognitionTimerRunsOut()
        {
            Substance.Type wood = Substance.ByName("Limewood"), brick = Substance.ByName("Clay Brick"), sbrick = Substance.ByName("Stone Brick");
            // Each row gives a formation id, a builder for its recipe layout, and a check that the
            // construct has become that device.
            var recipes = new (FormationId id, Func<Construct> build, Func<Construct, bool> isDevice)[] {
                (FormationId.BOMB_CONTACT, () => Bomb(X(0), Sd(5, Star, 3), 0), c => c.GetComponent<ContactBomb>() != null),
                (FormationId.BOMB_TIME, () => Bomb(X(0), Sd(5, Star, 2), 1), c => c.GetComponent<TimeBomb>() != null),
                (FormationId.BOMB_TRIGGER, () => Bomb(X(0), Sd(5, Star, 8), 0), c => c.GetComponent<TriggerBomb>() != null),
                (FormationId.BOMB_BEAM, () => Bomb(X(0), Sd(6, Star, 4), 1), c => c.GetComponent<BeamBomb>() != null),
                (FormationId.BOMB_PROXY, () => Bomb(X(0), Sd(7, Star, 7), 1), c => c.GetComponent<ProxyBomb>() != null),
                (FormationId.BOMB_CONICAL, () => Bomb(X(0), Sd(5, Brim, 8), 0), c => c.GetNumShapes() == 0),
                (FormationId.BOMB_ICE, () => Bomb(X(0), Sd(5, Ice, 3), 0, Ice, Sd(5, Star, 3)), c => c.GetShapeDetail(1).substance == Ice),
                (FormationId.BOMB_PLUNGER, () => Build(X(0), Sd(6, Star, 4), (Sd(5, Star, 3), 0, 1, 0)), c => c.GetComponent<Plunger>() != null),
                (FormationId.WHEEL_BASIC, () => Build(X(0), Sd(6, wood, 4), (Sd(10, wood, 10), 0, 1, 0), (Sd(10, wood, 10), 0, 3, 1)), c => c.rigidbody != null),
                (FormationId.KILN_BASIC, () => Build(X(0), Sd(6, brick, 4), (Sd(6, brick, 4), 0, 5, 0), (Sd(5, brick, 3), 1, 5, 0)), c => c.GetComponent<Forge>() != null),
                (FormationId.FORGE_BASIC, () => Build(X(0), Sd(5, sbrick, 3), (Sd(4, sbrick, 1), 0, 1, 0), (Sd(4, sbrick, 1), 0, 3, 0),
                    (Sd(5, sbrick, 3), 1, 1, 1), (Sd(5, sbrick, 3), 1, 2, 1), (Sd(5, sbrick, 3), 2, 1, 1), (Sd(5, sbrick, 3), 2, 2, 1)), c => c.GetComponent<Forge>() != null),
            };
            foreach (var r in recipes)
            {
                MakeWorld();
                Construct built = r.build();
                ShapeDetail last = built.GetShapeDetail(built.GetNumShapes() - 1);
                // Recognition is started from the last shape added. It runs although MakeWorld
                // leaves doneLoading false; only restored formations wait for loading.
                FormationManager.Analyze(built, last, false);
                // For the first 30 frames (1 s) no Formation may exist. After that it must appear
                // within 35 more frames, so recognition falls between 1 and about 2.2 s.
                Frames(30);
                Assert.True(Object.FindObjectOfType(typeof(Formation)) == null, r.id + " came early");
                Formation f = null;
                for (int i = 0; i < 35 && f == null; i++)
                {
                    Frames(1);
                    f = (Formation)Object.FindObjectOfType(typeof(Formation));
                }
                Assert.True(f != null && f.id == r.id, r.id + " not recognised");
                // The device is the construct that carries the Formation, and by now the recipe's
                // construct has given up all its shapes.
                Construct device = f.GetComponent<Construct>();
                Frames(5);
                Assert.True(r.isDevice(device), r.id + " is no device");
                Assert.Equal(0, built.GetNumShapes());
            }
        }

        [Fact]
        public void TheFormationHighlightsItsConstructWhileTheDudeIsInsideItsTriggerAndCleanupRestoresIt()
        {
            MakeWorld();
            PrimManager.doneLoading = true;
            // A restored formation is not checked against its layout, so a single stone cube can
            // carry a wheel.
            Construct c = Restore(Cubes(Stone, X(0)), FormationId.WHEEL_BASIC);
            Frames(1);
            Formation f = c.GetComponent<Formation>();
            ChildTrigger volume = c.GetComponentInChildren<ChildTrigger>();
            Renderer r = c.renderer;
            Assert.Same(PrimManager.instance.uberMaterial, r.sharedMaterial);

            dude.transform.position = new Vector3(0, 0, 3);
            Send(volume, "OnTriggerEnter", dude.collider);
            Frames(1);
            Assert.Equal("highlight", r.sharedMaterial.name);
            // The highlight is a copy of the highlight material, not the shared asset itself.
            Assert.NotSame(PrimManager.instance.highlightMaterial, r.sharedMaterial);

            dude.transform.position = new Vector3(0, 0, 50);
            Send(volume, "OnTriggerExit", dude.collider);
            // After the dude leaves the trigger and 20 frames pass, the shared uber material is
            // back.
            Frames(20);
            Assert.Same(PrimManager.instance.uberMaterial, r.sharedMaterial);

            dude.transform.position = new Vector3(0, 0, 3);
            Send(volume, "OnTriggerEnter", dude.collider);
            Frames(20);
            Assert.Equal("highlight", r.sharedMaterial.name);
            // Cleanup restores the material, removes the formation and its trigger volume, and
            // leaves the construct open to building.
            f.CleanupImmediately();
            Frames(1);
            Assert.Same(PrimManager.instance.uberMaterial, r.sharedMaterial);
            Assert.Null(c.GetComponent<Formation>());
            Assert.Null(c.GetComponentInChildren<ChildTrigger>());
            Assert.False(c.disableConstruction);
        }

        [Fact]
        public void PlacementOverlapTellsAShapeInsideAConstructFromOneBesideOrAwayFromIt()
        {
            MakeWorld();
            Cubes(Stone, X(0));
            ShapeDetail sd = Sd(6, Stone, 4);
            // A probe cube built from the template at x=0.5 overlaps half of the cube at the
            // origin.
            Shape probe = Shape.MakeFromTemplate(sd.Template, sd, null, X(0.5f), Quaternion.identity);

            Assert.True(WorldCollisionManager.IsColliding(probe));
            // At x=1 the probe only touches the cube face to face, which does not count as
            // colliding.
            probe.transform.position = X(1);
            Assert.False(WorldCollisionManager.IsColliding(probe));
            probe.transform.position = X(3);
            Assert.False(WorldCollisionManager.IsColliding(probe));

            // A mesh of more than twice the collision pool's 512 corners grows the pool as far as it needs.
            Vector3[] ring = new Vector3[2101];
            // Vertex 0 stays at the centre, and 2100 rim points at steps of 0.003 rad and radius
            // 0.4 form a fan of 2099 triangles (0, i, i+1).
            int[] fan = new int[3 * 2099];
            for (int i = 1; i < ring.Length; i++)
                ring[i] = new Vector3(Mathf.Cos(i * 0.003f), Mathf.Sin(i * 0.003f), 0) * 0.4f;
            for (int i = 1; i < ring.Length - 1; i++)
                (fan[3 * i - 3], fan[3 * i - 2], fan[3 * i - 1]) = (0, i, i + 1);
            // The mesh is injected into PrimManager's private shapeMeshes table under id 999 by
            // reflection.
            var meshes = (Dictionary<int, PrimManager.MeshInfo>)typeof(PrimManager)
                .GetField("shapeMeshes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PrimManager.instance);
            meshes[999] = new PrimManager.MeshInfo(new Mesh { vertices = ring, triangles = fan }, new Bounds());
            // The fan is placed at x=20, away from every construct, so the call must finish and
            // report no collision.
            Assert.False(WorldCollisionManager.IsColliding(new[] { 999 }, new[] { Matrix4x4.TRS(X(20), Quaternion.identity, Vector3.one) }, new List<Collider>()));
        }
    }
}
