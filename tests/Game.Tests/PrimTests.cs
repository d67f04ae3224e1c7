/*
 * Checks the tile factory and tile behaviour built on PrimManager. MakeManager resets the engine
 * and sets up a manager with a highlight material, three highlight colours and workbench prefabs
 * whose balls are stored in reverse. Each test then takes tiles from GetTileOfType, or builds mesh
 * info, and checks their vertices, faces, UVs, pool reuse, cloned links and material offsets.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Issue 3 job 1: the tile factory (PrimManager.GetTileOfType with the pool, mesh info and UVs),
    // Tile.Launder and Clone, and the looks of a tile (red, ghost, highlight).
    [Collection("Engine")]
    public class PrimTests
    {
        /// <summary>
        /// The tolerance for every vector and UV comparison in these tests.
        /// </summary>
        const float Eps = 1e-4f;

        static Material NewMaterial(string name)
        {
            Material m = new Material(Shader.Find("Diffuse"));
            m.name = name;
            return m;
        }

        // The balls in reverse child order, so Tile.Awake has to sort them by order.
        static void ReverseBalls(Transform tile)
        {
            // Swaps positions between pairs moving in from both ends. Each ball gets the order of
            // the slot whose position it now holds, so corner order is kept while child order is
            // reversed. With an odd count the middle ball stays put.
            for (int i = 0, j = tile.childCount - 1; i < j; i++, j--)
            {
                Transform a = tile.GetChild(i), b = tile.GetChild(j);
                Vector3 p = a.localPosition;
                a.localPosition = b.localPosition;
                b.localPosition = p;
                a.GetComponent<MagnetBall>().order = j;
                b.GetComponent<MagnetBall>().order = i;
            }
        }

        static PrimManager MakeManager()
        {
            // This class has no constructor reset, so each test that calls MakeManager starts from
            // a reset engine.
            EngineLoop.Reset();
            GameObject go = new GameObject("PrimManager");
            PrimManager pm = go.AddComponent<PrimManager>();
            pm.highlightMaterial = NewMaterial("highlight");
            pm.highlightRed = new Color(1, 0, 0, 1);
            pm.highlightGreen = new Color(0, 1, 0, 1);
            pm.highlightBlue = new Color(0, 0, 1, 1);
            TestScene.SetTilePrefabs(pm, false, NewMaterial("tile"), "workbench");
            foreach (Tile.TYPE t in new[] { Tile.TYPE.EQUILATERAL, Tile.TYPE.ISOSCELES, Tile.TYPE.SQUARE })
                ReverseBalls(pm.GetWorkbenchTilePrefab(t));
            return pm;
        }

        static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // The message prints both vectors so a failure shows how far apart they are.
            Assert.True((expected - actual).magnitude < Eps, "expected " + expected + " got " + actual);
        }

        [Fact]
        public void GetTileOfTypeGivesALaunderedTileWithItsMeshAndSubstance()
        {
            PrimManager pm = MakeManager();

            Tile tile = pm.GetTileOfType(Tile.TYPE.SQUARE, true, Substance.Type.TYPE_09);

            Assert.Equal(Tile.TYPE.SQUARE, tile.tileType);
            Assert.Equal((byte)PrimManager.BasicPrimitive.SQUARE, tile.primIndex);
            Assert.Equal(Substance.Type.TYPE_09, tile.substance);
            Assert.True(tile.free);
            Assert.Equal(4, tile.numEdges);
            // Corners are the balls, in their order, whatever the child order.
            AssertNear(Tile.squarePoint0, tile.GetVert(0));
            AssertNear(Tile.squarePoint3, tile.GetVert(3));

            PrimManager.MeshInfo info = pm.GetTileMeshInfo(Tile.TYPE.SQUARE);
            Mesh mesh = tile.GetComponent<MeshFilter>().sharedMesh;
            Assert.NotNull(mesh);
            // The tile's mesh is built from the manager's mesh info for its type: same vertex
            // count and identical triangles.
            Assert.Equal(info.vertices.Length, mesh.vertexCount);
            Assert.Equal(info.indices, mesh.triangles);
            // The renderer shows the tile's base material.
            Assert.Equal(tile.baseMat, tile.GetComponent<MeshRenderer>().sharedMaterial);
        }

        [Fact]
        public void TileMeshInfoIsASlabWithTheFacesTileCoverDetailReads()
        {
            PrimManager pm = MakeManager();

            PrimManager.MeshInfo eq = pm.GetTileMeshInfo(Tile.TYPE.EQUILATERAL);
            // Bottom, top (one triangle each) and three sides (two triangles each), flat shaded.
            Assert.Equal(18, eq.vertices.Length);
            Assert.Equal(24, eq.indices.Length);
            Assert.Equal(18, eq.normals.Length);
            Assert.Equal(18, eq.tangents.Length);
            Assert.Equal(18, eq.uvs.Length);

            // The top face holds the tile's corners in its own plane, facing +z.
            TileCoverDetail tcd = new TileCoverDetail(Tile.TYPE.EQUILATERAL, Substance.Type.TYPE_01, Vector3.zero, Quaternion.identity, 0, -1);
            Vector3[] top = tcd.GetTopTileVerts();
            Assert.Equal(3, top.Length);
            foreach (Vector3 corner in new[] { Tile.equilateralPoint0, Tile.equilateralPoint1, Tile.equilateralPoint2 })
                Assert.Contains(top, v => (v - corner).magnitude < Eps);
            AssertNear(Vector3.forward, tcd.GetTopTileNormal());
            AssertNear(Tile.equilateralCenter, tcd.GetTopTileCenter());
            // The bottom face points the other way, along -z.
            AssertNear(new Vector3(0, 0, -1), tcd.GetNormalForFace(Tile.GetBottomFace(Tile.TYPE.EQUILATERAL)));

            // Every face normal points out of the slab, and its triangles wind the same way.
            for (int t = 0; t < eq.indices.Length; t += 3)
            {
                Vector3 a = eq.vertices[eq.indices[t]], b = eq.vertices[eq.indices[t + 1]], c = eq.vertices[eq.indices[t + 2]];
                Vector3 n = eq.normals[eq.indices[t]];
                // The cross product of the triangle's edges must match the stored normal, so the
                // vertex order and the normal agree.
                Assert.True(Vector3.Dot(Vector3.Cross(b - a, c - a).normalized, n) > 0.99f);
                // The point at the tile's centre height, 0.025 back along z, serves as an inside
                // point. Each triangle's centroid must lie on its normal's side of it, which means
                // the normal points outward.
                Assert.True(Vector3.Dot((a + b + c) / 3 - new Vector3(0, Tile.GetCenterHeight(Tile.TYPE.EQUILATERAL), -0.025f), n) > 0);
            }

            // A square: six faces of two triangles, top face 4 lies on the corners.
            PrimManager.MeshInfo sq = pm.GetTileMeshInfo(Tile.TYPE.SQUARE);
            // Six faces of four vertices make 24. Six faces of two triangles make 36 indices.
            Assert.Equal(24, sq.vertices.Length);
            Assert.Equal(36, sq.indices.Length);
            TileCoverDetail sqd = new TileCoverDetail(Tile.TYPE.SQUARE, Substance.Type.TYPE_01, Vector3.zero, Quaternion.identity, 0, -1);
            Vector3[] sqTop = sqd.GetTopTileVerts();
            foreach (Vector3 corner in new[] { Tile.squarePoint0, Tile.squarePoint1, Tile.squarePoint2, Tile.squarePoint3 })
                Assert.Contains(sqTop, v => (v - corner).magnitude < Eps);
            // Consecutive corners of the top face are one apart: an edge, not a diagonal.
            Assert.Equal(1f, (sqTop[0] - sqTop[1]).magnitude, 4);
            // The top face's local right vector has unit length.
            Assert.Equal(1f, sqd.GetLocalRightForFace(Tile.GetTopFace(Tile.TYPE.SQUARE)).magnitude, 4);
            // The square's top centre is the origin, which the highlight test below relies on.
            AssertNear(Vector3.zero, sqd.GetTopTileCenter());

            // The isosceles has three corners on its caps, apex at sqrt(3.75).
            PrimManager.MeshInfo iso = pm.GetTileMeshInfo(Tile.TYPE.ISOSCELES);
            Assert.Equal(18, iso.vertices.Length);
            Assert.Contains(iso.vertices, v => (v - Tile.isoscelesPoint2).magnitude < Eps);
        }

        [Fact]
        public void TileUVsLieInTheSubstanceCellAndInvertedSubstancesFlip()
        {
            Vector2[] uvs = new Vector2[4];
            int[] tris = { 0, 1, 3, 3, 1, 2 };
            TileUV.SetUV_Tile(uvs, tris, 0, Tile.TYPE.SQUARE, false, new Vector2(0.25f, 0.5f));
            // The cell starts at (0.25, 0.5) and is 0.125 wide. Corners 0 to 3 land at (0,0),
            // (0,1), (1,1) and (1,0) of the cell.
            Assert.Equal(new Vector2(0.25f, 0.5f), uvs[0]);
            Assert.Equal(new Vector2(0.25f, 0.625f), uvs[1]);
            Assert.Equal(new Vector2(0.375f, 0.625f), uvs[2]);
            Assert.Equal(new Vector2(0.375f, 0.5f), uvs[3]);

            // With inverted set, the V coordinates swap: corner 0 takes the cell's top and corner
            // 1 its bottom.
            TileUV.SetUV_Tile(uvs, tris, 0, Tile.TYPE.SQUARE, true, new Vector2(0.25f, 0.5f));
            Assert.Equal(new Vector2(0.25f, 0.625f), uvs[0]);
            Assert.Equal(new Vector2(0.25f, 0.5f), uvs[1]);

            // A tile's whole mesh is laid into the cell of its substance.
            PrimManager pm = MakeManager();
            Tile tile = pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true, Substance.Type.TYPE_10);
            Vector2 cell = Substance.GetUVOffset(Substance.Type.TYPE_10);
            foreach (Vector2 uv in tile.GetComponent<MeshFilter>().sharedMesh.uv)
            {
                // Each UV must lie within its substance's cell, from its offset to the offset plus
                // cellSize, give or take Eps.
                Assert.InRange(uv.x, cell.x - Eps, cell.x + TileUV.cellSize + Eps);
                Assert.InRange(uv.y, cell.y - Eps, cell.y + TileUV.cellSize + Eps);
            }
        }

        [Fact]
        public void PooledTilesComeBackLaunderedAndCloneCopiesTheLinks()
        {
            PrimManager pm = MakeManager();
            Tile a = pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true);
            // Two requests for the same type return two separate tiles.
            Tile b = pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true);
            Assert.NotSame(a, b);
            // With no substance given, a tile gets TYPE_62.
            Assert.Equal(Substance.Type.TYPE_62, a.substance);

            a.connectedTiles[1] = b;
            a.connectedBackToMeEdges[1] = 2;
            a.dihedralAngles[1] = 70.5f;
            a.SetWelded(1, true);
            b.connectedTiles[2] = a;
            b.connectedBackToMeEdges[2] = 1;

            // The clone refers to the same linked tile b and copies the back-edge and angle
            // values.
            Tile c = a.Clone();
            Assert.Same(b, c.connectedTiles[1]);
            Assert.Equal(2, c.connectedBackToMeEdges[1]);
            Assert.Equal(70.5f, c.dihedralAngles[1]);

            // free is cleared first, so the value seen after reuse can only come from laundering.
            a.free = false;
            // Pool.Destroy deactivates the object and keeps it for reuse.
            Pool.Destroy(a.gameObject);
            Assert.False(a.gameObject.activeSelf);

            // The next request of the same type gets the pooled tile back, active and laundered.
            // Links, back-edges, angles and welds are cleared, and the new substance is applied.
            Tile again = pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true, Substance.Type.TYPE_03);
            Assert.Same(a, again);
            Assert.True(again.gameObject.activeSelf);
            Assert.True(again.free);
            Assert.Null(again.connectedTiles[1]);
            Assert.Equal(-1, again.connectedBackToMeEdges[1]);
            Assert.Equal(0f, again.dihedralAngles[1]);
            Assert.False(again.weldedEdges[1]);
            Assert.Equal(Substance.Type.TYPE_03, again.substance);
            // Laundering also resets the material's texture offset to zero.
            Assert.Equal(Vector2.zero, again.GetComponent<MeshRenderer>().sharedMaterial.GetTextureOffset("_MainTex"));
        }

        [Fact]
        public void RedGhostAndHighlightShowOnTheTile()
        {
            PrimManager pm = MakeManager();
            Tile tile = pm.GetTileOfType(Tile.TYPE.SQUARE, true, Substance.Type.TYPE_05);
            Material mat = tile.GetComponent<MeshRenderer>().sharedMaterial;

            // With red on, the offset is (-1, 0).
            tile.SetGhostRed(false, true);
            Assert.True(tile.red);
            Assert.Equal(new Vector2(-1, 0), mat.GetTextureOffset("_MainTex"));

            // With ghost on and red off, the offset is (-2, 0) and the red flag clears.
            tile.SetGhostRed(true, false);
            Assert.True(tile.ghost);
            Assert.False(tile.red);
            Assert.Equal(new Vector2(-2, 0), mat.GetTextureOffset("_MainTex"));

            tile.SetGhostRed(false, false);
            Assert.Equal(Vector2.zero, mat.GetTextureOffset("_MainTex"));

            tile.HighLightFace(0);
            // A highlighted face shows the same (-2, 0) offset as the ghost look.
            Assert.Equal(new Vector2(-2, 0), mat.GetTextureOffset("_MainTex"));
            tile.UnHighLightFaces();
            Assert.Equal(Vector2.zero, mat.GetTextureOffset("_MainTex"));

            // The master-material look: red swaps in the shared highlight material, outlined red
            // around the top face's centre.
            tile.red = true;
            // With red set, the master-material path swaps in the manager's shared highlight
            // material.
            tile.SetUVsForMasterMaterial(Substance.Type.TYPE_05);
            MeshRenderer mr = tile.GetComponent<MeshRenderer>();
            Assert.Same(pm.highlightMaterial, mr.sharedMaterial);
            Assert.Equal((Vector4)pm.highlightRed, pm.highlightMaterial.GetVector("_OutlineColor"));
            Assert.Equal(pm.highlightWidth, pm.highlightMaterial.GetFloat("_OutlineWidth"));
            Vector4 center = pm.highlightMaterial.GetVector("_Center");
            // The outline centre is the square's top centre, which is the origin.
            Assert.True(new Vector3(center.x, center.y, center.z).magnitude < Eps);

            tile.red = false;
            tile.SetUVsForMasterMaterial(Substance.Type.TYPE_05);
            // With red off, the same call puts the tile's base material back.
            Assert.Same(tile.baseMat, mr.sharedMaterial);
        }

        [Fact]
        public void ShapeMeshCollisionDataMergesCorners()
        {
            // Called only to reset and prepare the engine; the manager it returns is not needed.
            MakeManager();
            // A tetrahedron with a vertex per face corner: 12 vertices, 4 corners, 6 edges.
            Vector3 p0 = new Vector3(0, 0, 0), p1 = new Vector3(1, 0, 0), p2 = new Vector3(0.5f, 0, 0.866f), p3 = new Vector3(0.5f, 0.816f, 0.289f);
            Mesh mesh = new Mesh();
            mesh.vertices = new[] { p0, p1, p2, p0, p3, p1, p1, p3, p2, p2, p3, p0 };
            mesh.triangles = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
            mesh.RecalculateBounds();

            // Builds the mesh info straight from the mesh and its bounds, with no tile involved.
            PrimManager.MeshInfo info = new PrimManager.MeshInfo(mesh, mesh.bounds);

            Assert.Equal(12, info.vertices.Length);
            // The 12 vertices, three per face, merge into the 4 distinct corners for collision.
            Assert.Equal(4, info.collVertices.Length);
            // The collision edges hold 12 entries, twice the tetrahedron's six edges.
            Assert.Equal(12, info.collEdges.Length);
            // Every collision index points into the 4 merged corners.
            Assert.All(info.collIndices, i => Assert.InRange(i, 0, 3));
        }
    }
}
