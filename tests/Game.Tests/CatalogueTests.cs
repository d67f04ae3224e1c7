using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // In the Engine collection because it makes engine objects, which EngineLoop.Reset would destroy.
    [Collection("Engine")]
    public class CatalogueTests
    {
        // Tile sets as a player might put them together: tiles in another order, each turned a
        // different way round, and in the tri-dipyramid every other tile laid upside down, so its
        // angles read 360 minus the catalogue value.
        static List<TileInfo01> ShuffledCube()
        {
            return new List<TileInfo01> {
                new TileInfo01 { type = 2, angles = new float[] { 90f, 90f, 90f, 90f }, connections = new int[] { 2, 4, 3, 1 }, backEdgeToMe = new int[] { 2, 0, 1, 2 } },
                new TileInfo01 { type = 2, angles = new float[] { 90f, 90f, 90f, 90f }, connections = new int[] { 5, 2, 0, 3 }, backEdgeToMe = new int[] { 1, 3, 3, 0 } },
                new TileInfo01 { type = 2, angles = new float[] { 90f, 90f, 90f, 90f }, connections = new int[] { 5, 4, 0, 1 }, backEdgeToMe = new int[] { 0, 1, 0, 1 } },
                new TileInfo01 { type = 2, angles = new float[] { 90f, 90f, 90f, 90f }, connections = new int[] { 1, 0, 4, 5 }, backEdgeToMe = new int[] { 3, 2, 3, 2 } },
                new TileInfo01 { type = 2, angles = new float[] { 90f, 90f, 90f, 90f }, connections = new int[] { 0, 2, 5, 3 }, backEdgeToMe = new int[] { 1, 1, 3, 2 } },
                new TileInfo01 { type = 2, angles = new float[] { 90f, 90f, 90f, 90f }, connections = new int[] { 2, 1, 3, 4 }, backEdgeToMe = new int[] { 0, 0, 3, 2 } },
            };
        }

        static List<TileInfo01> ShuffledTriDipyramid()
        {
            return new List<TileInfo01> {
                new TileInfo01 { type = 0, angles = new float[] { 289.5f, 218.9f, 289.5f }, connections = new int[] { 1, 5, 4 }, backEdgeToMe = new int[] { 1, 2, 1 } },
                new TileInfo01 { type = 0, angles = new float[] { 141.1f, 70.5f, 70.5f }, connections = new int[] { 2, 0, 4 }, backEdgeToMe = new int[] { 2, 0, 0 } },
                new TileInfo01 { type = 0, angles = new float[] { 289.5f, 289.5f, 218.9f }, connections = new int[] { 3, 5, 1 }, backEdgeToMe = new int[] { 1, 0, 0 } },
                new TileInfo01 { type = 0, angles = new float[] { 289.5f, 289.5f, 218.9f }, connections = new int[] { 5, 2, 4 }, backEdgeToMe = new int[] { 1, 0, 2 } },
                new TileInfo01 { type = 0, angles = new float[] { 70.5f, 70.5f, 141.1f }, connections = new int[] { 1, 0, 3 }, backEdgeToMe = new int[] { 2, 2, 2 } },
                new TileInfo01 { type = 0, angles = new float[] { 70.5f, 70.5f, 141.1f }, connections = new int[] { 2, 3, 0 }, backEdgeToMe = new int[] { 1, 0, 1 } },
            };
        }

        static List<TileInfo01> ShuffledOctahedron()
        {
            return new List<TileInfo01> {
                new TileInfo01 { type = 0, angles = new float[] { 109.5f, 109.5f, 109.5f }, connections = new int[] { 5, 6, 7 }, backEdgeToMe = new int[] { 0, 0, 0 } },
                new TileInfo01 { type = 0, angles = new float[] { 109.5f, 109.5f, 109.5f }, connections = new int[] { 5, 7, 2 }, backEdgeToMe = new int[] { 1, 2, 0 } },
                new TileInfo01 { type = 0, angles = new float[] { 109.5f, 109.5f, 109.5f }, connections = new int[] { 1, 4, 3 }, backEdgeToMe = new int[] { 2, 0, 0 } },
                new TileInfo01 { type = 0, angles = new float[] { 109.5f, 109.5f, 109.5f }, connections = new int[] { 2, 6, 5 }, backEdgeToMe = new int[] { 2, 1, 2 } },
                new TileInfo01 { type = 0, angles = new float[] { 109.5f, 109.5f, 109.5f }, connections = new int[] { 2, 7, 6 }, backEdgeToMe = new int[] { 1, 1, 2 } },
                new TileInfo01 { type = 0, angles = new float[] { 109.5f, 109.5f, 109.5f }, connections = new int[] { 0, 1, 3 }, backEdgeToMe = new int[] { 0, 0, 2 } },
                new TileInfo01 { type = 0, angles = new float[] { 109.5f, 109.5f, 109.5f }, connections = new int[] { 0, 3, 4 }, backEdgeToMe = new int[] { 1, 1, 2 } },
                new TileInfo01 { type = 0, angles = new float[] { 109.5f, 109.5f, 109.5f }, connections = new int[] { 0, 4, 1 }, backEdgeToMe = new int[] { 2, 1, 1 } },
            };
        }

        static PrimManager MakeManager()
        {
            EngineLoop.Reset();
            return new GameObject("PrimManager").AddComponent<PrimManager>();
        }

        // With the workbench tile prefabs, all the tile factory needs to lay tiles out, and the
        // benches that tiles linked where their corners meet look at.
        static PrimManager MakeManagerWithTiles()
        {
            PrimManager pm = MakeManager();
            TestScene.SetTilePrefabs(pm, false, null, "workbench");
            new GameObject("ShapeBench").AddComponent<ShapeBench>();
            GameObject ui = new GameObject("UI");
            ui.AddComponent<ParentOfDisabled>();
            GameObject wb = new GameObject("WorkBench");
            wb.transform.parent = ui.transform;
            wb.AddComponent<UIWorkBench>().workBench = new GameObject("Bench").AddComponent<WorldConstructionBench>();
            return pm;
        }

        [Fact]
        public void PresentSolid_RecognisedAfterShuffling()
        {
            PrimManager pm = MakeManager();
            Assert.True(pm.IsCube(ShuffledCube()));
            Assert.Equal(PrimManager.BasicPrimitive.CUBE, pm.GetPrimitiveType(ShuffledCube()));
        }

        [Fact]
        public void NewSolid_RecognisedAfterShufflingAndTurningTilesOver()
        {
            PrimManager pm = MakeManager();
            Assert.True(pm.IsTriDipyramid(ShuffledTriDipyramid()));
            Assert.True(pm.IsOctahedron(ShuffledOctahedron()));
        }

        [Fact]
        public void DifferentSolid_Refused()
        {
            PrimManager pm = MakeManager();
            Assert.False(pm.IsCube(ShuffledTriDipyramid()));
            Assert.False(pm.IsTetrahedron(ShuffledTriDipyramid()));
            Assert.False(pm.IsHybridOctahedron(ShuffledOctahedron()));
            Assert.False(pm.IsOctahedron(ShuffledCube()));
            // One angle bent out of shape is no longer a cube.
            List<TileInfo01> bent = ShuffledCube();
            int neighbour = bent[0].connections[0];
            int back = bent[0].backEdgeToMe[0];
            bent[0].angles[0] = 100f;
            bent[neighbour].angles[back] = 100f;
            Assert.False(pm.IsCube(bent));
        }

        // Issue 3 job 3: every catalogue solid, built by the game's own builder, is recognised from
        // its tiles as itself: from the shape's tile infos, and from the tiles laid out again, where
        // CreateShape hands back the catalogue copy; the template is then found under its index.
        // Issue 13: also from the tiles laid out again and linked only where their corners meet, as
        // a player's tiles are, with the angles measured from where they lie.
        [Fact]
        public void EveryBuiltSolid_RecognisedAsItself()
        {
            PrimManager pm = MakeManagerWithTiles();
            int built = 0;
            for (int i = 1; i < (int)PrimManager.BasicPrimitive.PRIMITIVE_COUNT; i++)
            {
                PrimManager.BasicPrimitive bp = (PrimManager.BasicPrimitive)i;
                Shape s = pm.CreateShape(bp);
                if (s == null)
                    continue;
                built++;
                Assert.Equal(bp, pm.GetPrimitiveType(s.tileInfos));
                List<Tile> tiles = new List<Tile>(Shape.BuildTileListFromTileInfos(s.tileInfos.ToArray()));
                Shape copy = pm.CreateShape(tiles, Vector3.zero, false);
                Assert.Equal(i, (int)copy.primIndex);
                Assert.Equal(i, pm.AddShapeToMasterInventory(s));
                Assert.Same(s, pm.GetPrimTemplate(i));

                List<Tile> laid = new List<Tile>(Shape.BuildTileListFromTileInfos(s.tileInfos.ToArray()));
                Construct c = Construct.CreateEmpty("Laid " + bp);
                foreach (Tile t in laid)
                {
                    System.Array.Clear(t.connectedTiles, 0, t.numEdges);
                    System.Array.Clear(t.dihedralAngles, 0, t.numEdges);
                    t.transform.parent = c.transform;
                }
                foreach (Tile t in laid)
                {
                    t.CompareTIHEdgesToConstructEdges(c, 0.3f);
                    t.ConnectTileToConstructAll(Tile.TTD, 1e-4f);
                }
                Assert.Equal(bp, (PrimManager.BasicPrimitive)pm.DetectShape(laid));
            }
            Assert.Equal(50, built);
        }
    }
}
