/*
 * Runs the whole game through Program.Main with the --new flag and a save path of its own, feeding
 * scripted input lines through a replaced Console.In, then inspects the live scene through the
 * game's singletons. Each test calls Start first. Start resets the engine loop before launching,
 * and Dispose puts the console reader back and clears PrimManager.doneLoading for the next test in
 * the "Engine" collection, whose tests xUnit does not run in parallel. After the launch, the tests
 * advance time only by calling EngineLoop.Frame themselves.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start: its own scene, run as the README gives it, with input lines on standard input.
    [Collection("Engine")]
    public class HostTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh random file name
        /// under a "HostTests" folder in the temp directory and never reads another test's save.
        /// </summary>
        readonly string save = Path.Combine(Path.GetTempPath(), "HostTests", Path.GetRandomFileName());
        /// <summary>
        /// Captured at construction, before Start swaps in a StringReader, so Dispose can restore
        /// the real reader.
        /// </summary>
        readonly TextReader stdin = Console.In;

        public void Dispose()
        {
            Console.SetIn(stdin);
            // Leaves this static flag cleared after every test, so the next test does not begin
            // with it already set.
            PrimManager.doneLoading = false;
        }

        // A new game from the start, fed the lines given; the scene stays for the test to look at.
        void Start(string input)
        {
            // The reset comes before stdin is replaced and Main is called, so the launch starts
            // from an empty engine loop.
            EngineLoop.Reset();
            Console.SetIn(new StringReader(input));
            // Any nonzero exit code from Main fails the test before any scene checks run.
            Assert.Equal(0, Program.Main(new[] { "--save", save, "--new" }));
        }

        [Fact]
        public void MouseLines_ClickTheHudsButtonsAndQuickSlots()
        {
            // Substance button (row 0, column 3), quick slot 1 (row 8, column 1), then the Inventory
            // button (row 0, column 5): the screen shows the whole bar that F1 filled.
            Start("F1\nF2\n@316:648 Mouse0\n@172:72 down\nup\n@460:648 Mouse0\n");
            Assert.True(UISubstanceScreen.instance.gameObject.activeSelf);
            Assert.Equal("2000", UISubstanceScreen.instance.substanceEntries[5].Find("SubstanceAmount").GetComponent<BitmapTextRenderer>().text);
            Assert.True(UIInventoryScreen.instance.gameObject.activeSelf);
            MUIButton[] slots = UIInventoryScreen.instance.inventorySlots;
            for (int i = 0; i < slots.Length; i++)
            {
                // A built solid shows its mesh; the five entries without a solid show none.
                ActionBarItem entry = ActionBars.instance.GetItemInSlot(ActionBars.SHAPE_INVENTORY_BAR, i);
                // Only SHAPE entries are checked: their icon must have vertices exactly when
                // PrimManager has a template for that index, and must have none otherwise.
                if (entry.itemType == ActionBarItem.ActionBarItemType.SHAPE)
                    Assert.Equal(PrimManager.instance.GetPrimTemplate(entry.indexForType) != null,
                        slots[i].transform.Find("PrimitiveMesh").GetComponent<MeshFilter>().mesh.vertexCount > 0);
            }
            // Quick slot 1 must hold an item after the click, and the bench must have equipped
            // that same instance, not a copy.
            ActionBarItem item = ActionBars.instance.GetItemInSlot(ActionBars.QUICK_BAR, 1);
            Assert.NotEqual(ActionBarItem.ActionBarItemType.EMPTY, item.itemType);
            Assert.Same(item, WorldConstructionBench.instance.equippedItem);
        }

        [Fact]
        public void TheScene_HoldsTheDudesGear_ShapeEffects_Sounds_GravityAndWorldBounds()
        {
            Start("");
            Dude dude = GameManager.instance.dude;
            Assert.NotNull(dude.collider);
            Assert.True(dude.GetComponentInChildren<Animation>().IsPlaying("idle"));
            Transform tool = GearManager.instance.GetActiveItem.PoolObject;
            Assert.Same(GearManager.instance.CharacterAttachJoint, tool.parent);
            GearManager.instance.ShowActiveGearObject();
            Assert.True(tool.gameObject.activeSelf);

            // The shape detail is built with 6 as its first argument, and the pulse below is
            // expected to activate exactly six children under "Mining Effects".
            ShapeDetail sd = new ShapeDetail(6, Substance.ByName("Stone"), (int)PrimManager.BasicPrimitive.CUBE);
            ShapeEffectsManager.instance.MineEffectPulse(sd, 1f);
            int shown = 0;
            foreach (Transform t in GameObject.Find("Mining Effects").transform) if (t.gameObject.activeSelf) shown++;
            Assert.Equal(6, shown);
            // Selecting has no assertion; the test only requires the call to complete on the live
            // scene.
            ShapeEffectsManager.instance.Select(sd, 2, true, true);

            SoundEventManager.Trigger(Substance.GetCrackSoundEventName(Substance.ByName("Soil")), Vector3.one);
            // The trigger is expected to play through a one-shot object that the scene names after
            // the event.
            Assert.True(GameObject.Find("OneShot crack_earth").GetComponent<AudioSource>().isPlaying);

            EngineLoop.Frame();
            // After one frame the dude's up is world up and his gravity points down.
            Assert.True(dude.up == Vector3.up && dude.gravity.y < 0);
            // Moving the dude far below the world, then running a frame, must raise iOutOfWorld.
            dude.transform.position = new Vector3(0, -10000, 0);
            EngineLoop.Frame();
            Assert.True(dude.iOutOfWorld);
        }

        [Fact]
        public void TheScene_AFallingBoulderMakesItsCrater()
        {
            Start("");
            // Five soil cubes in a row along x, from -2 to 2, with the middle one at the origin.
            Construct ground = DestructionTests.Cubes(Substance.ByName("Soil"), new Vector3(-2, 0, 0), new Vector3(-1, 0, 0), Vector3.zero, new Vector3(1, 0, 0), new Vector3(2, 0, 0));
            // One iron cube placed just above the middle ground cube.
            Construct boulder = DestructionTests.Cubes(Substance.ByName("Iron"), new Vector3(0, 1.05f, 0));
            // Gives the boulder a rigid body with mass 10 for the collision handling to use.
            boulder.gameObject.AddComponent<Rigidbody>().mass = 10;
            // Kept before the impact so the test can check afterwards whether this detail still
            // belongs to a construct.
            ShapeDetail hit = ground.GetShapeDetail(2);
            // The collision is delivered by hand: relative velocity (0, -30, 0), with one contact
            // on the top face of the middle cube (normal up), between the boulder's and the
            // ground's colliders.
            DestructionTests.Send(boulder, "OnCollisionEnter", new Collision(new Vector3(0, -30, 0),
                new[] { new ContactPoint(new Vector3(0.1f, 0.5f, 0.2f), Vector3.up, boulder.collider, ground.collider) }));
            // Two frames let the crater work finish. The hit detail then has no construct, which
            // means it was cut out of the ground.
            EngineLoop.Frame();
            EngineLoop.Frame();
            Assert.Null(hit.construct);
        }
    }
}
