/*
 * Supplies three catalogue shapes with eight, nine and ten sides. Each one passes a fixed table of
 * tiles to BuildCatalogueShape together with its BasicPrimitive value. A table with n sides lists
 * n five-edged type 1 tiles for the base ring, then n more for the top ring, then n four-edged
 * type 2 tiles for the middle ring, so indices run 0..n-1, n..2n-1 and 2n..3n-1. For each edge of
 * a tile, connections names the neighbour tile, backEdgeToMe names the neighbour's edge that
 * points back, and angles gives the value on that edge. The table methods keep no state and build
 * a new array on every call.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class PrimManager:MonoBehaviour {

	/// <summary>
	/// Builds the eight-sided shape and returns whatever BuildCatalogueShape makes of the table; a
	/// new table is passed on each call.
	/// </summary>
	public Shape CreateTallOctBipyramidPrism() {
		// The table and the enum value are the only two inputs, so they have to describe the same
		// shape; pairing a table with another shape's BasicPrimitive value gives no error here.
		return BuildCatalogueShape(TallOctBipyramidPrismTable(), BasicPrimitive.TALL_OCT_BIPYRAMID_PRISM);
	}

	/// <summary>
	/// Base tile i (0..7) uses edge 0 for middle tile 16+i, edges 1 and 2 for base tile i+1, and
	/// edges 3 and 4 for base tile i-1, wrapping so that tile 7 meets tile 0. Top tile 8+k also
	/// points edge 0 into the middle ring, but at 16 + (8-k) mod 8, so the top ring runs the other
	/// way round. For example, tile 8 meets middle 16, tile 9 meets middle 23, and tile 15 meets
	/// middle 17.
	/// </summary>
	static TileInfo01[] TallOctBipyramidPrismTable() {
		// Neighbouring pyramid tiles pair their edges crosswise: edge 1 meets the neighbour's edge
		// 4, and edge 2 meets its edge 3, so backEdgeToMe reads 4, 3, 2, 1 after its first entry.
		// That first entry is 0 in the base ring and 2 in the top ring, because middle tiles face
		// the base with edge 0 and the top with edge 2. The first angle of a pyramid tile equals
		// the angle on middle edges 0 and 2, so each joint carries one value from both sides.
		return new TileInfo01[] {
			// base
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 16, 1, 1, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 17, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 18, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 19, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 20, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 21, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 22, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 23, 0, 0, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			// top
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 16, 9, 9, 15, 15 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 23, 10, 10, 8, 8 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 22, 11, 11, 9, 9 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 21, 12, 12, 10, 10 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 20, 13, 13, 11, 11 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 19, 14, 14, 12, 12 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 18, 15, 15, 13, 13 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 141.43903f, 145.1764f, 145.1764f, 145.1764f, 145.1764f }, connections = new[] { 17, 8, 8, 14, 14 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			// middle
			new TileInfo01 { type = 2, angles = new[] { 141.43903f, 135f, 141.43903f, 135f }, connections = new[] { 0, 23, 8, 17 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 141.43903f, 135f, 141.43903f, 135f }, connections = new[] { 1, 16, 15, 18 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 141.43903f, 135f, 141.43903f, 135f }, connections = new[] { 2, 17, 14, 19 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 141.43903f, 135f, 141.43903f, 135f }, connections = new[] { 3, 18, 13, 20 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 141.43903f, 135f, 141.43903f, 135f }, connections = new[] { 4, 19, 12, 21 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 141.43903f, 135f, 141.43903f, 135f }, connections = new[] { 5, 20, 11, 22 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 141.43903f, 135f, 141.43903f, 135f }, connections = new[] { 6, 21, 10, 23 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
            new TileInfo01 { type = 2, angles = new[] { 141.43903f, 135f, 141.43903f, 135f }, connections = new[] { 7, 22, 9, 16 }, backEdgeToMe = new[] { 0, 3, 0, 1 } }
		};
    }
	
	/// <summary>
	/// Builds the nine-sided shape the same way as the eight-sided one, using the nine-sided table
	/// and its own BasicPrimitive value.
	/// </summary>
	public Shape CreateTallNonaBipyramidPrism() {
		return BuildCatalogueShape(TallNonaBipyramidPrismTable(), BasicPrimitive.TALL_NONA_BIPYRAMID_PRISM);
	}

	/// <summary>
	/// With nine tiles per ring, the base is 0..8, the top is 9..17 and the middle is 18..26. As a
	/// worked case, middle tile 20 (i = 2) names base 2 on edge 0, middle 19 on edge 1, top 9 +
	/// (9-2) = 16 on edge 2 and middle 21 on edge 3, which gives its row {2, 19, 16, 21}. Wrapping
	/// shows at the ends: base 8 names tile 0 on edges 1 and 2, and middle 26 names 18 on edge 3.
	/// </summary>
	static TileInfo01[] TallNonaBipyramidPrismTable() {
		// Compared with the eight-sided table, every index is shifted to fit a ring size of 9, and
		// the angle values change, with 140 on middle-to-middle edges. The backEdgeToMe rows are
		// identical to the eight-sided ones because they depend only on the order of edges, not on
		// the ring size. Adding a tile to one ring without renumbering the later rings would leave
		// connections pointing at the wrong tiles.
		return new TileInfo01[] {
			// base
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 18, 1, 1, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 19, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 20, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 21, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 22, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 23, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 24, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 25, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 26, 0, 0, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			// top
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 18, 10, 10, 17, 17 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 26, 11, 11, 9, 9 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 25, 12, 12, 10, 10 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
            new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 24, 13, 13, 11, 11 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 23, 14, 14, 12, 12 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 22, 15, 15, 13, 13 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 21, 16, 16, 14, 14 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 20, 17, 17, 15, 15 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
            new TileInfo01 { type = 1, angles = new[] { 134.81424f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 19, 9, 9, 16, 16 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			// middle
			new TileInfo01 { type = 2, angles = new[] { 134.81424f, 140f, 134.81424f, 140f }, connections = new[] { 0, 26, 9, 19 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 134.81424f, 140f, 134.81424f, 140f }, connections = new[] { 1, 18, 17, 20 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 134.81424f, 140f, 134.81424f, 140f }, connections = new[] { 2, 19, 16, 21 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
            new TileInfo01 { type = 2, angles = new[] { 134.81424f, 140f, 134.81424f, 140f }, connections = new[] { 3, 20, 15, 22 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 134.81424f, 140f, 134.81424f, 140f }, connections = new[] { 4, 21, 14, 23 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 134.81424f, 140f, 134.81424f, 140f }, connections = new[] { 5, 22, 13, 24 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 134.81424f, 140f, 134.81424f, 140f }, connections = new[] { 6, 23, 12, 25 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 134.81424f, 140f, 134.81424f, 140f }, connections = new[] { 7, 24, 11, 26 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
            new TileInfo01 { type = 2, angles = new[] { 134.81424f, 140f, 134.81424f, 140f }, connections = new[] { 8, 25, 10, 18 }, backEdgeToMe = new[] { 0, 3, 0, 1 } }
		};
    }
	
	/// <summary>
	/// Builds the ten-sided shape the same way as the other two, using the ten-sided table and its
	/// own BasicPrimitive value.
	/// </summary>
	public Shape CreateTallDecaBipyramidPrism() {
		return BuildCatalogueShape(TallDecaBipyramidPrismTable(), BasicPrimitive.TALL_DECA_BIPYRAMID_PRISM);
	}

	/// <summary>
	/// With ten tiles per ring, the base is 0..9, the top is 10..19 and the middle is 20..29. Top
	/// tile 10+k points edge 0 at middle 20 + (10-k) mod 10. For example, tile 11 names middle 29
	/// with back edge 2, and middle 29 names top 11 on its edge 2 with back edge 0, which closes
	/// the link from both ends. Tile 10 is the one case where k = 0, so it meets middle 20, the
	/// same middle tile that base 0 meets.
	/// </summary>
	static TileInfo01[] TallDecaBipyramidPrismTable() {
		// Every link is listed from both ends. If tile a edge e names tile b with back edge f,
		// then tile b edge f names a with back edge e, and both edges carry the same angle. For
		// example, tile 0 edge 1 names tile 1 with back edge 4, and tile 1 edge 4 names tile 0
		// with back edge 1. Edges between middle tiles use 144, which is 180 - 360/10; the other shapes
		// use 135 = 180 - 360/8 and 140 = 180 - 360/9.
		return new TileInfo01[] {
			// base
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 20, 1, 1, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 21, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 22, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 23, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 24, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 25, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 26, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 27, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 28, 9, 9, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 29, 0, 0, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			// top
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 20, 11, 11, 19, 19 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 29, 12, 12, 10, 10 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 28, 13, 13, 11, 11 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 27, 14, 14, 12, 12 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 26, 15, 15, 13, 13 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 25, 16, 16, 14, 14 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 24, 17, 17, 15, 15 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 23, 18, 18, 16, 16 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 22, 19, 19, 17, 17 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 127.377365f, 158.3754f, 158.3754f, 158.3754f, 158.3754f }, connections = new[] { 21, 10, 10, 18, 18 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			// middle
			new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 0, 29, 10, 21 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 1, 20, 19, 22 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 2, 21, 18, 23 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 3, 22, 17, 24 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 4, 23, 16, 25 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 5, 24, 15, 26 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 6, 25, 14, 27 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 7, 26, 13, 28 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 8, 27, 12, 29 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
            new TileInfo01 { type = 2, angles = new[] { 127.377365f, 144f, 127.377365f, 144f }, connections = new[] { 9, 28, 11, 20 }, backEdgeToMe = new[] { 0, 3, 0, 1 } }
		};
    }
}
