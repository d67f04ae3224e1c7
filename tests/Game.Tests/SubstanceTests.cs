/*
 * Checks the substance table and the sound events it names, as xUnit tests in the shared Engine
 * collection. Two tests read Substance's static lookups: names round-trip through Name and ByName,
 * an unknown name gives Type.COUNT, and paired values such as Sand against Stone keep their order.
 * The third puts two SoundEvent assets in an AssetManager, keys a SoundEventManager entry by
 * Substance's collision event name, triggers it, and inspects the AudioSources in the scene. Event
 * builds the assets and Sources gathers every AudioSource.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one at a time, so these tests never overlap with other
    /// Engine tests on shared static engine state.
    /// </summary>
    [Collection("Engine")]
    public class SubstanceTests
    {
        /// <summary>
        /// Looked up once when the class is first used and reused by every test.
        /// </summary>
        static readonly Substance.Type Stone = Substance.ByName("Stone");
        static readonly Substance.Type Sand = Substance.ByName("Sand");

        [Fact]
        public void Table_LoadsEveryNamedSubstance()
        {
            Assert.True(Substance.instance.initialized);
            Assert.Equal(63, (int)Substance.Type.COUNT);
            Assert.Equal("Eternium", Substance.Name(Substance.Type.TYPE_00));
            Assert.Equal("Coralwood", Substance.Name(Substance.Type.TYPE_11));
            Assert.Equal(Substance.Type.TYPE_16, Substance.ByName("Starene"));
            Assert.Equal("Spinewood", Substance.Name(Substance.Type.TYPE_20));
            foreach (string name in new[] { "Brimstone", "Ice", "Stone Brick" })
            {
                // Type.COUNT is what ByName returns for a name it lacks, so any other value means
                // the name was found.
                Assert.NotEqual(Substance.Type.COUNT, Substance.ByName(name));
            }
            // Every row has its own name, and ByName finds each one back.
            for (int i = 0; i < (int)Substance.Type.COUNT; i++)
            {
                Assert.Equal(i, Substance.Index(Substance.ByName(Substance.Name((Substance.Type)i))));
            }
            Assert.Equal(Substance.Type.COUNT, Substance.ByName("Nothing"));
        }

        [Fact]
        public void Table_GivesTheValuesTheRulesRestOn()
        {
            // The master substance is never mined, broken by impact or exploded.
            Assert.Equal(0f, Substance.GetDefaultMineability(Substance.Type.TYPE_MASTER));
            Assert.False(Substance.IsBreakable(Substance.Type.TYPE_MASTER));
            // Both the master substance and the out-of-range COUNT give a negative momentum.
            Assert.True(Substance.GetImpactDestructionMomentum(Substance.Type.TYPE_MASTER) < 0f);
            Assert.False(Substance.IsValidForBuilding(Substance.Type.TYPE_NULL));

            Assert.True(Substance.GetDefaultMineability(Sand) > Substance.GetDefaultMineability(Stone));
            Assert.True(Substance.Durability(Stone) > Substance.Durability(Sand));
            Assert.True(Substance.YoungsModulus(Substance.ByName("Copper")) > Substance.YoungsModulus(Substance.ByName("Clay")));
            Assert.True(Substance.GetFallCushionValue(Sand) > Substance.GetFallCushionValue(Stone));
            Assert.True(Substance.Density(Substance.ByName("Ice")) < 1f);
            Assert.True(Substance.GetFootprintTime(Sand) > 0f);
            Assert.True(Substance.IsValidForBuilding(Stone));

            PhysicMaterial ice = Substance.GetPhysicsMaterial(Substance.ByName("Ice"));
            Assert.True(ice.dynamicFriction < Substance.GetPhysicsMaterial(Stone).dynamicFriction);
            // COUNT is past the last row, and the lookup gives null rather than a material.
            Assert.Null(Substance.GetPhysicsMaterial(Substance.Type.COUNT));
            Assert.True(Substance.GetImpactDestructionMomentum(Substance.Type.COUNT) < 0f);

            // The collision event name does not depend on which substance comes first in the pair.
            Assert.Equal(Substance.GetCollisionSoundEventName(Stone, Sand), Substance.GetCollisionSoundEventName(Sand, Stone));
            Assert.Equal("break_stone", Substance.GetBreakSoundEventName(Stone));

            Assert.True(Substance.IsInverted(Substance.Type.TYPE_40));
            Assert.False(Substance.IsInverted(Substance.Type.TYPE_01));
            // A plain Diffuse material only holds the _MainTex offset that SetMainTexUVs writes.
            Material m = new Material(Shader.Find("Diffuse"));
            Substance.SetMainTexUVs(m, Substance.Type.TYPE_09);
            Assert.Equal(new Vector2(0.125f, 0.125f), m.GetTextureOffset("_MainTex"));
        }

        [Fact]
        public void Trigger_PlaysTheNamedEventsClipAtThePosition()
        {
            // Runs before any object is made, because the assertions below count every AudioSource
            // in the scene.
            EngineLoop.Reset();
            AssetManager assets = new GameObject("Assets").AddComponent<AssetManager>();
            AudioClip crash = new AudioClip { name = "crash", length = 1f };
            AudioClip thud = new AudioClip { name = "thud", length = 1f };
            // The asset names given here are the names the AssetManagerRefs in the entry below
            // point to.
            assets.AddAsset(Event("stone_hit", crash, true));
            assets.AddAsset(Event("stone_hit_heavy", thud, false));
            SoundEventManager manager = new GameObject("Sound").AddComponent<SoundEventManager>();
            // Keying the entry by Substance's own name ties this test to the name that substance
            // collisions produce.
            string name = Substance.GetCollisionSoundEventName(Stone, Stone);
            manager.soundEventData = new SoundEventData { entries = new[] { new SoundEventEntry {
                displayName = name, heavyThreshold = 3,
                soundEvent = new AssetManagerRef { name = "stone_hit" },
                soundEvent_Heavy = new AssetManagerRef { name = "stone_hit_heavy" } } } };

            // The expected volume of 0.4 equals the sub-event's 0.5 times the 0.8 passed in.
            SoundEventManager.Trigger(name, new Vector3(1f, 2f, 3f), 0.8f);
            AudioSource source = Assert.Single(Sources());
            Assert.Same(crash, source.clip);
            Assert.True(source.isPlaying);
            Assert.Equal(new Vector3(1f, 2f, 3f), source.transform.position);
            Assert.Equal(0.4f, source.volume, 4);
            Assert.True(source.GetComponent<AudioReverbFilter>().enabled);
            Assert.False(source.GetComponent<AudioEchoFilter>().enabled);

            // An intensity of 5 is above the entry's heavyThreshold of 3, so the heavy event's
            // clip plays.
            SoundEventManager.Trigger(name, Vector3.zero, 1f, 5);
            Assert.Contains(Sources(), s => s.clip == thud);
            // An unknown event name adds no source, so the count stays at two.
            SoundEventManager.Trigger("no such event", Vector3.zero);
            Assert.Equal(2, Sources().Length);

            // The one-shots go once their clips have played.
            for (int i = 0; i < 40; i++) EngineLoop.Frame();
            Assert.Empty(Sources());
        }

        /// <summary>
        /// Builds a SoundEvent with one sub-event holding one clip at volume 0.5, with reverb as
        /// given.
        /// </summary>
        static SoundEvent Event(string name, AudioClip clip, bool reverb)
        {
            SoundEvent e = ScriptableObject.CreateInstance<SoundEvent>();
            e.name = name;
            e.subEvents = new[] { new SoundEvent.SubEvent { clips = new[] { clip }, volume = 0.5f, useReverb = reverb } };
            return e;
        }

        static AudioSource[] Sources()
        {
            // FindObjectsOfType returns plain Objects, so they are cast to AudioSource.
            return Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().ToArray();
        }
    }
}
