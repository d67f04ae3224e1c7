/*
 * Builds the fixed set of solid primitives as Shape objects from hand-written face tables, one
 * table of TileInfo01 entries per solid. Each entry gives a tile's type, one angle per edge, the
 * neighbouring tile index across each edge (connections) and the edge number on that neighbour
 * that leads back (backEdgeToMe). Most builders pass their table through
 * Shape.BuildTileListFromTileInfos into the shared tiles list, call CreateShape on it, stamp
 * primIndex from BasicPrimitive and then clear the list. The tall wedge, ramp and thorn instead
 * keep their tables in static methods and hand them to BuildCatalogueShape.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class PrimManager : MonoBehaviour
{
	/// <summary>
	/// Five tiles: tile 0 has four edges and touches tiles 1 to 4, and each of those has three
	/// edges. Edge 0 of every side tile leads back to tile 0, and edges 1 and 2 join the side tiles
	/// into a ring.
	/// </summary>
	public Shape CreatePyramid()
	{
		// Sizes are written as highest index plus one, so 4+1 gives indexes 0 to 4 for five tiles;
		// an index in any connections array must stay inside this range.
		TileInfo01 []tileInfos=new TileInfo01[4+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=2;
		// Both tiles across a shared edge carry the same angle: edge 0 here leads to tile 1, whose
		// angles[0] is also 54.73561, and tile 1 edge 1 and tile 4 edge 2 both hold 109.47122.
		tileInfos[0].angles=	new float[4]{54.73561f, 54.73561f, 54.73561f, 54.73561f};
		tileInfos[0].connections=new int[4]{1,2,3,4};
		// An int array left at its default is all zeros, which says edge 0 of each of tiles 1 to 4
		// leads back here; that matches connections[0] being 0 in each of them.
		tileInfos[0].backEdgeToMe=new int[4];

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=0;
		tileInfos[1].angles=	new float[3]{54.73561f, 109.47122f, 109.47122f};
		tileInfos[1].connections=new int[3]{0,4,2};
		// Edges pair up both ways: tile 1 edge 1 goes to tile 4 with back edge 2, and tile 4 edge
		// 2 goes to tile 1 with back edge 1. A table edit has to change both ends of a pair.
		tileInfos[1].backEdgeToMe=new int[3]{0,2,1};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=0;
		tileInfos[2].angles=new float[3]{54.73561f, 109.47122f, 109.47122f};
		tileInfos[2].connections=new int[3]{0,1,3};
		tileInfos[2].backEdgeToMe=new int[3]{1,2,1};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=0;
		tileInfos[3].angles=new float[3]{54.73561f, 109.47122f, 109.47122f};
		tileInfos[3].connections=new int[3]{0,2,4};
		tileInfos[3].backEdgeToMe=new int[]{2,2,1};

		tileInfos[4]=new TileInfo01();
		tileInfos[4].type=0;
		tileInfos[4].angles=new float[3]{54.73561f, 109.47122f, 109.47122f};
		tileInfos[4].connections=new int[]{0,3,1};
		tileInfos[4].backEdgeToMe=new int[]{3,2,1};
		// Across every table in this file, type 0 tiles list three connections, type 2 tiles four
		// and type 1 tiles five.
		var list=Shape.BuildTileListFromTileInfos(tileInfos);
		// tiles is a field shared by all the inline builders, so whatever is already in it on
		// entry would be passed to CreateShape along with these tiles.
		tiles.AddRange(list);
		// CreateShape reads the filled list, so the AddRange above has to come first.
		var shape=CreateShape(tiles, Vector3.zero, forceFromTiles: true);
		// The enum value is narrowed to a byte, which holds 0 to 255.
		shape.primIndex=(byte)BasicPrimitive.PYRAMID;
		// Emptying the shared list here keeps the next builder from appending its tiles after this
		// solid's tiles.
		tiles.Clear();
		// This runs after the list is cleared, and its index is the same as the primIndex set above.
		// In this file only the pyramid gets this step.
		FixMesh((int)BasicPrimitive.PYRAMID, shape);
		return shape;
	}

	/// <summary>
	/// Four tiles, all of type 1 with five edges. Edge 0 of each joins one tile, and edges 1 to 4
	/// meet the other two tiles in pairs, so every tile borders all three others.
	/// </summary>
	public Shape CreateTomahawk()
	{
		TileInfo01 []tileInfos=new TileInfo01[3+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=1;
		tileInfos[0].angles=	new float[]{29.926435f, 86.33f, 86.33f, 86.33f,  86.33f};
		// Edges 1 and 2 both lead to tile 2 and cross over: edge 1 comes back on tile 2's edge 2
		// and edge 2 on its edge 1. Edges 3 and 4 do the same with tile 3, as backEdgeToMe
		// {0,2,1,4,3} shows.
		tileInfos[0].connections=new int[]{1,2, 2,3 , 3};
		tileInfos[0].backEdgeToMe=new int[]{0,2, 1,4, 3};

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=1;
		tileInfos[1].angles=	new float[]{29.926435f, 86.33f, 86.33f, 86.33f,  86.33f};
		tileInfos[1].connections=new int[]{0,3, 3,2, 2};
		tileInfos[1].backEdgeToMe=new int[]{0,2, 1,4, 3};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=1;
		tileInfos[2].angles=	new float[]{29.926435f, 86.33f, 86.33f, 86.33f,  86.33f};
		tileInfos[2].connections=new int[]{3,0, 0,1, 1};
		tileInfos[2].backEdgeToMe=new int[]{0,2, 1,4, 3};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=1;
		tileInfos[3].angles=	new float[]{29.926435f, 86.33f, 86.33f, 86.33f,  86.33f};
		tileInfos[3].connections=new int[]{2,1, 1,0, 0};
		tileInfos[3].backEdgeToMe=new int[]{0,2, 1,4, 3};

		var list=Shape.BuildTileListFromTileInfos(tileInfos);
		tiles.AddRange(list);
		var shape=CreateShape(tiles, Vector3.zero, forceFromTiles: true);
		shape.primIndex=(byte)BasicPrimitive.TOMAHAWK;
		tiles.Clear();
		return shape;
	}

	/// <summary>
	/// Tile 0 has three edges and touches tiles 1 to 3. Each of those has five edges, with edge 0
	/// on tile 0 and the remaining four shared in pairs with the other two side tiles.
	/// </summary>
	public Shape CreateTallTetrahedron()
	{
		TileInfo01 []tileInfos=new TileInfo01[3+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=0;
		tileInfos[0].angles= new float[3]{81.426895f, 81.426895f, 81.426895f};
		tileInfos[0].connections=new int[]{1,2,3};
		// All zeros, because edge 0 of tiles 1, 2 and 3 leads back here, as their connections[0]
		// of 0 shows.
		tileInfos[0].backEdgeToMe=new int[]{0,0,0};

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=1;
		tileInfos[1].angles= new float[]{81.426895f,    62.18187f, 62.18187f, 62.18187f, 62.18187f};
		tileInfos[1].connections=new int[]{0,3, 3,2, 2};
		// backEdgeToMe[0] is the edge of tile 0 that this tile touches: 0 here, 1 for tile 2 and 2
		// for tile 3, matching tile 0's connections {1,2,3}.
		tileInfos[1].backEdgeToMe=new int[]{0,4, 3,2, 1};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=1;
		tileInfos[2].angles= new float[]{81.426895f,62.18187f, 62.18187f, 62.18187f, 62.18187f};
		tileInfos[2].connections=new int[]{0,1, 1,3, 3};
		tileInfos[2].backEdgeToMe=new int[]{1,4, 3,2, 1};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=1;
		tileInfos[3].angles= new float[]{81.426895f, 62.18187f, 62.18187f, 62.18187f, 62.18187f};
		tileInfos[3].connections=new int[]{0,2, 2,1, 1};
		tileInfos[3].backEdgeToMe=new int[]{2,4, 3,2, 1};
		var list=Shape.BuildTileListFromTileInfos(tileInfos);
		tiles.AddRange(list);
		var shape=CreateShape(tiles, Vector3.zero, forceFromTiles: true);
		shape.primIndex=(byte)BasicPrimitive.TALL_TETRAHEDRON;
		tiles.Clear();
		return shape;
	}

	/// <summary>
	/// The table comes from TallWedgeTable, and BuildCatalogueShape turns it into the Shape tagged
	/// TALL_WEDGE.
	/// </summary>
	public Shape CreateTallWedge()
	{
		return BuildCatalogueShape(TallWedgeTable(), BasicPrimitive.TALL_WEDGE);
	}

	/// <summary>
	/// Static, so it touches neither the shared tiles list nor any other instance state, and each
	/// call returns a fresh array of seven tiles.
	/// </summary>
	static TileInfo01[] TallWedgeTable()
	{
		TileInfo01 []tileInfos=new TileInfo01[6+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=1;
		tileInfos[0].angles= new float[]{90f, 90f,   90f,   90f, 90f};
		tileInfos[0].connections= new int[]{1,2,3,4,5};
		// Tile 0 and tile 6 each have five edges, and tiles 1 to 5 form a ring between them. Every
		// ring tile has edge 0 on tile 0 and edge 2 on tile 6, which is why tile 6's back edges
		// are all 2.
		tileInfos[0].backEdgeToMe= new int[]{0,0,0,0,0};

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=2;
		tileInfos[1].angles= new float[]{90f, 75.52249f, 90f, 75.52249f};
		// Within the ring, connections[1] is the next tile and connections[3] the one before it,
		// so tile 1 sits between 5 and 2, and the ring closes from tile 5 back to tile 1.
		tileInfos[1].connections=new int[]{0,2, 6, 5};
		tileInfos[1].backEdgeToMe= new int[]{0, 3, 0,1};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=2;
		// A 180 entry is paired like every other angle: edge 1 here leads to tile 3 through its
		// edge 3, and tile 3 angles[3] is also 180.
		tileInfos[2].angles= new float[]{90f, 180f,   90f, 75.52249f};
		tileInfos[2].connections=new int[]{0,3,6,1};
		tileInfos[2].backEdgeToMe= new int[]{1,3,4,1};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=2;
		tileInfos[3].angles= new float[]{90f,28.955025f,90f,180f};
		tileInfos[3].connections=new int[]{0,4,6,2};
		tileInfos[3].backEdgeToMe= new int[]{2,3,3,1};

		tileInfos[4]=new TileInfo01();
		tileInfos[4].type=2;
		tileInfos[4].angles= new float[]{90f,180f,90f,28.955025f};
		tileInfos[4].connections=new int[]{0,5,6,3};
		tileInfos[4].backEdgeToMe= new int[]{3,3,2,1};

		tileInfos[5]=new TileInfo01();
		tileInfos[5].type=2;
		tileInfos[5].angles= new float[]{90f,75.52249f,90f,180f};
		tileInfos[5].connections=new int[]{0,1,6,4};
		tileInfos[5].backEdgeToMe= new int[]{4,3,1,1};
		
		tileInfos[6]=new TileInfo01();
		tileInfos[6].type=1;
		tileInfos[6].angles= new float[]{90f, 90f,   90f,   90f, 90f};
		tileInfos[6].connections= new int[]{1,5,4,3,2};
		// Tile 6 lists the ring in the order 1,5,4,3,2, the reverse of tile 0's order.
		tileInfos[6].backEdgeToMe= new int[]{2,2,2,2,2};

		return tileInfos;
	}

	/// <summary>
	/// Like the pyramid, with one four-edge tile (tile 0) and four side tiles, but the side tiles
	/// have five edges. After edge 0 on tile 0, each side tile meets each of its two ring
	/// neighbours on two edges.
	/// </summary>
	public Shape CreateTallPyramid()
	{
		TileInfo01 []tileInfos=new TileInfo01[4+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=2;
		tileInfos[0].angles=	new float[4]{75.03678f, 75.03678f, 75.03678f, 75.03678f};
		tileInfos[0].connections=new int[4]{1,2,3,4};
		// Default zeros, because edge 0 of each of tiles 1 to 4 leads back here.
		tileInfos[0].backEdgeToMe=new int[4];

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=1;
		tileInfos[1].angles=	new float[]{75.03678f, 93.82256f, 93.82256f, 93.82256f, 93.82256f};
		tileInfos[1].connections=new int[]{0,4, 4,2, 2};
		// The pairs cross: edge 1 to tile 4 comes back on tile 4's edge 4, and edge 3 to tile 2
		// comes back on tile 2's edge 2.
		tileInfos[1].backEdgeToMe=new int[]{0,4, 3,2, 1};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=1;
		tileInfos[2].angles=new float[]{75.03678f, 93.82256f, 93.82256f, 93.82256f, 93.82256f};
		tileInfos[2].connections=new int[]{0,1, 1,3, 3};
		tileInfos[2].backEdgeToMe=new int[]{1,4, 3,2, 1};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=1;
		tileInfos[3].angles=new float[]{75.03678f, 93.82256f, 93.82256f, 93.82256f, 93.82256f};
		tileInfos[3].connections=new int[]{0,2, 2,4, 4};
		tileInfos[3].backEdgeToMe=new int[]{2,4, 3,2, 1};

		tileInfos[4]=new TileInfo01();
		tileInfos[4].type=1;
		tileInfos[4].angles=new float[]{75.03678f, 93.82256f, 93.82256f, 93.82256f, 93.82256f};
		tileInfos[4].connections=new int[]{0,3, 3,1, 1};
		tileInfos[4].backEdgeToMe=new int[]{3,4, 3,2, 1};
		var list=Shape.BuildTileListFromTileInfos(tileInfos);
		tiles.AddRange(list);
		var shape=CreateShape(tiles, Vector3.zero, forceFromTiles: true);
		shape.primIndex=(byte)BasicPrimitive.TALL_PYRAMID;
		tiles.Clear();
		return shape;
	}

	/// <summary>
	/// Eight tiles of type 0, each with three connections, so every tile borders three others and
	/// no tile is repeated within one connections array.
	/// </summary>
	public Shape CreateOctahedron()
	{
		TileInfo01 []tileInfos=new TileInfo01[7+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=0;
		tileInfos[0].angles=	new float[]{109.47122f, 109.47122f, 109.47122f, 109.47122f};
		tileInfos[0].connections=new int[]{4, 3, 1};
		// Tile 0 edge 1 goes to tile 3 and returns on tile 3's edge 2, and tile 3 edge 2 lists
		// tile 0 with back edge 1.
		tileInfos[0].backEdgeToMe=new int[]{0,2,1};

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=0;
		tileInfos[1].angles=	new float[]{109.47122f, 109.47122f, 109.47122f, 109.47122f};
		tileInfos[1].connections=new int[]{7, 0, 2};
		// A literal 00 is the int zero in C#, not an octal number.
		tileInfos[1].backEdgeToMe=new int[]{00,2,1};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=0;
		tileInfos[2].angles=	new float[]{109.47122f, 109.47122f, 109.47122f, 109.47122f};
		tileInfos[2].connections=new int[]{6, 1, 3};
		tileInfos[2].backEdgeToMe=new int[]{00,2,1};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=0;
		tileInfos[3].angles=	new float[]{109.47122f, 109.47122f, 109.47122f, 109.47122f};
		tileInfos[3].connections=new int[]{5, 2, 0};
		tileInfos[3].backEdgeToMe=new int[]{00,2,1};

		tileInfos[4]=new TileInfo01();
		tileInfos[4].type=0;
		tileInfos[4].angles=	new float[]{109.47122f, 109.47122f, 109.47122f, 109.47122f};
		tileInfos[4].connections=new int[]{0, 7, 5};
		tileInfos[4].backEdgeToMe=new int[]{00,2,1};

		tileInfos[5]=new TileInfo01();
		tileInfos[5].type=0;
		tileInfos[5].angles=	new float[]{109.47122f, 109.47122f, 109.47122f, 109.47122f};
		tileInfos[5].connections=new int[]{3, 4, 6};
		tileInfos[5].backEdgeToMe=new int[]{00,2,1};

		tileInfos[6]=new TileInfo01();
		tileInfos[6].type=0;
		tileInfos[6].angles=	new float[]{109.47122f, 109.47122f, 109.47122f, 109.47122f};
		tileInfos[6].connections=new int[]{2, 5, 7};
		tileInfos[6].backEdgeToMe=new int[]{00,2,1};

		tileInfos[7]=new TileInfo01();
		tileInfos[7].type=0;
		tileInfos[7].angles=	new float[]{109.47122f, 109.47122f, 109.47122f, 109.47122f};
		tileInfos[7].connections=new int[]{1, 6, 4};
		tileInfos[7].backEdgeToMe=new int[]{00,2,1};
		var list=Shape.BuildTileListFromTileInfos(tileInfos);
		tiles.AddRange(list);
		var shape=CreateShape(tiles, Vector3.zero, forceFromTiles: true);
		shape.primIndex=(byte)BasicPrimitive.OCTAHEDRON;
		tiles.Clear();
		return shape;
	}
	
	
	/// <summary>
	/// Tiles 0 and 1 have four edges each; tile 0 touches the even tiles 2 to 8 and tile 1 the odd
	/// tiles 3 to 9. The eight three-edge tiles alternate around a ring, each with edge 0 on its
	/// own four-edge tile and edges 1 and 2 on the ring neighbours either side.
	/// </summary>
	public Shape CreateSmallDrum()
	{
		TileInfo01 []tileInfos=new TileInfo01[9+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=2;
		tileInfos[0].angles=	new float[]{103.83616f, 103.83616f, 103.83616f, 103.83616f};
		// Only even-numbered tiles, which is why each even tile's connections[0] is 0.
		tileInfos[0].connections=new int[]{2,4,6,8};
		tileInfos[0].backEdgeToMe=new int[]{0,0,0,0};

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=2;
		tileInfos[1].angles=	new float[]{103.83616f, 103.83616f, 103.83616f, 103.83616f};
		tileInfos[1].connections=new int[]{3,5,7,9};
		tileInfos[1].backEdgeToMe=new int[]{0,0,0,0};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=0;
		tileInfos[2].angles=	new float[]{103.83616f, 127.5516f, 127.5516f};
		tileInfos[2].connections=new int[]{0,9,3};
		// backEdgeToMe[0] gives which edge of the four-edge tile this tile sits on: 0 for tiles 2
		// and 3, 1 for 4 and 5, 2 for 6 and 7 and 3 for 8 and 9.
		tileInfos[2].backEdgeToMe=new int[]{0,1,2};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=0;
		tileInfos[3].angles=	new float[]{103.83616f, 127.5516f, 127.5516f};
		tileInfos[3].connections=new int[]{1,4,2};
		tileInfos[3].backEdgeToMe=new int[]{0,1,2};

		tileInfos[4]=new TileInfo01();
		tileInfos[4].type=0;
		tileInfos[4].angles=	new float[]{103.83616f, 127.5516f, 127.5516f};
		tileInfos[4].connections=new int[]{0,3,5};
		// Tile 4 is second on tile 0's list {2,4,6,8}, so it returns through edge 1.
		tileInfos[4].backEdgeToMe=new int[]{1, 1,2};

		tileInfos[5]=new TileInfo01();
		tileInfos[5].type=0;
		tileInfos[5].angles=new float[]{103.83616f, 127.5516f, 127.5516f};
		tileInfos[5].connections=new int[]{1,6,4};
		tileInfos[5].backEdgeToMe=new int[]{1,1,2};

		tileInfos[6]=new TileInfo01();
		tileInfos[6].type=0;
		tileInfos[6].angles=new float[]{103.83616f, 127.5516f, 127.5516f};
		tileInfos[6].connections=new int[]{0,5,7};
		tileInfos[6].backEdgeToMe=new int[]{2,1,2};

		tileInfos[7]=new TileInfo01();
		tileInfos[7].type=0;
		tileInfos[7].angles=		new float[]{103.83616f, 127.5516f, 127.5516f};
		tileInfos[7].connections=new int[]{1,8,6};
		tileInfos[7].backEdgeToMe=new int[]{2,1,2};

		tileInfos[8]=new TileInfo01();
		tileInfos[8].type=0;
		tileInfos[8].angles=		new float[]{103.83616f, 127.5516f, 127.5516f};
		tileInfos[8].connections=new int[]{0,7,9};
		tileInfos[8].backEdgeToMe=new int[]{3,1,2};

		tileInfos[9]=new TileInfo01();
		tileInfos[9].type=0;
		tileInfos[9].angles=		new float[]{103.83616f, 127.5516f, 127.5516f};
		tileInfos[9].connections=new int[]{1,2,8};
		tileInfos[9].backEdgeToMe=new int[]{3,1,2};

		var list=Shape.BuildTileListFromTileInfos(tileInfos);
		tiles.AddRange(list);
		var shape=CreateShape(tiles, Vector3.zero, forceFromTiles: true);
		shape.primIndex=(byte)BasicPrimitive.SMALL_DRUM;
		tiles.Clear();
		return shape;
	}

	/// <summary>
	/// Same layout as the small drum, with tiles 0 and 1 holding four edges and touching the even
	/// and odd tiles, but here the eight ring tiles have five edges and meet each ring neighbour on
	/// two edges.
	/// </summary>
	public Shape CreateTallDrum()
	{
		TileInfo01 []tileInfos=new TileInfo01[9+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=2;
		tileInfos[0].angles=	new float[]{96.14f, 96.14f, 96.14f, 96.14f};
		tileInfos[0].connections=new int[]{2,4,6,8};
		tileInfos[0].backEdgeToMe=new int[]{0,0,0,0};

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=2;
		tileInfos[1].angles=	new float[]{96.14f, 96.14f, 96.14f, 96.14f};
		tileInfos[1].connections=new int[]{3,5,7,9};
		tileInfos[1].backEdgeToMe=new int[]{0,0,0,0};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=1;
		tileInfos[2].angles=	new float[]{96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f};
		// Tile 2 shares edges 1 and 2 with tile 9 and edges 3 and 4 with tile 3, and backEdgeToMe
		// {0,2,1,4,3} crosses each pair.
		tileInfos[2].connections=new int[]{0,9, 9,3, 3};
		tileInfos[2].backEdgeToMe=new int[]{0,2, 1,4, 3};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=1;
		tileInfos[3].angles=	new float[]{96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f};
		tileInfos[3].connections=new int[]{1,4, 4,2, 2};
		tileInfos[3].backEdgeToMe=new int[]{0,2, 1,4, 3};

		tileInfos[4]=new TileInfo01();
		tileInfos[4].type=1;
		tileInfos[4].angles=			new float[]{96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f};
		tileInfos[4].connections=new int[]{0,3, 3,5, 5};
		tileInfos[4].backEdgeToMe=new int[]{1,2, 1,4, 3};

		tileInfos[5]=new TileInfo01();
		tileInfos[5].type=1;
		tileInfos[5].angles=		new float[]{96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f};
		tileInfos[5].connections=new int[]{1,6, 6,4, 4};
		tileInfos[5].backEdgeToMe=new int[]{1,2, 1,4, 3};

		tileInfos[6]=new TileInfo01();
		tileInfos[6].type=1;
		tileInfos[6].angles=	new float[]{96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f};
		tileInfos[6].connections=new int[]{0,5, 5,7, 7};
		tileInfos[6].backEdgeToMe=new int[]{2,2, 1,4, 3};

		tileInfos[7]=new TileInfo01();
		tileInfos[7].type=1;
		tileInfos[7].angles=	new float[]{96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f};
		tileInfos[7].connections=new int[]{1,8, 8,6, 6};
		tileInfos[7].backEdgeToMe=new int[]{2,2, 1,4, 3};

		tileInfos[8]=new TileInfo01();
		tileInfos[8].type=1;
		tileInfos[8].angles=	new float[]{96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f};
		tileInfos[8].connections=new int[]{0,7, 7,9, 9};
		tileInfos[8].backEdgeToMe=new int[]{3,2, 1,4, 3};

		tileInfos[9]=new TileInfo01();
		tileInfos[9].type=1;
		tileInfos[9].angles=	new float[]{96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f};
		tileInfos[9].connections=new int[]{1,2, 2,8, 8};
		tileInfos[9].backEdgeToMe=new int[]{3,2, 1,4, 3};

		var list=Shape.BuildTileListFromTileInfos(tileInfos);
		tiles.AddRange(list);
		var shape=CreateShape(tiles, Vector3.zero, forceFromTiles: true);
		shape.primIndex=(byte)BasicPrimitive.TALL_DRUM;
		tiles.Clear();
		return shape;
	}

	/// <summary>
	/// Tiles 0 and 1 have three edges and touch the even tiles 2, 4, 6 and the odd tiles 3, 5, 7.
	/// The six ring tiles between them have five edges each.
	/// </summary>
	public Shape CreateTallOctohedron()
	{
		TileInfo01 []tileInfos=new TileInfo01[7+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=0;
		tileInfos[0].angles=	new float[]{98.573105f, 98.573105f, 98.573105f};
		// Only even tiles, and each of them uses edge 0 to return here, so every back edge is 0.
		tileInfos[0].connections=new int[]{2,4,6};
		tileInfos[0].backEdgeToMe=new int[]{0,0,0};

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=0;
		tileInfos[1].angles=	new float[]{98.573105f, 98.573105f, 98.573105f};
		tileInfos[1].connections=new int[]{3,5,7};
		tileInfos[1].backEdgeToMe=new int[]{0,0,0};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=1;
		tileInfos[2].angles=	new float[]{98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f};
		tileInfos[2].connections=new int[]{0,5, 5,3, 3};
		tileInfos[2].backEdgeToMe=new int[]{0,2, 1,4, 3};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=1;
		tileInfos[3].angles=	new float[]{98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f};
		tileInfos[3].connections=new int[]{1,4, 4,2, 2};
		tileInfos[3].backEdgeToMe=new int[]{0,2, 1,4, 3};

		tileInfos[4]=new TileInfo01();
		tileInfos[4].type=1;
		tileInfos[4].angles=	new float[]{98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f};
		tileInfos[4].connections=new int[]{0,3, 3,7, 7};
		// backEdgeToMe[0] of 1 matches tile 4 being second in tile 0's list {2,4,6}.
		tileInfos[4].backEdgeToMe=new int[]{1,2, 1,4, 3};

		tileInfos[5]=new TileInfo01();
		tileInfos[5].type=1;
		tileInfos[5].angles=	new float[]{98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f};
		tileInfos[5].connections=new int[]{1,2, 2,6, 6};
		tileInfos[5].backEdgeToMe=new int[]{1,2, 1,4, 3};

		tileInfos[6]=new TileInfo01();
		tileInfos[6].type=1;
		tileInfos[6].angles=	new float[]{98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f};
		tileInfos[6].connections=new int[]{0,7, 7,5, 5};
		tileInfos[6].backEdgeToMe=new int[]{2,2, 1,4, 3};

		tileInfos[7]=new TileInfo01();
		tileInfos[7].type=1;
		tileInfos[7].angles=	new float[]{98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f};
		tileInfos[7].connections=new int[]{1,6, 6,4, 4};
		tileInfos[7].backEdgeToMe=new int[]{2,2, 1,4, 3};

		var list=Shape.BuildTileListFromTileInfos(tileInfos);
		tiles.AddRange(list);
		var shape=CreateShape(tiles, Vector3.zero, forceFromTiles: true);
		shape.primIndex=(byte)BasicPrimitive.TALL_OCTOHEDRON;
		tiles.Clear();
		return shape;
	}

	/// <summary>
	/// The table comes from RampTable, and BuildCatalogueShape turns it into the Shape tagged RAMP.
	/// </summary>
	public Shape CreateRamp()
	{
		return BuildCatalogueShape(RampTable(), BasicPrimitive.RAMP);
	}

	/// <summary>
	/// Static and free of shared state. It returns twelve tiles: two with four edges (0 and 1), two
	/// with five (2 and 3) and eight with three (4 to 11).
	/// </summary>
	static TileInfo01[] RampTable()
	{
		TileInfo01[] tileInfos= new TileInfo01[11+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=2;
		tileInfos[0].angles=	new float[]{58.90907f, 73.221344f, 180f, 73.221344f};
		// Edge 2 of tile 0 and edge 0 of tile 1 join each other with 180 on both sides. Edge 0 of
		// tile 0 goes to tile 2, and tile 2's edge 0 leads back here.
		tileInfos[0].connections=new int[]{2,4,1,10};
		tileInfos[0].backEdgeToMe=new int[4]{0,0,0,0};

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=2;
		tileInfos[1].angles=	new float[]{180f, 73.221344f, 58.90907f, 73.221344f};
		tileInfos[1].connections=new int[]{0,6,3,8};
		tileInfos[1].backEdgeToMe=new int[]{2,0,0,0};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=1;
		tileInfos[2].angles=	new float[]{58.90907f, 98.573105f, 98.573105f, 98.573105f, 98.573105f};
		tileInfos[2].connections=new int[]{0,10, 11,7, 4};
		tileInfos[2].backEdgeToMe=new int[]{0,2, 2,1, 1};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=1;
		tileInfos[3].angles=	new float[]{58.90907f, 98.573105f, 98.573105f, 98.573105f, 98.573105f};
		tileInfos[3].connections=new int[]{1,6, 7,11, 8};
		tileInfos[3].backEdgeToMe=new int[]{2,2, 2,1, 1};

		tileInfos[4]=new TileInfo01();
		tileInfos[4].type=0;
		tileInfos[4].angles=	new float[]{73.221344f, 98.573105f, 180f};
		tileInfos[4].connections=new int[]{0,2,5};
		tileInfos[4].backEdgeToMe=new int[]{1,4,2};

		tileInfos[5]=new TileInfo01();
		tileInfos[5].type=0;
		// All three edges of tile 5 carry 180, and tile 9 below has the same layout.
		tileInfos[5].angles=	new float[]{180f, 180f, 180f};
		tileInfos[5].connections=new int[]{7,6,4};
		tileInfos[5].backEdgeToMe=new int[]{0,1,2};

		tileInfos[6]=new TileInfo01();
		tileInfos[6].type=0;
		tileInfos[6].angles=	new float[]{73.221344f, 180f, 98.573105f};
		tileInfos[6].connections=new int[]{1,5,3};
		tileInfos[6].backEdgeToMe=new int[]{1,1,1};

		tileInfos[7]=new TileInfo01();
		tileInfos[7].type=0;
		tileInfos[7].angles=	new float[]{180f, 98.573105f, 98.573105f};
		tileInfos[7].connections=new int[]{5,2,3};
		tileInfos[7].backEdgeToMe=new int[]{0,3,2};

		tileInfos[8]=new TileInfo01();
		tileInfos[8].type=0;
		tileInfos[8].angles=	new float[]{73.221344f, 98.573105f, 180f};
		tileInfos[8].connections=new int[]{1,3,9};
		tileInfos[8].backEdgeToMe=new int[]{3,4,2};

		tileInfos[9]=new TileInfo01();
		tileInfos[9].type=0;
		tileInfos[9].angles=	new float[]{180f, 180f, 180f};
		tileInfos[9].connections=new int[]{11,10,8};
		tileInfos[9].backEdgeToMe=new int[]{0,1,2};

		tileInfos[10]=new TileInfo01();
		tileInfos[10].type=0;
		tileInfos[10].angles=	new float[]{73.221344f, 180f, 98.573105f};
		tileInfos[10].connections=new int[]{0,9,2};
		tileInfos[10].backEdgeToMe=new int[]{3,1,1};

		tileInfos[11]=new TileInfo01();
		tileInfos[11].type=0;
		tileInfos[11].angles=	new float[]{180f, 98.573105f, 98.573105f};
		tileInfos[11].connections=new int[]{9,3,2};
		tileInfos[11].backEdgeToMe=new int[]{0,3,2};

		return tileInfos;
	}


	/// <summary>
	/// The table comes from ThornTable, and BuildCatalogueShape turns it into the Shape tagged
	/// THORN.
	/// </summary>
	public Shape CreateThorn()
	{
		return BuildCatalogueShape(ThornTable(), BasicPrimitive.THORN);
	}

	/// <summary>
	/// Static and free of shared state. It returns eleven tiles: one with four edges (tile 0), two
	/// with five (1 and 2) and eight with three (3 to 10).
	/// </summary>
	static TileInfo01[] ThornTable()
	{
		TileInfo01 []tileInfos=new TileInfo01[10+1];
		tileInfos[0]=new TileInfo01();
		tileInfos[0].type=2;
		// Edge 0, with 121.09093, leads to tile 1, whose angles[0] carries the same value. Edge 2,
		// with 58.90907, leads to tile 2, and tile 2's angles[0] matches it.
		tileInfos[0].angles=	new float[]{121.09093f, 73.221344f, 58.90907f, 73.221344f};
		tileInfos[0].connections=new int[]{1,3,2,7};
		tileInfos[0].backEdgeToMe=new int[]{0,0,0,0};

		tileInfos[1]=new TileInfo01();
		tileInfos[1].type=1;
		tileInfos[1].angles=	new float[]{121.09093f, 81.426895f, 81.426895f, 81.426895f, 81.426895f};
		tileInfos[1].connections=new int[]{0,8, 10,6, 4};
		// Edges 1 to 4 go to four different tiles (8, 10, 6, 4), each through that tile's edge 2.
		tileInfos[1].backEdgeToMe=new int[]{0,2, 2,2, 2};

		tileInfos[2]=new TileInfo01();
		tileInfos[2].type=1;
		tileInfos[2].angles=	new float[]{58.90907f, 98.573105f, 98.573105f, 98.573105f, 98.573105f};
		tileInfos[2].connections=new int[]{0,3, 5,9, 7};
		tileInfos[2].backEdgeToMe=new int[]{2,1, 2,2, 2};

		tileInfos[3]=new TileInfo01();
		tileInfos[3].type=0;
		tileInfos[3].angles=	new float[]{73.221344f, 98.573105f, 180f};
		tileInfos[3].connections=new int[]{0,2,4};
		tileInfos[3].backEdgeToMe=new int[]{1,1,1};

		tileInfos[4]=new TileInfo01();
		tileInfos[4].type=0;
		tileInfos[4].angles=	new float[]{180f, 180f, 81.426895f};
		tileInfos[4].connections=new int[]{5,3,1};
		tileInfos[4].backEdgeToMe=new int[]{0,2,4};

		tileInfos[5]=new TileInfo01();
		tileInfos[5].type=0;
		tileInfos[5].angles=	new float[]{180f, 180f, 98.573105f};
		tileInfos[5].connections=new int[]{4,6,2};
		tileInfos[5].backEdgeToMe=new int[]{0,1,2};

		tileInfos[6]=new TileInfo01();
		tileInfos[6].type=0;
		// Tiles 6 and 10 meet each other through edge 0, and both carry 33.55737 there.
		tileInfos[6].angles=	new float[]{33.55737f, 180f, 81.426895f};
		tileInfos[6].connections=new int[]{10,5,1};
		tileInfos[6].backEdgeToMe=new int[]{0,1,3};

		tileInfos[7]=new TileInfo01();
		tileInfos[7].type=0;
		tileInfos[7].angles=	new float[]{73.221344f, 180f, 98.573105f};
		tileInfos[7].connections=new int[]{0,8,2};
		tileInfos[7].backEdgeToMe=new int[]{3,1,4};

		tileInfos[8]=new TileInfo01();
		tileInfos[8].type=0;
		tileInfos[8].angles=	new float[]{180f, 180f, 81.426895f};
		tileInfos[8].connections=new int[]{9,7,1};
		tileInfos[8].backEdgeToMe=new int[]{0,1,1};

		tileInfos[9]=new TileInfo01();
		tileInfos[9].type=0;
		tileInfos[9].angles=	new float[]{180f, 180f, 98.573105f};
		tileInfos[9].connections=new int[]{8,10,2};
		tileInfos[9].backEdgeToMe=new int[]{0,1,3};

		tileInfos[10]=new TileInfo01();
		tileInfos[10].type=0;
		tileInfos[10].angles=	new float[]{33.55737f, 180f, 81.426895f};
		tileInfos[10].connections=new int[]{6,9,1};
		tileInfos[10].backEdgeToMe=new int[]{0,1,2};

		return tileInfos;
	}
}
