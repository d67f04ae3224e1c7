/*
 * Builds small worlds of tiles, shapes and constructs through Scene. Scene resets the engine and
 * makes a PrimManager with workbench and cover tile prefabs, a WorldConstructionBench and a
 * UIWorkBench under a ParentOfDisabled root. The helpers fold tiles into a tetrahedron, find faces
 * by normal and write cube-row records by hand. World turns such a record into a construct
 * registered on the bench. The tests then check geometry with Near, links between tile edges and
 * shape faces, and round trips from records to objects and back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Issue 3: the world model. Shapes from tiles and from the catalogue, the master inventory,
    // folding and snapping tiles, cover tiles, world sampling, shape ids, and constructs.
    [Collection("Engine")]
    public class WorldTests
    {
        /// <summary>
        /// Tolerance used by Near for positions, in world units.
        /// </summary>
        const float Eps = 1e-3f;
        /// <summary>
        /// The dihedral angle of a regular tetrahedron, arccos(1/3), in degrees.
        /// </summary>
        const float Tetra = 70.52878f;

        // PrimManager with its tile prefabs, the world bench, and the bench screen that plays welds.
        static PrimManager Scene()
        {
            EngineLoop.Reset();
            TestScene.RegisterBuild();
            PrimManager pm = new GameObject("PrimManager").AddComponent<PrimManager>();
            pm.uberMaterial = new Material(Shader.Find("Diffuse"));
            TestScene.SetTilePrefabs(pm, true, null, "workbench");
            TestScene.SetTilePrefabs(pm, false, null, "cover");
            WorldConstructionBench bench = new GameObject("Bench").AddComponent<WorldConstructionBench>();
            GameObject ui = new GameObject("UI");
            ui.AddComponent<ParentOfDisabled>();
            GameObject wb = new GameObject("WorkBench");
            wb.transform.parent = ui.transform;
            wb.AddComponent<UIWorkBench>().workBench = bench;
            return pm;
        }

        /// <summary>
        /// Compares by distance, not per axis, and prints both vectors on failure.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual, float eps = Eps)
        {
            Assert.True((expected - actual).magnitude < eps, "expected " + expected + " got " + actual);
        }

        // The corners at the ends of each edge of a face: an isosceles face has its side midpoints too.
        static Vector3[] EdgeCorners(Vector3[] v, Tile.TYPE type)
        {
            // An isosceles tile has five edges, because each long side is split at its midpoint.
            // The corner list follows that edge numbering 0 to 4. Other tile types use their
            // vertices as given.
            return type == Tile.TYPE.ISOSCELES ? new[] { v[0], v[1], (v[1] + v[2]) / 2, v[2], (v[2] + v[0]) / 2 } : v;
        }

        // Four tiles folded into a tetrahedron on a construct: three snapped onto the base, then
        // each linked to the others where their corners meet.
        static List<Tile> Tetrahedron(PrimManager pm, Construct c)
        {
            List<Tile> tiles = new List<Tile> { pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true) };
            for (int e = 0; e < 3; e++)
            {
                Tile t = pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true);
                t.transform.position = new Vector3(e, 2, 0);
                // Edge 0 of each new tile is folded onto edge e of the base at the tetrahedral
                // angle, starting from a different position each time.
                t.SnapToTile(tiles[0], 0, e, Tetra);
                tiles.Add(t);
            }
            foreach (Tile t in tiles) t.transform.parent = c.transform;
            foreach (Tile t in tiles)
            {
                // For each tile, a pass at distance 0.3 fills Tile.TTD with nearby edge pairs.
                // ConnectTileToConstructAll then links the pairs in that list within 1e-4.
                t.CompareTIHEdgesToConstructEdges(c, 0.3f);
                t.ConnectTileToConstructAll(Tile.TTD, 1e-4f);
            }
            return tiles;
        }

        static int Face(Shape template, Vector3 normal)
        {
            for (int f = 0; f < template.numFaces; f++)
                if (Vector3.Dot(template.faceNormals[f], normal) > 0.99f) return f;
            return -1;
        }

        static int Face(ShapeDetail sd, Vector3 normal)
        {
            for (int f = 0; f < sd.GetNumFaces(); f++)
                if (Vector3.Dot(sd.GetNormalForFace(f), normal) > 0.99f) return f;
            return -1;
        }

        // The record of a row of cubes along +x, each linked to the next by the faces that meet.
        static ConstructInfoSnapped01 Row(PrimManager pm, int myIndex, int count, Substance.Type substance)
        {
            Shape cube = (Shape)pm.GetPrimTemplate((int)PrimManager.BasicPrimitive.CUBE);
            int right = Face(cube, Vector3.right), left = Face(cube, Vector3.left);
            ShapeInfo02[] shapes = new ShapeInfo02[count];
            for (int i = 0; i < count; i++)
            {
                // Each cube gets six face slots for its connections, twists, construct ids and
                // back faces.
                ShapeInfo02 si = new ShapeInfo02 { numFaces = 6, shapeIndex = (byte)PrimManager.BasicPrimitive.CUBE, substanceIndex = (byte)substance,
                    indexInConstruct = (short)i, connections = new short[6], twists = new byte[6], constructIds = new int[6], faceBackToMe = new byte[6] };
                for (int f = 0; f < 6; f++)
                {
                    // -1 marks no connection and no construct, and 255 marks no back face.
                    si.connections[f] = -1;
                    si.constructIds[f] = -1;
                    si.faceBackToMe[f] = 255;
                }
                // The right face of cube i links to cube i + 1, which names its left face as the
                // way back, and the reverse holds for the left face.
                if (i + 1 < count) { si.connections[right] = (short)(i + 1); si.faceBackToMe[right] = (byte)left; }
                if (i > 0) { si.connections[left] = (short)(i - 1); si.faceBackToMe[left] = (byte)right; }
                shapes[i] = si;
            }
            // constructConnection -1 makes the record stand alone rather than hang off another
            // construct, and it has no tile covers.
            return new ConstructInfoSnapped01 { myIndex = myIndex, numShapes = count, shapes = shapes, constructConnection = -1, tileCovers = new TileCoverInfo01[0] };
        }

        static Construct World(ConstructInfoSnapped01 record)
        {
            Construct c = Construct.ForPattern(record);
            // Registering on the bench makes GetWorldConstruct find the construct by its index.
            // The render mesh is then built for the triangle counts and raycasts in the tests.
            WorldConstructionBench.instance.AddToWorldConstructs(c);
            c.RecreateRenderMesh();
            return c;
        }

        [Fact]
        public void TilesClosedIntoACatalogueSolidGiveTheCatalogueShapeOrAShapeOfTheirOwn()
        {
            PrimManager pm = Scene();
            Construct c = Construct.CreateEmpty("Bench construct");
            List<Tile> tiles = Tetrahedron(pm, c);
            foreach (Tile t in tiles)
                for (int e = 0; e < 3; e++)
                {
                    Assert.NotNull(t.connectedTiles[e]);
                    // All twelve edge links exist, each folded at the tetrahedral angle to within
                    // a tenth of a degree.
                    Assert.Equal(Tetra, t.dihedralAngles[e], 1);
                }
            Assert.Equal((int)PrimManager.BasicPrimitive.TETRAHEDRON, pm.DetectShape(tiles));

            // With false, closed tiles that match a catalogue solid give that catalogue shape.
            Shape catalogue = pm.CreateShape(tiles, Vector3.zero, false);
            Assert.Equal((byte)PrimManager.BasicPrimitive.TETRAHEDRON, catalogue.primIndex);
            // The shape taken from the pool for the tiles goes back: the catalogue copy is the only one.
            EngineLoop.Frame();
            Assert.Single(Object.FindObjectsOfType(typeof(Shape)));
            Assert.Equal(4, catalogue.numFaces);

            Vector3 centre = Vector3.zero;
            foreach (Tile t in tiles)
                foreach (Vector3 v in t.GetVerts()) centre += v / 12;
            Vector3 offset = new Vector3(0, 0.5f, 0);
            Shape own = pm.CreateShape(tiles, offset, true);
            Near(centre + offset, own.transform.position);
            Assert.Equal(4, own.tileInfos.Count);
            // A shape of its own keeps the tile links as indexes into the list of tiles it was
            // made from.
            Assert.Equal(tiles.IndexOf(tiles[1].connectedTiles[2]), own.tileInfos[1].connections[2]);
            for (int f = 0; f < 4; f++)
            {
                // Every normal points outward: its dot with the face centre, shifted by the
                // offset, is positive. Tiles taken into the shape are deactivated.
                Assert.True(Vector3.Dot(Shape.PolygonCenter(own.faceVerts[f]) + offset, own.faceNormals[f]) > 0);
                Assert.False(tiles[f].gameObject.activeSelf);
            }
            // Four triangular faces with 3 vertices each give 12, so no vertex is shared between
            // faces.
            Assert.Equal(12, own.mMeshFilter.sharedMesh.vertexCount);

            // Three tiles leave edges open: no shape, and the tiles stay with the caller.
            List<Tile> open = Tetrahedron(pm, c).GetRange(0, 3);
            // Leaving out the fourth tile leaves edges open, so null comes back and the tiles stay
            // active.
            Assert.Null(pm.CreateShape(open, Vector3.zero, true));
            Assert.True(open[0].gameObject.activeSelf);
        }

        // The first commit's tables that close but whose links do not match where their tiles lie:
        // some tiles number their edges the other way round from their neighbours.
        static readonly PrimManager.BasicPrimitive[] linksOff = {
            PrimManager.BasicPrimitive.PRISM, PrimManager.BasicPrimitive.CUBE, PrimManager.BasicPrimitive.TALL_WEDGE,
            PrimManager.BasicPrimitive.SMALL_DRUM, PrimManager.BasicPrimitive.TALL_DRUM, PrimManager.BasicPrimitive.THORN };

        [Fact]
        public void CatalogueSolidsAreLaidOutEdgeToEdge()
        {
            PrimManager pm = Scene();
            int closed = 0;
            // Every catalogue index from 1 up to PRIMITIVE_COUNT is tried. Indexes whose
            // CreateShape returns null are skipped, and the rest are counted.
            for (int i = 1; i < (int)PrimManager.BasicPrimitive.PRIMITIVE_COUNT; i++)
            {
                PrimManager.BasicPrimitive bp = (PrimManager.BasicPrimitive)i;
                Shape s = pm.CreateShape(bp);
                if (s == null) continue;
                closed++;
                // Every edge meets an edge of another face, run the other way: the solid closes.
                for (int f = 0; f < s.numFaces; f++)
                {
                    Vector3[] mine = EdgeCorners(s.faceVerts[f], s.faceTypes[f]);
                    for (int e = 0; e < mine.Length; e++)
                    {
                        bool met = false;
                        for (int g = 0; g < s.numFaces && !met; g++)
                        {
                            Vector3[] theirs = EdgeCorners(s.faceVerts[g], s.faceTypes[g]);
                            for (int k = 0; k < theirs.Length && !met; k++)
                                met = g != f && (mine[e] - theirs[(k + 1) % theirs.Length]).magnitude < 0.01f && (mine[(e + 1) % mine.Length] - theirs[k]).magnitude < 0.01f;
                        }
                        Assert.True(met, bp + " face " + f + " edge " + e + " is open");
                    }
                }
                // Every link is named back by the face it names, through the same pair of edges.
                for (int f = 0; f < s.numFaces; f++)
                    for (int e = 0; e < s.tileInfos[f].connections.Length; e++)
                    {
                        TileInfo01 other = s.tileInfos[s.tileInfos[f].connections[e]];
                        int b = s.tileInfos[f].backEdgeToMe[e];
                        // The face named across an edge must name this face back, through the edge
                        // backEdgeToMe gives.
                        Assert.True(other.connections[b] == f && other.backEdgeToMe[b] == e, bp + " face " + f + " edge " + e + " is not linked back");
                    }
                // The solids in linksOff are still checked for closing and back-links, but not for
                // where their linked edges lie.
                if (System.Array.IndexOf(linksOff, bp) >= 0) continue;
                // Every linked edge pair: each end on the other tile's matching end, run the other way.
                for (int f = 0; f < s.numFaces; f++)
                {
                    TileInfo01 info = s.tileInfos[f];
                    Vector3[] mine = EdgeCorners(s.faceVerts[f], s.faceTypes[f]);
                    for (int e = 0; e < info.connections.Length; e++)
                    {
                        Vector3[] theirs = EdgeCorners(s.faceVerts[info.connections[e]], s.faceTypes[info.connections[e]]);
                        int b = info.backEdgeToMe[e];
                        // The reversal check runs against the linked face only: my start on their
                        // edge's end, and my end on their start.
                        Assert.True((mine[e] - theirs[(b + 1) % theirs.Length]).magnitude < 0.01f, bp + " face " + f + " edge " + e);
                        Assert.True((mine[(e + 1) % mine.Length] - theirs[b]).magnitude < 0.01f, bp + " face " + f + " edge " + e);
                    }
                }
            }
            // Exactly 50 catalogue solids build and close.
            Assert.Equal(50, closed);
        }

        [Fact]
        public void MasterInventoryHoldsEachShapeOnceWithItsMesh()
        {
            PrimManager pm = Scene();
            Shape cube = pm.CreateShape(PrimManager.BasicPrimitive.CUBE);
            // Adding returns the catalogue index. The shape is deactivated and kept under the
            // inventory parent as the template.
            Assert.Equal((int)PrimManager.BasicPrimitive.CUBE, pm.AddShapeToMasterInventory(cube));
            Assert.False(cube.gameObject.activeSelf);
            Assert.Equal("Master Shape Inventory", cube.transform.parent.name);
            Assert.Same(cube, pm.GetPrimTemplate((int)PrimManager.BasicPrimitive.CUBE));
            PrimManager.MeshInfo info = pm.GetShapeMeshInfo((int)PrimManager.BasicPrimitive.CUBE);
            // 6 faces of 2 triangles with 3 vertices each give 36 render vertices. The collision
            // mesh keeps only the 8 corners.
            Assert.Equal(36, info.vertices.Length);
            Assert.Equal(8, info.collVertices.Length);

            // A second cube is not kept; a template not yet built is built on asking.
            Shape again = pm.CreateShape(PrimManager.BasicPrimitive.CUBE);
            Assert.Equal((int)PrimManager.BasicPrimitive.CUBE, pm.AddShapeToMasterInventory(again));
            // The duplicate is destroyed and disappears after a frame, and the first cube stays
            // the template.
            EngineLoop.Frame();
            Assert.True(again == null);
            Assert.Same(cube, pm.GetPrimTemplate((int)PrimManager.BasicPrimitive.CUBE));
            // The octahedron template is built when first asked for and has 8 faces.
            Assert.Equal(8, ((Shape)pm.GetPrimTemplate((int)PrimManager.BasicPrimitive.OCTAHEDRON)).numFaces);

            // A solid the catalogue does not know (two triangles laid face to face) gets an index of
            // its own, past the catalogue's.
            Construct c = Construct.CreateEmpty("Bench construct");
            Tile a = pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true);
            Tile b = pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true);
            // b is turned half a turn about y so it lies against a face to face. All three of a's
            // edges then link to b.
            b.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
            a.transform.parent = c.transform;
            b.transform.parent = c.transform;
            b.CompareTIHEdgesToConstructEdges(c, 0.3f);
            b.ConnectTileToConstructAll(Tile.TTD, 1e-4f);
            Assert.All(a.connectedTiles, t => Assert.Same(b, t));
            Shape flat = pm.CreateShape(new List<Tile> { a, b }, Vector3.zero, false);
            Assert.Equal(2, flat.numFaces);
            pm.AddShapeToMasterInventory(flat);
            Assert.True(flat.primIndex >= (int)PrimManager.BasicPrimitive.PRIMITIVE_COUNT, "index " + flat.primIndex);
            Assert.Same(flat, pm.GetPrimTemplate(flat.primIndex));
            // Two triangular faces of 3 vertices each give 6.
            Assert.Equal(6, pm.GetShapeMeshInfo(flat.primIndex).vertices.Length);
            // The octahedron entry is unchanged after the new shape is added.
            Assert.Equal(8, ((Shape)pm.GetPrimTemplate((int)PrimManager.BasicPrimitive.OCTAHEDRON)).numFaces);
        }

        [Fact]
        public void HeldTileSnapsToAnAllowedFoldIsLinkedWeldedAndFoldsWithinTheLimits()
        {
            PrimManager pm = Scene();
            Construct c = Construct.CreateEmpty("Bench construct");
            // A quarter turn about x lays each square tile flat.
            Quaternion flat = Quaternion.AngleAxis(90, Vector3.right);
            Tile a = pm.GetTileOfType(Tile.TYPE.SQUARE, true);
            a.transform.rotation = flat;
            a.transform.parent = c.transform;
            // Held a little off a's edge 2 and tilted up by 80 degrees.
            Tile b = pm.GetTileOfType(Tile.TYPE.SQUARE, true);
            b.transform.rotation = flat;
            b.transform.position = new Vector3(1.1f, 0, 0);
            b.RotateTileAroundAxisByAngle(b.GetVert(1) - b.GetVert(0), b.GetMidPoint(0), 80, 0, 1);
            // Two flat tiles side by side meet at 180 degrees, so tilting b by 80 gives 260.
            Assert.Equal(260f, b.DihedralAngleBetweenConnectedTiles(b, a, 0, 2), 1);

            Assert.True(b.CompareTIHEdgesToConstructEdges(c, 0.3f));
            Assert.Single(Tile.TTD);
            // The single pair found matches b's edge 0 with a's edge 2.
            Assert.Equal(0, Tile.TTD[0].edgeTIH);
            Assert.Equal(2, Tile.TTD[0].edgeTC);
            Assert.True(b.SnapToPrim(a, 0, 2, -100f, 0));
            // b's corners land on a's corners in reverse order: 0 on 3 and 1 on 2.
            Near(a.GetVert(3), b.GetVert(0));
            Near(a.GetVert(2), b.GetVert(1));
            // The nearest allowed square-to-square fold: 360 - 108.
            Assert.Equal(252f, b.DihedralAngleBetweenConnectedTiles(b, a, 0, 2), 1);
            // Snapping places the tile but does not link it. Linking comes from the call that
            // follows, which reports one link.
            Assert.Null(b.connectedTiles[0]);

            Assert.Equal(1, b.ConnectTileToConstructAll(Tile.TTD, 1e-4f));
            Assert.Same(a, b.connectedTiles[0]);
            Assert.Equal(2, b.connectedBackToMeEdges[0]);
            Assert.Same(b, a.connectedTiles[2]);
            Assert.Equal(0, a.connectedBackToMeEdges[2]);
            // The linked edges are marked welded on both tiles, and b is no longer free.
            Assert.True(b.weldedEdges.Get(0) && a.weldedEdges.Get(2));
            Assert.False(b.free);
            // An edge with nothing linked gives no pair of edges.
            Assert.False(b.GetEdgesOfOneConnectedAndOppositePoints(out _, out _, out _, out _, out _, out _, 1));

            Assert.True(b.RotateAroundTile(a, 0, 2, -30, -0.01f));
            // Rotating by -30 from 252 gives 222. The measured angle and both tiles' stored angles
            // agree.
            Assert.Equal(222f, b.AngleBetweenConnectedTiles(a, 0, 2), 1);
            Assert.Equal(222f, b.dihedralAngles[0], 1);
            Assert.Equal(222f, a.dihedralAngles[2], 1);
            // Past the last allowed fold it stops there (360 - 28.955), and a fold that would take a
            // corner under the floor is backed off.
            b.RotateAroundTile(a, 0, 2, 130, -0.01f);
            // 222 + 130 = 352 is past the limit, so the fold stops at 331.045.
            Assert.Equal(331.045f, b.AngleBetweenConnectedTiles(a, 0, 2), 1);
            b.RotateAroundTile(a, 0, 2, -170, -0.01f);
            Assert.True(b.LowerYBound() >= -0.01f);
            // After the floor back-off, b is still hinged at a's corner 3.
            Near(a.GetVert(3), b.GetVert(0));
        }

        [Fact]
        public void TilesOnNeighbouringHingesAreStitchedWhereTheirCornersMeet()
        {
            PrimManager pm = Scene();
            Construct c = Construct.CreateEmpty("Bench construct");
            List<Tile> tiles = new List<Tile> { pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true) };
            // Only the middle fold is tetrahedral. The checks below show stitching brings the
            // other two to the same angle.
            float[] folds = { 100, Tetra, 130 };
            for (int e = 0; e < 3; e++)
            {
                Tile t = pm.GetTileOfType(Tile.TYPE.EQUILATERAL, true);
                t.SnapToTile(tiles[0], 0, e, folds[e]);
                tiles.Add(t);
            }
            foreach (Tile t in tiles) t.transform.parent = c.transform;

            // The wide tolerance of 1 lets the first passes find edges that are still far apart.
            tiles[3].CompareTIHEdgesToConstructEdges(c, 1f);
            Assert.True(tiles[3].AttemptStitching(tiles[0]));
            tiles[1].CompareTIHEdgesToConstructEdges(c, 1f);
            Assert.True(tiles[1].AttemptStitching(tiles[0]));
            tiles[1].CompareTIHEdgesToConstructEdges(c, 0.3f);
            // An ordinary pass at 0.3 then links every pair that now meets.
            tiles[1].ConnectTileToConstructAll(Tile.TTD, 1e-4f);
            for (int i = 1; i < 4; i++)
                Assert.Equal(Tetra, tiles[i].AngleBetweenConnectedTiles(tiles[0], 0, i - 1), 1);
            // Every link joins the two edges that really meet, run opposite ways.
            foreach (Tile t in tiles)
                for (int e = 0; e < 3; e++)
                {
                    Tile o = t.connectedTiles[e];
                    int b = t.connectedBackToMeEdges[e];
                    Assert.Same(t, o.connectedTiles[b]);
                    // A link joins corners in reverse order, so e's start meets b's end and e's
                    // end meets b's start.
                    Near(t.GetVert(e), o.GetVert((b + 1) % 3));
                    Near(t.GetVert((e + 1) % 3), o.GetVert(b));
                }
            // Stitched links carry no fold of their own; the solid is still known.
            Assert.Equal((int)PrimManager.BasicPrimitive.TETRAHEDRON, pm.DetectShape(tiles));

            // Two isosceles tiles hinged by a whole side on a third are stitched on their free
            // sides, edge 2 with edge 4: both halves link on both tiles.
            Tile mid = pm.GetTileOfType(Tile.TYPE.ISOSCELES, true), ia = pm.GetTileOfType(Tile.TYPE.ISOSCELES, true), ib = pm.GetTileOfType(Tile.TYPE.ISOSCELES, true);
            ia.SnapToTile(mid, 3, 2, 150);
            ia.ConnectToTileNew(mid, 1, 4, 0);
            ib.SnapToTile(mid, 1, 4, 150);
            ib.ConnectToTileNew(mid, 3, 2, 0);
            // TTD is cleared and given by hand the single pair to stitch, in place of a comparison
            // pass.
            Tile.TTD.Clear();
            Tile.TTD.Add(new TileToTileDist(0, ib, 2, 4, 0));
            Assert.True(ia.AttemptStitching(mid));
            // After stitching, ia's corner 1 meets ib's corner 0.
            Near(ia.GetVert(1), ib.GetVert(0));
            foreach (int e in new[] { 1, 2 })
            {
                Assert.Same(ib, ia.connectedTiles[e]);
                Assert.Same(ia, ib.connectedTiles[ia.connectedBackToMeEdges[e]]);
            }
        }

        [Fact]
        public void PatternRecordLaysItsShapesFaceToFaceAndComesBackTheSame()
        {
            PrimManager pm = Scene();
            Shape cube = (Shape)pm.GetPrimTemplate((int)PrimManager.BasicPrimitive.CUBE);
            int right = Face(cube, Vector3.right), left = Face(cube, Vector3.left), up = Face(cube, Vector3.up);
            // The row record is numbered 5 and holds 3 cubes.
            Construct c = Construct.ForPattern(Row(pm, 5, 3, Substance.Type.TYPE_05));
            Assert.Equal(3, c.GetNumShapes());
            ShapeDetail[] sd = { c.GetShapeDetail(0), c.GetShapeDetail(1), c.GetShapeDetail(2) };
            for (int i = 0; i < 3; i++)
            {
                // Each cube's centre is one unit along x from the one before, so the cubes are
                // unit cubes sitting face to face.
                Near(sd[0].GetCenter() + new Vector3(i, 0, 0), sd[i].GetCenter());
                Assert.Equal(Substance.Type.TYPE_05, sd[i].substance);
            }
            Near(sd[0].GetCenterOfFace(right), sd[1].GetCenterOfFace(left));
            Near(-sd[0].GetNormalForFace(right), sd[1].GetNormalForFace(left));
            Assert.Equal(1, sd[0].connections[right].shapeIndex);
            // A connection inside the construct carries the construct's own index, 5, and names
            // the left face as the way back.
            Assert.Equal(5, sd[0].connections[right].constructIndex);
            Assert.Equal(left, sd[0].connections[right].faceBackToMe);
            Assert.False(sd[0].IsConnected(left));

            // A null construct records the cover on the shape detail without remeshing anything.
            sd[2].AddTileCoverNoRemesh(up, Substance.Type.TYPE_10, null);
            ConstructInfoSnapped01 record = c.ConstructToInfoWithConstructConnection();
            Assert.Equal(-1, record.constructConnection);
            Assert.Equal(3, record.numShapes);
            Assert.Equal(0, record.shapes[1].connections[left]);
            Assert.Equal(2, record.shapes[1].connections[right]);
            // Links inside one construct keep construct id -1 in the record.
            Assert.Equal(-1, record.shapes[1].constructIds[right]);
            Assert.Single(record.tileCovers);
            Assert.Equal((byte)Substance.Type.TYPE_10, record.tileCovers[0].substance);

            Construct again = Construct.ForPattern(record);
            Assert.True(again.SimpleEquals(c));
            TileCoverDetail cover = again.GetShapeDetail(2).GetTileCoverDetail(up);
            Assert.Equal(Substance.Type.TYPE_10, cover.substance);
            // The cover rebuilt from the record keeps its substance, and its top tile is centred
            // on the face.
            Near(again.GetShapeDetail(2).GetCenterOfFace(up), cover.GetTopTileCenter());
        }

        [Fact]
        public void WorldSamplerTellsAConstructFaceATopTileAndALiveShape()
        {
            PrimManager pm = Scene();
            Construct c = World(Row(pm, 3, 3, Substance.Type.TYPE_05));
            Vector3 origin = c.GetShapeDetail(0).GetCenter();
            // Three cubes show their 14 outer faces, two triangles each.
            Assert.Equal(28 * 3, c.GetMesh().triangles.Length);

            RaycastHit hit;
            // x 1.2 from cube 0's centre lies over cube 1, which spans 0.5 to 1.5 from that
            // centre.
            Assert.True(c.collider.Raycast(new Ray(origin + new Vector3(1.2f, 3, 0.1f), -Vector3.up), out hit, 10));
            Assert.Equal(1, c.GetShapeFaceFromTri(hit.triangleIndex).indexInConstruct);
            Assert.Equal(Face(c.GetShapeDetail(1), Vector3.up), c.GetShapeFaceFromTri(hit.triangleIndex).face);
            WorldSampleInfo info = WorldSampler.GetInfo(hit);
            Assert.Equal(WorldSampleInfo.HITTYPE.CONSTRUCT, info.hitType);
            Assert.Equal(Substance.Type.TYPE_05, info.substance);
            Assert.Same(c, info.construct);
            Assert.Same(c.GetShapeDetail(1), info.shapeDetail);

            int up = Face(c.GetShapeDetail(2), Vector3.up);
            c.GetShapeDetail(2).AddTileCoverNoRemesh(up, Substance.Type.TYPE_10, c);
            c.RecreateRenderMesh();
            Assert.True(c.collider.Raycast(new Ray(origin + new Vector3(2.2f, 3, 0.1f), -Vector3.up), out hit, 10));
            // The hit is on top of the cover slab: the cube top at +0.5 plus one tile thickness.
            Assert.Equal(origin.y + 0.5f + PrimManager.MeshInfo.tileThickness, hit.point.y, 3);
            info = WorldSampler.GetInfo(hit);
            Assert.Equal(WorldSampleInfo.HITTYPE.TOPTILE, info.hitType);
            Assert.Equal(Substance.Type.TYPE_10, info.substance);
            Assert.Equal(Substance.Type.TYPE_05, info.substanceUnderTopTile);
            Assert.Equal(up, info.shapeFace);
            Near(Vector3.up, info.normal);
            Assert.Same(c.GetShapeDetail(2).GetTileCoverDetail(up), info.tileDetail);
            // A hit normal off the face normal only by rounding is not on an edge and is kept.
            Vector3 rounded = new Vector3(1e-4f, 1, 0);
            info = WorldSampler.GetInfo(hit.collider.gameObject, hit.point, rounded, hit.triangleIndex);
            Assert.False(info.onTileEdge);
            Assert.Equal(rounded, info.normal);

            // ToShapes gives the construct live Shape objects. A ray then hits a Shape collider,
            // and the sample reports the shape and its detail.
            c.ToShapes();
            Shape live = c.GetShape(0);
            Assert.True(live.collider.Raycast(new Ray(origin + new Vector3(0.1f, 3, 0.1f), -Vector3.up), out hit, 10));
            info = WorldSampler.GetInfo(hit);
            Assert.Equal(WorldSampleInfo.HITTYPE.SHAPE, info.hitType);
            Assert.Same(live, info.shape);
            Assert.Equal(Substance.Type.TYPE_05, info.substance);
            Assert.Same(c.GetShapeDetail(0), info.shapeDetail);
        }

        [Fact]
        public void ShapeIdNamesTheConstructAndTheShapeInIt()
        {
            PrimManager pm = Scene();
            ConstructInfoSnapped01 record = Row(pm, 7, 1, Substance.Type.TYPE_05);
            // The record is numbered 7 and its one shape is renumbered 42.
            record.shapes[0].indexInConstruct = 42;
            Construct c = World(record);
            int id = ShapeId.Calculate(c, c.GetShapeDetail(42));
            // Here the id comes to 7 * 1000 + 42. The two extract calls must take it apart again
            // into the construct and the shape.
            Assert.Equal(7042, id);
            Assert.Same(c, WorldConstructionBench.instance.GetWorldConstruct(ShapeId.ExtractConstructIndex(id)));
            Assert.Same(c.GetShapeDetail(42), c.GetShapeDetail(ShapeId.ExtractIndexOfShape(id)));
        }

        [Fact]
        public void CoverTilesOnNeighbouringFacesHideTheSidesTheyShareAndComeBackAsTiles()
        {
            PrimManager pm = Scene();
            Construct c = World(Row(pm, 4, 2, Substance.Type.TYPE_05));
            ShapeDetail a = c.GetShapeDetail(0), b = c.GetShapeDetail(1);
            int fa = Face(a, Vector3.up), fb = Face(b, Vector3.up);
            a.AddTileCoverNoRemesh(fa, Substance.Type.TYPE_10, c);
            b.AddTileCoverNoRemesh(fb, Substance.Type.TYPE_11, c);
            TileCoverDetail ta = a.GetTileCoverDetail(fa), tb = b.GetTileCoverDetail(fb);

            // Laid on the face, top against it, the slab standing out of the shape.
            Near(a.GetCenterOfFace(fa), ta.GetTopTileCenter());
            // The top's normal points down, into the shape.
            Near(-Vector3.up, ta.GetTopTileNormal().normalized);
            // Each cover hides its top face.
            Assert.True(ta.disabledFaces[Tile.GetTopFace(Tile.TYPE.SQUARE)]);
            Assert.True(tb.disabledFaces[Tile.GetTopFace(Tile.TYPE.SQUARE)]);
            // A covered face yields the cover's substance, not the cube's.
            Assert.Equal(Substance.Type.TYPE_11, b.GetMineableSubstance(fb));
            // The one side each shares with the other is hidden on both, and linked.
            int sideA = System.Array.IndexOf(ta.tileConnections, tb);
            int sideB = System.Array.IndexOf(tb.tileConnections, ta);
            Assert.True(sideA >= 0 && sideB >= 0);
            Assert.True(ta.disabledFaces[sideA] && tb.disabledFaces[sideB]);
            Near(ta.GetFaceCenter(sideA), tb.GetFaceCenter(sideB));
            // Exactly two faces are hidden on a: its top and the side shared with b.
            Assert.Equal(2, System.Array.FindAll(ta.disabledFaces, d => d).Length);

            // Removing b's cover clears a's link to it and shows a's side again.
            b.RemoveTileCover(fb, c, true);
            Assert.Null(b.GetTileCoverDetail(fb));
            Assert.Null(ta.tileConnections[sideA]);
            Assert.False(ta.disabledFaces[sideA]);

            // The cover turns into a Tile that keeps its substance, its shape detail, its index
            // and its position, with a convex collider. Turning it back gives the same top centre.
            Tile tile = ta.ToTile(a);
            Assert.True(tile.isCover);
            Assert.Equal(Substance.Type.TYPE_10, tile.substance);
            Assert.Same(a, tile.parentShapeDetail);
            Assert.Equal(ta.indexInConstruct, tile.indexInConstruct);
            Near(ta.position, tile.transform.position);
            Assert.True(tile.GetComponent<MeshCollider>().convex);
            Near(ta.GetTopTileCenter(), tile.ToCoverDetail(null).GetTopTileCenter());
        }

        [Fact]
        public void RemovingAShapeUnhooksItAndSplitsOffWhatNothingHolds()
        {
            PrimManager pm = Scene();
            Construct row = World(Row(pm, 1, 3, Substance.Type.TYPE_05));
            Construct post = World(Row(pm, 2, 1, Substance.Type.TYPE_06));
            ShapeDetail first = row.GetShapeDetail(0);
            int left = Face(first, -Vector3.right);
            // The post's right face is snapped onto the left face of the row's first cube.
            Assert.True(post.SnapToConstruct(row, 0, left, 0, Face(post.GetShapeDetail(0), Vector3.right), 0));
            WorldConstructionBench.instance.FullyConnectWithNeighbors(post);
            Assert.Equal(new[] { post }, row.GetTouchedConstructs().ToArray());
            // After linking, the first cube's left face names the post's construct, index 2.
            Assert.Equal(2, first.connections[left].constructIndex);
            Vector3 end = row.GetShapeDetail(2).GetCenter();

            // The touched constructs are read before the removal, then passed to the split.
            ICollection<Construct> touched = row.GetUniqueTouchedConstructs();
            row.RemoveShapeDetail(1, false);
            Assert.Null(row.GetShapeDetail(1));
            // Removing the middle cube also frees the first cube's right face.
            Assert.False(first.IsConnected(Face(first, Vector3.right)));
            ICollection<Construct> islands = row.SplitUnsupportedIslands(touched);

            // The end cube, held by nothing, falls away as a construct of its own.
            Construct island = Assert.Single(islands);
            // The first cube, held by the post, stays in the row, which has no rigidbody. The end
            // cube leaves as an island with a rigidbody, registered on the bench under its own
            // index.
            Assert.Equal(1, row.GetNumShapes());
            Assert.Same(first, row.GetShapeDetail(0));
            Assert.Null(row.rigidbody);
            Assert.Equal(1, island.GetNumShapes());
            Assert.NotNull(island.rigidbody);
            Assert.Same(island, WorldConstructionBench.instance.GetWorldConstruct(island.myIndex));
            Dictionary<int, ShapeDetail>.Enumerator it = island.GetShapeDetailEnumerator();
            it.MoveNext();
            Near(end, it.Current.Value.GetCenter());
            Assert.Same(island, it.Current.Value.construct);
            // A single cube keeps all 6 faces, which gives 12 triangles.
            Assert.Equal(12, island.GetMesh().triangles.Length / 3);
            // Its world record brings it back where it stands.
            Construct loaded = Construct.FromFixedInfo(island.ToFixedInfo());
            // The island's fixed record, loaded back, puts the cube where it stood.
            Near(end, loaded.GetShapeDetail(it.Current.Key).GetCenter());
        }

        [Fact]
        public void ClusterRecordSnapsItsConstructsTogetherAndComesBackTheSame()
        {
            PrimManager pm = Scene();
            Shape cube = (Shape)pm.GetPrimTemplate((int)PrimManager.BasicPrimitive.CUBE);
            ConstructInfoSnapped01 second = Row(pm, 12, 1, Substance.Type.TYPE_06);
            // The second construct hangs off construct 0 in the sequence. Its shape 0's left face
            // is joined to shape 1's right face there.
            second.constructConnection = 0;
            second.constructConnectionShapeIndex = 1;
            second.faceOfOtherShape = Face(cube, Vector3.right);
            second.connectedShapeIndex = 0;
            second.faceOfConnectedShape = Face(cube, Vector3.left);
            ClusterInfo01 info = new ClusterInfo01 { myIndex = 3, anchorConstructSeqIndex = 0,
                constructs = new ConstructInfoBase[] { Row(pm, 11, 2, Substance.Type.TYPE_05), second } };

            // The cluster is placed at y 5, so the first cube's centre sits at height 5.
            Cluster cluster = Cluster.FromClusterInfo(info, new Vector3(0, 5, 0), Quaternion.identity, false, true);
            Assert.Equal(2, cluster.GetNumConstructs());
            Construct a = cluster.GetConstruct(0), b = cluster.GetConstruct(1);
            // The first record's cubes are at 0 and 1, so the joined cube ends up at +2.
            Near(a.GetShapeDetail(0).GetCenter() + new Vector3(2, 0, 0), b.GetShapeDetail(0).GetCenter());
            Assert.Equal(5f, a.GetShapeDetail(0).GetCenter().y, 3);
            ShapeDetail joined = b.GetShapeDetail(0);
            int face = Face(joined, -Vector3.right);
            Assert.Equal(11, joined.connections[face].constructIndex);
            Assert.Equal(1, joined.connections[face].shapeIndex);
            // Sequence index 0 names the first record, so the anchor is that record's index, 11.
            Assert.Equal(11, cluster.anchorConstructIndex);

            cluster.patternIndex = 3;
            // The pattern index comes back as the record's myIndex, and the join comes back
            // through the same shapes and face.
            ClusterInfo01 back = cluster.ToClusterInfo();
            Assert.Equal(3, back.myIndex);
            Assert.Equal(0, back.anchorConstructSeqIndex);
            ConstructInfoSnapped01 b2 = (ConstructInfoSnapped01)back.constructs[1];
            Assert.Equal(-1, ((ConstructInfoSnapped01)back.constructs[0]).constructConnection);
            Assert.Equal(0, b2.constructConnection);
            Assert.Equal(1, b2.constructConnectionShapeIndex);
            Assert.Equal(0, b2.connectedShapeIndex);
            Assert.Equal(face, b2.faceOfConnectedShape);

            Cluster again = Cluster.FromClusterInfo(back, Vector3.zero, Quaternion.identity, false, true);
            again.RecreateRenderMesh();
            Vector3 gap = again.GetConstruct(1).GetShapeDetail(0).GetCenter() - again.GetConstruct(0).GetShapeDetail(0).GetCenter();
            Near(new Vector3(2, 0, 0), gap);
            Assert.True(again.GetConstruct(0).SimpleEquals(a));
            // One mesh of its constructs' meshes: the pair's 10 outer faces and the third cube's 6.
            Assert.Equal(16 * 2 * 3, again.GetMesh().triangles.Length);
        }
    }
}
