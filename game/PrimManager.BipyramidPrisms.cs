/*
 * Builds closed solids from fixed face-adjacency tables. Each table is an array of TileInfo01
 * records, one per face, giving a type, one angle per edge, the neighbouring face for each edge
 * and, in backEdgeToMe, which edge of that neighbour points back. The twenty-four-face builder
 * converts its table through Shape.BuildTileListFromTileInfos into the shared tiles list, calls
 * CreateShape, tags the result and empties the list. The three prism builders pass static tables
 * and a BasicPrimitive id to BuildCatalogueShape. In each table, if face a edge e names face b
 * with back edge f, then face b edge f names a with back edge e, and both edges carry the same
 * angle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates prims from connection data
/// </summary>
public partial class PrimManager : MonoBehaviour {

	/// <summary>
	/// Builds the shape inline instead of through a static table. The faces go into the shared
	/// tiles list and become a Shape. The Shape is tagged with its primitive id, and the list is
	/// emptied before returning.
	/// </summary>
	public Shape CreateTallDodecaBipyramid(){
		// Indices 0 to 11 form one ring of twelve five-edge faces and 12 to 23 a second ring. Each
		// face's edge 0 crosses to the other ring, while its edges 1 to 4 stay within its own
		// ring.
		TileInfo01[] prim = new TileInfo01[24];
						prim[0] = new TileInfo01 ();
						// Type 1 goes with the five entries in each array below; in this file type
						// 0 always has three edges, type 1 five and type 2 four.
						prim[0].type = 1;
						// Angle k belongs to edge k. Edge 0 carries 31.00818, as does edge 0 of
						// the face it meets across the rings. Edges 1 to 4 carry 172.0658,
						// matching the neighbour edges they join.
						prim [0].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						// Edges 1 and 2 both name the next face in the ring and edges 3 and 4 the
						// previous one, so neighbours share two edges. Face 0's previous neighbour
						// is face 11, which closes the ring of twelve.
						prim [0].connections = new int[] { 12, 1, 1, 11, 11 };
						// Edge e meets edge backEdgeToMe[e] of its neighbour. Here edge 1 meets
						// the next face's edge 4 and edge 2 its edge 3, and that face lists this
						// one back through edges 4 and 3 with back edges 1 and 2.
						prim[0].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[1] = new TileInfo01 ();
						prim[1].type = 1;
						prim [1].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						// Face 1 pairs across with face 23, not 13. Face i below 12 meets face 12
						// + (12 - i) % 12, so 0 meets 12, 1 meets 23 and 11 meets 13.
						prim [1].connections = new int[] { 23, 2, 2, 0, 0 };
						prim[1].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[2] = new TileInfo01 ();
						prim[2].type = 1;
						prim [2].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [2].connections = new int[] { 22, 3, 3, 1, 1 };
						prim[2].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[3] = new TileInfo01 ();
						prim[3].type = 1;
						prim [3].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [3].connections = new int[] { 21, 4, 4, 2, 2 };
						prim[3].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[4] = new TileInfo01 ();
						prim[4].type = 1;
						prim [4].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [4].connections = new int[] { 20, 5, 5, 3, 3 };
						prim[4].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[5] = new TileInfo01 ();
						prim[5].type = 1;
						prim [5].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [5].connections = new int[] { 19, 6, 6, 4, 4 };
						prim[5].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[6] = new TileInfo01 ();
						prim[6].type = 1;
						prim [6].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [6].connections = new int[] { 18, 7, 7, 5, 5 };
						prim[6].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[7] = new TileInfo01 ();
						prim[7].type = 1;
						prim [7].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [7].connections = new int[] { 17, 8, 8, 6, 6 };
						prim[7].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[8] = new TileInfo01 ();
						prim[8].type = 1;
						prim [8].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [8].connections = new int[] { 16, 9, 9, 7, 7 };
						prim[8].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[9] = new TileInfo01 ();
						prim[9].type = 1;
						prim [9].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [9].connections = new int[] { 15, 10, 10, 8, 8 };
						prim[9].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[10] = new TileInfo01 ();
						prim[10].type = 1;
						prim [10].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [10].connections = new int[] { 14, 11, 11, 9, 9 };
						prim[10].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[11] = new TileInfo01 ();
						prim[11].type = 1;
						prim [11].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [11].connections = new int[] { 13, 0, 0, 10, 10 };
						prim[11].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[12] = new TileInfo01 ();
						prim[12].type = 1;
						prim [12].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						// The second ring uses the same pattern, edges 1 and 2 to the next index
						// and 3 and 4 to the previous, with 23 wrapping back to 12. Only the
						// pairing across edge 0 runs in reverse order.
						prim [12].connections = new int[] { 0, 13, 13, 23, 23 };
						prim[12].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[13] = new TileInfo01 ();
						prim[13].type = 1;
						prim [13].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [13].connections = new int[] { 11, 14, 14, 12, 12 };
						prim[13].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[14] = new TileInfo01 ();
						prim[14].type = 1;
						prim [14].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [14].connections = new int[] { 10, 15, 15, 13, 13 };
						prim[14].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[15] = new TileInfo01 ();
						prim[15].type = 1;
						prim [15].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [15].connections = new int[] { 9, 16, 16, 14, 14 };
						prim[15].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[16] = new TileInfo01 ();
						prim[16].type = 1;
						prim [16].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [16].connections = new int[] { 8, 17, 17, 15, 15 };
						prim[16].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[17] = new TileInfo01 ();
						prim[17].type = 1;
						prim [17].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [17].connections = new int[] { 7, 18, 18, 16, 16 };
						prim[17].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[18] = new TileInfo01 ();
						prim[18].type = 1;
						prim [18].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [18].connections = new int[] { 6, 19, 19, 17, 17 };
						prim[18].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[19] = new TileInfo01 ();
						prim[19].type = 1;
						prim [19].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [19].connections = new int[] { 5, 20, 20, 18, 18 };
						prim[19].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[20] = new TileInfo01 ();
						prim[20].type = 1;
						prim [20].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [20].connections = new int[] { 4, 21, 21, 19, 19 };
						prim[20].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[21] = new TileInfo01 ();
						prim[21].type = 1;
						prim [21].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [21].connections = new int[] { 3, 22, 22, 20, 20 };
						prim[21].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[22] = new TileInfo01 ();
						prim[22].type = 1;
						prim [22].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [22].connections = new int[] { 2, 23, 23, 21, 21 };
						prim[22].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

						prim[23] = new TileInfo01 ();
						prim[23].type = 1;
						prim [23].angles = new float[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f };
						prim [23].connections = new int[] { 1, 12, 12, 22, 22 };
						prim[23].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

// AddRange appends the converted tiles to the shared tiles field, so anything already left in that
// list would be built into this shape too.
tiles.AddRange (Shape.BuildTileListFromTileInfos (prim));

		Shape shape = CreateShape (tiles, Vector3.zero, true);
		// The enum value is narrowed to a byte, so the BasicPrimitive value used here has to fit
		// in 0 to 255.
		shape.primIndex = (byte)BasicPrimitive.TALL_DODECA_BIPYRAMID;

		// Emptying the shared list after CreateShape keeps these faces from being appended again
		// to the next shape built through it.
		tiles.Clear ();
		return shape;
				}

	/// <summary>
	/// Hands the fifteen-face table and its primitive id to BuildCatalogueShape, which produces the
	/// returned Shape.
	/// </summary>
	public Shape CreatePentBipyramidPrism(){
		return BuildCatalogueShape(PentBipyramidPrismTable(), BasicPrimitive.PENT_BIPYRAMID_PRISM);
	}

	/// <summary>
	/// Faces 0 to 4 are three-edge top faces, 5 to 9 three-edge bottom faces and 10 to 14 four-edge
	/// side faces, so the table holds 5 + 5 + 5 = 15 records.
	/// </summary>
	static TileInfo01[] PentBipyramidPrismTable(){
		TileInfo01[] prim = new TileInfo01[15];

						prim[0] = new TileInfo01 ();
						prim[0].type = 0;
						// Edge 0 of top face i meets edge 0 of side face 10 + i at 127.377365.
						// Edges 1 and 2 meet the neighbouring top faces at 138.1897.
						prim[0].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						// Edge 1 names face i + 1 and edge 2 face i - 1, wrapping round five. With
						// backEdgeToMe {0, 2, 1}, the next face reaches back through its edge 2
						// and the previous one through its edge 1.
						prim[0].connections = new int[] { 10, 1, 4 };
						prim[0].backEdgeToMe = new int[] { 0, 2, 1 };

						prim[1] = new TileInfo01 ();
						prim[1].type = 0;
						prim[1].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						prim[1].connections = new int[] { 11, 2, 0 };
						prim[1].backEdgeToMe = new int[] { 0, 2, 1 };

						prim[2] = new TileInfo01 ();
						prim[2].type = 0;
						prim[2].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						prim[2].connections = new int[] { 12, 3, 1 };
						prim[2].backEdgeToMe = new int[] { 0, 2, 1 };

						prim[3] = new TileInfo01 ();
						prim[3].type = 0;
						prim[3].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						prim[3].connections = new int[] { 13, 4, 2 };
						prim[3].backEdgeToMe = new int[] { 0, 2, 1 };

						prim[4] = new TileInfo01 ();
						prim[4].type = 0;
						prim[4].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						prim[4].connections = new int[] { 14, 0, 3 };
						// Face 4 closes the top ring: its edge 1 goes to face 0 and its side face
						// is 14.
						prim[4].backEdgeToMe = new int[] { 0, 2, 1 };

						prim[5] = new TileInfo01 ();
						prim[5].type = 0;
						prim[5].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						// The bottom ring runs the other way round the band. Face 5 sits under
						// side face 10, but face 6 sits under 14, 7 under 13, 8 under 12 and 9
						// under 11.
						prim[5].connections = new int[] { 10, 6, 9 };
						// The leading 2 is there because edge 0 of a bottom face meets edge 2 of
						// its side face. Edges 1 and 2 still meet the neighbours' edges 2 and 1.
						prim[5].backEdgeToMe = new int[] {  2,  2,1 };

						prim[6] = new TileInfo01 ();
						prim[6].type = 0;
						prim[6].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						prim[6].connections = new int[] { 14, 7, 5 };
						prim[6].backEdgeToMe = new int[] {  2,  2,1 };

						prim[7] = new TileInfo01 ();
						prim[7].type = 0;
						prim[7].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						prim[7].connections = new int[] { 13, 8, 6 };
						prim[7].backEdgeToMe = new int[] {  2,  2,1 };

						prim[8] = new TileInfo01 ();
						prim[8].type = 0;
						prim[8].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						prim[8].connections = new int[] { 12, 9, 7 };
						prim[8].backEdgeToMe = new int[] {  2,  2,1 };

						prim[9] = new TileInfo01 ();
						prim[9].type = 0;
						prim[9].angles = new float[] { 127.377365f, 138.1897f, 138.1897f };
						prim[9].connections = new int[] { 11, 5, 8 };
						prim[9].backEdgeToMe = new int[] {  2,  2,1 };
	
						prim[10] = new TileInfo01 ();
						prim[10].type = 2;
						// Quad edge 0 meets a top face and edge 2 a bottom face. Edges 1 and 3
						// meet the neighbouring quads' edges 3 and 1, e.g. quad 10 edge 1 to quad
						// 14 edge 3. 108 is 180 - 360/5, with five quads in the band. 127.377365 is the
						// same value as angle 0 of the three-edge faces.
						prim[10].angles = new float[] { 127.377365f, 108, 127.377365f, 108 };
						// Side face 10 + i has edge 0 on top face i, edge 1 on side face 10 + (i -
						// 1) mod 5, edge 2 on its bottom face and edge 3 on side face 10 + (i + 1)
						// mod 5. For face 10 that gives 0, 14, 5 and 11.
						prim[10].connections = new int[] { 0, 14, 5, 11 };
						// Edges 0 and 2 both get back edge 0, because top and bottom faces each
						// touch their side face with their own edge 0.
						prim[10].backEdgeToMe = new int[] {0,  3, 0, 1};

						prim[11] = new TileInfo01 ();
						prim[11].type = 2;
						prim[11].angles = new float[] { 127.377365f, 108, 127.377365f, 108 };
						// Face 11 lies between side faces 10 and 12 and above bottom face 9,
						// following the reversed bottom ring.
						prim[11].connections = new int[] { 1, 10, 9, 12 };
						prim[11].backEdgeToMe = new int[] {  0,  3, 0, 1};

						prim[12] = new TileInfo01 ();
						prim[12].type = 2;
						prim[12].angles = new float[] { 127.377365f, 108, 127.377365f, 108 };
						prim[12].connections = new int[] { 2, 11, 8, 13 };
						prim[12].backEdgeToMe = new int[] {  0,  3, 0, 1};

						prim[13] = new TileInfo01 ();
						prim[13].type = 2;
						prim[13].angles = new float[] { 127.377365f, 108, 127.377365f, 108 };
						prim[13].connections = new int[] { 3, 12, 7, 14 };
						prim[13].backEdgeToMe = new int[] {  0,  3, 0, 1};

						prim[14] = new TileInfo01 ();
						prim[14].type = 2;
						prim[14].angles = new float[] { 127.377365f, 108, 127.377365f, 108 };
						prim[14].connections = new int[] { 4, 13, 6, 10 };
						prim[14].backEdgeToMe = new int[] {  0,  3, 0, 1};


		// All 15 slots are set above; any index left unset would stay null in the returned array.
		return prim;
				}

	/// <summary>
	/// Same route as CreatePentBipyramidPrism, but with a table whose cap faces have five edges.
	/// </summary>
	public Shape CreateTallPentBipyramidPrism(){
		return BuildCatalogueShape(TallPentBipyramidPrismTable(), BasicPrimitive.TALL_PENT_BIPYRAMID_PRISM);
	}

	/// <summary>
	/// Same layout as the three-edge prism table: top faces 0 to 4, bottom faces 5 to 9 in reverse
	/// order round the band, and side quads 10 to 14. Here the cap faces have five edges, and
	/// neighbouring caps share two edges.
	/// </summary>
	static TileInfo01[] TallPentBipyramidPrismTable(){
TileInfo01[] prim = new TileInfo01[15];
prim[0] = new TileInfo01 ();
prim[0].type = 1;
// Edge 0 carries 159.18326 to match the quad edge it meets, and edges 1 to 4 carry 113.3461 to
// match the neighbouring cap edges.
prim [0].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
// Edges 1 and 2 go to face i + 1, meeting its edges 4 and 3. Edges 3 and 4 go to face i - 1,
// meeting its edges 2 and 1. Face 0's previous neighbour is face 4.
prim [0].connections = new int[] { 10, 1, 1, 4, 4 };
prim[0].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[1] = new TileInfo01 ();
prim[1].type = 1;
prim [1].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
prim [1].connections = new int[] { 11, 2, 2, 0, 0 };
prim[1].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[2] = new TileInfo01 ();
prim[2].type = 1;
prim [2].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
prim [2].connections = new int[] { 12, 3, 3, 1, 1 };
prim[2].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[3] = new TileInfo01 ();
prim[3].type = 1;
prim [3].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
prim [3].connections = new int[] { 13, 4, 4, 2, 2 };
prim[3].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[4] = new TileInfo01 ();
prim[4].type = 1;
prim [4].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
prim [4].connections = new int[] { 14, 0, 0, 3, 3 };
prim[4].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[5] = new TileInfo01 ();
prim[5].type = 1;
prim [5].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
prim [5].connections = new int[] { 10, 6, 6, 9, 9 };
// The leading 2 sends edge 0 to edge 2 of side quad 10. Edges 1 to 4 pair with the neighbours
// exactly as on the top ring.
prim[5].backEdgeToMe = new int[] {  2,  4,3,2,1 };

prim[6] = new TileInfo01 ();
prim[6].type = 1;
prim [6].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
prim [6].connections = new int[] { 14, 7, 7, 5, 5 };
prim[6].backEdgeToMe = new int[] {  2,  4,3,2,1 };

prim[7] = new TileInfo01 ();
prim[7].type = 1;
prim [7].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
prim [7].connections = new int[] { 13, 8, 8, 6, 6 };
prim[7].backEdgeToMe = new int[] {  2,  4,3,2,1 };

prim[8] = new TileInfo01 ();
prim[8].type = 1;
prim [8].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
prim [8].connections = new int[] { 12, 9, 9, 7, 7 };
prim[8].backEdgeToMe = new int[] {  2, 4,3,2,1 };

prim[9] = new TileInfo01 ();
prim[9].type = 1;
prim [9].angles = new float[] { 159.18326f, 113.3461f, 113.3461f, 113.3461f, 113.3461f };
prim [9].connections = new int[] { 11, 5, 5, 8, 8 };
prim[9].backEdgeToMe = new int[] {  2,  4,3,2,1 };

prim[10] = new TileInfo01 ();
prim[10].type = 2;
// 159.18326 is the same value as angle 0 of the five-edge faces. 108 is 180 - 360/5, with five quads.
prim[10].angles = new float[] { 159.18326f, 108, 159.18326f, 108 };
// Quad 10 sits between quads 14 and 11, with top face 0 on edge 0 and bottom face 5 on edge 2.
prim[10].connections = new int[] { 0, 14, 5, 11 };
prim[10].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[11] = new TileInfo01 ();
prim[11].type = 2;
prim[11].angles = new float[] { 159.18326f, 108, 159.18326f, 108 };
prim[11].connections = new int[] { 1, 10, 9, 12 };
prim[11].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[12] = new TileInfo01 ();
prim[12].type = 2;
prim[12].angles = new float[] { 159.18326f, 108, 159.18326f, 108 };
prim[12].connections = new int[] { 2, 11, 8, 13 };
prim[12].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[13] = new TileInfo01 ();
prim[13].type = 2;
prim[13].angles = new float[] { 159.18326f, 108, 159.18326f, 108 };
prim[13].connections = new int[] { 3, 12, 7, 14 };
prim[13].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[14] = new TileInfo01 ();
prim[14].type = 2;
prim[14].angles = new float[] { 159.18326f, 108, 159.18326f, 108 };
prim[14].connections = new int[] { 4, 13, 6, 10 };
prim[14].backEdgeToMe = new int[] {  0,  3, 0, 1};

return prim;
		}

	/// <summary>
	/// Hands the 21-face seven-sided table and its primitive id to BuildCatalogueShape.
	/// </summary>
	public Shape CreateTallHeptBipyramidPrism(){
		return BuildCatalogueShape(TallHeptBipyramidPrismTable(), BasicPrimitive.TALL_HEPT_BIPYRAMID_PRISM);
	}

	/// <summary>
	/// Each kind comes in sevens: five-edge top faces 0 to 6, five-edge bottom faces 7 to 13 and
	/// quads 14 to 20, giving 7 * 3 = 21 records. Top face i sits on quad 14 + i. Bottom face 7
	/// sits on quad 14, then 8 on 20, 9 on 19, and so on down to 13 on 15.
	/// </summary>
	static TileInfo01[] TallHeptBipyramidPrismTable(){
		TileInfo01[] prim = new TileInfo01[21];
prim[0] = new TileInfo01 ();
prim[0].type = 1;
// Edge 0 carries 147.5777 to match angle 0 of the quad it meets. Edges 1 to 4 carry 137.031,
// matching the neighbouring cap edges.
prim [0].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
// Face 0's previous neighbour is face 6, which closes the ring of seven, and its edge 0 meets quad
// 14.
prim [0].connections = new int[] { 14, 1, 1, 6, 6 };
prim[0].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[1] = new TileInfo01 ();
prim[1].type = 1;
prim [1].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [1].connections = new int[] { 15, 2, 2, 0, 0 };
prim[1].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[2] = new TileInfo01 ();
prim[2].type = 1;
prim [2].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [2].connections = new int[] { 16, 3, 3, 1, 1 };
prim[2].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[3] = new TileInfo01 ();
prim[3].type = 1;
prim [3].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [3].connections = new int[] { 17, 4, 4, 2, 2 };
prim[3].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[4] = new TileInfo01 ();
prim[4].type = 1;
prim [4].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [4].connections = new int[] { 18, 5, 5, 3, 3 };
prim[4].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[5] = new TileInfo01 ();
prim[5].type = 1;
prim [5].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [5].connections = new int[] { 19, 6, 6, 4, 4 };
prim[5].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[6] = new TileInfo01 ();
prim[6].type = 1;
prim [6].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [6].connections = new int[] { 20, 0, 0, 5, 5 };
prim[6].backEdgeToMe = new int[] { 0, 4, 3, 2, 1 };

prim[7] = new TileInfo01 ();
prim[7].type = 1;
prim [7].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [7].connections = new int[] { 14, 8, 8, 13, 13 };
// Edge 0 meets edge 2 of quad 14. The ring order 7, 8, ..., 13 runs opposite to the order of the
// quads the faces sit on.
prim[7].backEdgeToMe = new int[] {  2,  4,3,2,1 };

prim[8] = new TileInfo01 ();
prim[8].type = 1;
prim [8].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [8].connections = new int[] { 20, 9, 9, 7, 7 };
prim[8].backEdgeToMe = new int[] {  2,  4,3,2,1 };

prim[9] = new TileInfo01 ();
prim[9].type = 1;
prim [9].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [9].connections = new int[] { 19, 10, 10, 8, 8 };
prim[9].backEdgeToMe = new int[] {  2,  4,3,2,1 };

prim[10] = new TileInfo01 ();
prim[10].type = 1;
prim [10].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [10].connections = new int[] { 18, 11, 11, 9, 9 };
prim[10].backEdgeToMe = new int[] {  2,  4,3,2,1 };

prim[11] = new TileInfo01 ();
prim[11].type = 1;
prim [11].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [11].connections = new int[] { 17, 12, 12, 10, 10 };
prim[11].backEdgeToMe = new int[] {  2,  4,3,2,1 };

prim[12] = new TileInfo01 ();
prim[12].type = 1;
prim [12].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
prim [12].connections = new int[] { 16, 13, 13, 11, 11 };
prim[12].backEdgeToMe = new int[] {  2, 4,3,2,1 };

prim[13] = new TileInfo01 ();
prim[13].type = 1;
prim [13].angles = new float[] { 147.5777f, 137.031f, 137.031f, 137.031f, 137.031f };
// Face 13 closes the bottom ring back to face 7 and sits on quad 15.
prim [13].connections = new int[] { 15, 7, 7, 12, 12 };
prim[13].backEdgeToMe = new int[] { 2,  4,3,2,1 };
prim[14] = new TileInfo01 ();
prim[14].type = 2;
// 128.57143 is about 180 - 360/7, with seven quads in the band. Edge 0 meets a top face, edge 2 a bottom
// face, and edges 1 and 3 the neighbouring quads' edges 3 and 1.
prim[14].angles = new float[] { 147.5777f, 128.57143f, 147.5777f, 128.57143f };
// Quad 14 + i has neighbour 14 + (i - 1) mod 7 on edge 1 and 14 + (i + 1) mod 7 on edge 3. For
// quad 14 that gives 20 and 15.
prim[14].connections = new int[] { 0, 20, 7, 15 };
prim[14].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[15] = new TileInfo01 ();
prim[15].type = 2;
prim[15].angles = new float[] { 147.5777f, 128.57143f, 147.5777f, 128.57143f };
prim[15].connections = new int[] { 1, 14, 13, 16 };
prim[15].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[16] = new TileInfo01 ();
prim[16].type = 2;
prim[16].angles = new float[] { 147.5777f, 128.57143f, 147.5777f, 128.57143f };
prim[16].connections = new int[] { 2, 15, 12, 17 };
prim[16].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[17] = new TileInfo01 ();
prim[17].type = 2;
prim[17].angles = new float[] { 147.5777f, 128.57143f, 147.5777f, 128.57143f };
prim[17].connections = new int[] { 3, 16, 11, 18 };
prim[17].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[18] = new TileInfo01 ();
prim[18].type = 2;
prim[18].angles = new float[] { 147.5777f, 128.57143f, 147.5777f, 128.57143f };
prim[18].connections = new int[] { 4, 17, 10, 19 };
prim[18].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[19] = new TileInfo01 ();
prim[19].type = 2;
prim[19].angles = new float[] { 147.5777f, 128.57143f, 147.5777f, 128.57143f };
prim[19].connections = new int[] { 5, 18, 9, 20 };
prim[19].backEdgeToMe = new int[] {  0,  3, 0, 1};

prim[20] = new TileInfo01 ();
prim[20].type = 2;
prim[20].angles = new float[] { 147.5777f, 128.57143f, 147.5777f, 128.57143f };
// Quad 20 closes the band: its edge 3 returns to quad 14, and its bottom face is 8.
prim[20].connections = new int[] { 6, 19, 8, 14 };
prim[20].backEdgeToMe = new int[] {  0,  3, 0, 1};

// Each call allocates a new array, so every build gets its own records.
return prim;
				}
}
