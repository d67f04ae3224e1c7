/*
 * Recognises whether a list of tile records forms one of the catalogue solids, and builds those
 * solids from the same records. Each solid is a table of TileInfo01 rows: a tile type and, per
 * edge, the joined tile, the fold angle and the edge met on the far side. The recognisers hand a
 * table to MatchesTileTable, which compares count and type mix, then lets MatchFrom map table
 * tiles onto given tiles in breadth-first order, with TileFits checking each step and NarrowUpways
 * tracking which way up each tile reads. The builders hand a table to BuildCatalogueShape, which
 * stages tiles in the shared tiles list.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class PrimManager : MonoBehaviour
{
	// Largest difference in degrees between a measured angle and the catalogue value that still counts
	// as equal.
	const float CATALOGUE_ANGLE_TOLERANCE = 2f;

	/// <summary>
	/// Four equilateral tiles, each joined to the three others by one edge. Every joint must read
	/// within 2 degrees of 70.52878 on both of its tiles, or of 289.47122 on a tile that is being
	/// read upside down.
	/// </summary>
	public bool IsTetrahedron(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TetrahedronTable());
	}

	/// <summary>
	/// Five tiles: the two equilateral ends must each meet all three squares at 90 degrees, and
	/// each square meets the other two squares at 60. A set where a square touches only one end
	/// fails in TileFits on its count of distinct neighbours.
	/// </summary>
	public bool IsWedge(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, WedgeTable());
	}

	/// <summary>
	/// The one square must have four triangle neighbours at about 54.73561 degrees, and each
	/// triangle also meets its two triangle neighbours at about 109.47122. Five tiles with two
	/// squares fail on the type count before any search starts.
	/// </summary>
	public bool IsPyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, PyramidTable());
	}

	/// <summary>
	/// Six squares with four distinct neighbours each and every joint at 90 degrees. Since 360 - 90
	/// is 270, a joint measured near 270 passes only on a tile whose way-up bits still allow the
	/// flipped reading.
	/// </summary>
	public bool IsCube(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, CubeTable());
	}

	/// <summary>
	/// One square and four isosceles tiles; each isosceles tile meets the square by one edge at
	/// about 75.03678 and each of its two isosceles neighbours by two edges at about 93.82256, so
	/// NarrowUpways compares two-angle lists for those pairs.
	/// </summary>
	public bool IsTallPyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallPyramidTable());
	}

	/// <summary>
	/// Same matching rules as the other recognisers, applied to the rows TallWedgeTable returns:
	/// equal count, equal type mix, then the mapped search with its angle checks.
	/// </summary>
	public bool IsTallWedge(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallWedgeTable());
	}

	/// <summary>
	/// One equilateral base meeting three isosceles tiles at about 81.426895; the isosceles tiles
	/// meet one another by leg pairs at about 62.18187. Every tile, base included, has three
	/// distinct neighbours.
	/// </summary>
	public bool IsTallTetrahedron(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallTetrahedronTable());
	}

	/// <summary>
	/// Four isosceles tiles in two base-to-base pairs at about 29.926435, with every leg pair
	/// joining across the pairs at 86.33. With one tile type only, the search is decided by angles
	/// and neighbour sets alone.
	/// </summary>
	public bool IsTomahawk(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TomahawkTable());
	}

	/// <summary>
	/// Eight equilateral tiles with three distinct neighbours each and every joint near 109.47122.
	/// With every joint alike, the type count and the neighbour graph carry the check beyond that
	/// single angle.
	/// </summary>
	public bool IsOctahedron(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, OctahedronTable());
	}

	/// <summary>
	/// Two squares, each meeting four triangles at about 103.83616; each triangle meets one square
	/// and two triangles, the triangle joints at about 127.5516. The squares may not touch each
	/// other, since a square's neighbour set must match the table's exactly.
	/// </summary>
	public bool IsSmallDrum(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, SmallDrumTable());
	}

	/// <summary>
	/// Two squares meeting eight isosceles tiles by their base edges at about 96.14; the isosceles
	/// tiles meet one another by leg pairs at about 133.4386, so each isosceles tile has three
	/// distinct neighbours.
	/// </summary>
	public bool IsTallDrum(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallDrumTable());
	}

	/// <summary>
	/// Two equilateral tiles, each joined by base edges to three isosceles tiles at about
	/// 98.573105; the six isosceles tiles meet one another by leg pairs at about 117.8181.
	/// </summary>
	public bool IsTallOctohedron(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallOctohedronTable());
	}

	/// <summary>
	/// Matched under the same count, type and angle rules against the rows RampTable returns.
	/// </summary>
	public bool IsRamp(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, RampTable());
	}

	/// <summary>
	/// Matched under the same count, type and angle rules against the rows ThornTable returns.
	/// </summary>
	public bool IsThorn(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, ThornTable());
	}

	/// <summary>
	/// The 180-degree joints inside each flat hexagon read the same either way up, since 360 - 180
	/// is 180, so they never narrow a tile's way-up bits; only the 98.89943 and 145.22189 joints
	/// can.
	/// </summary>
	public bool IsHexAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, HexAntiprismTable());
	}

	/// <summary>
	/// Each equilateral tile has one joint near 141.05756 and two near 70.52878. Edge numbers are
	/// never compared, so it does not matter which edge of a measured tile carries the wider angle,
	/// only which neighbour it faces.
	/// </summary>
	public bool IsTriDipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TriDipyramidTable());
	}

	/// <summary>
	/// Isosceles tiles joined base to base across the middle at about 162.85379 and by leg pairs at
	/// about 62.18186; every tile has three distinct neighbours.
	/// </summary>
	public bool IsTallTriDipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallTriDipyramidTable());
	}

	/// <summary>
	/// Equilateral tiles meet each other at about 70.52878, isosceles tiles meet each other by leg
	/// pairs at about 62.18186, and the two halves join at about 151.95567; six equilateral tiles
	/// fail on the type count.
	/// </summary>
	public bool IsHybridTriDipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, HybridTriDipyramidTable());
	}

	/// <summary>
	/// Every joint in the table is 125.26439, so once the types agree the search is decided by the
	/// neighbour graph: each square must meet four triangles and each triangle three squares.
	/// </summary>
	public bool IsCuboctahedron(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, CuboctahedronTable());
	}

	/// <summary>
	/// Equilateral pairs meet at about 109.47122, isosceles pairs by leg pairs at about 93.82255,
	/// and each equilateral tile meets one isosceles base at about 129.77239.
	/// </summary>
	public bool IsHybridOctahedron(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, HybridOctahedronTable());
	}

	/// <summary>
	/// Hexagon joints read 180 and fix nothing about way up; the hexagon-to-band joints near
	/// 93.96713 and the band joints near 148.99182 are the ones that narrow it.
	/// </summary>
	public bool IsTallHexAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallHexAntiprismTable());
	}

	/// <summary>
	/// Joints within each five-tile cap read about 138.18969 and across the middle about 74.75474.
	/// With one tile type throughout, the first step of the search may try every given tile as the
	/// image of table tile 0.
	/// </summary>
	public bool IsPentBipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, PentBipyramidTable());
	}

	/// <summary>
	/// Isosceles tiles meeting base to base at about 138.36649 and by leg pairs at about 113.34613.
	/// </summary>
	public bool IsTallPentBipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallPentBipyramidTable());
	}

	/// <summary>
	/// Four joint sizes, 90, 109.47122, 135 and 144.73561; squares meet squares at 90 across the
	/// middle and at 135 next to the end squares, and the triangles meet each other at 109.47122.
	/// </summary>
	public bool IsSquareBicupola(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, SquareBicupolaTable());
	}

	/// <summary>
	/// Only 135 and 144.73561 occur, so the check leans on neighbour sets: triangles meet only
	/// squares, and every square has four distinct neighbours.
	/// </summary>
	public bool IsSquareBicupolaPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, SquareBicupolaPrismTable());
	}

	/// <summary>
	/// The band triangles meet one another at 153.96238 and the caps at 141.59452 or 151.33013, and
	/// the search must keep each tile's way-up reading the same across all of its joints.
	/// </summary>
	public bool IsSquareBicupolaAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, SquareBicupolaAntiprismTable());
	}

	/// <summary>
	/// Base joints near 115.15538 and leg-pair joints near 137.03099; each tile has three distinct
	/// neighbours, its base partner and two ring neighbours.
	/// </summary>
	public bool IsTallHeptBipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallHeptBipyramidTable());
	}

	/// <summary>
	/// Base joints near 102.87803 and leg-pair joints near 145.17638.
	/// </summary>
	public bool IsTallOctBipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallOctBipyramidTable());
	}

	/// <summary>
	/// Base joints near 89.62847 and leg-pair joints near 152.10185. A base joint measured near
	/// 270.37153 matches only on a tile that is being read upside down.
	/// </summary>
	public bool IsTallNonaBipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallNonaBipyramidTable());
	}

	/// <summary>
	/// Base joints near 74.75474 and leg-pair joints near 158.37537.
	/// </summary>
	public bool IsTallDecaBipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallDecaBipyramidTable());
	}

	/// <summary>
	/// Base joints near 56.87318 and leg-pair joints near 164.58024.
	/// </summary>
	public bool IsTallHendecaBipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallHendecaBipyramidTable());
	}

	/// <summary>
	/// Twenty-four isosceles tiles; base joints near 31.00818 and leg-pair joints near 172.0658.
	/// Each table tile has three distinct neighbours, which TileFits compares before any angle.
	/// </summary>
	public bool IsTallDodecaBipyramid(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallDodecaBipyramidTable());
	}

	/// <summary>
	/// Same rules against the rows PentBipyramidPrismTable returns; a list of another length is
	/// refused on count alone.
	/// </summary>
	public bool IsPentBipyramidPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, PentBipyramidPrismTable());
	}

	/// <summary>
	/// Same rules against the rows TallPentBipyramidPrismTable returns; a list of another length is
	/// refused on count alone.
	/// </summary>
	public bool IsTallPentBipyramidPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallPentBipyramidPrismTable());
	}

	/// <summary>
	/// Same rules against the rows TallHeptBipyramidPrismTable returns; a list of another length is
	/// refused on count alone.
	/// </summary>
	public bool IsTallHeptBipyramidPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallHeptBipyramidPrismTable());
	}

	/// <summary>
	/// Same rules against the rows TallOctBipyramidPrismTable returns; a list of another length is
	/// refused on count alone.
	/// </summary>
	public bool IsTallOctBipyramidPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallOctBipyramidPrismTable());
	}

	/// <summary>
	/// Same rules against the rows TallNonaBipyramidPrismTable returns; a list of another length is
	/// refused on count alone.
	/// </summary>
	public bool IsTallNonaBipyramidPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallNonaBipyramidPrismTable());
	}

	/// <summary>
	/// Same rules against the rows TallDecaBipyramidPrismTable returns; a list of another length is
	/// refused on count alone.
	/// </summary>
	public bool IsTallDecaBipyramidPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallDecaBipyramidPrismTable());
	}

	/// <summary>
	/// Isosceles caps meet the square band by base edges at about 118.43659, squares meet squares
	/// at about 147.27273, and leg pairs read about 164.58024; each square has four distinct
	/// neighbours, two squares and two isosceles tiles.
	/// </summary>
	public bool IsTallHendecaBipyramidPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallHendecaBipyramidPrismTable());
	}

	/// <summary>
	/// Isosceles caps meet the squares at about 105.50409, neighbouring squares meet at 150, and
	/// leg pairs read about 172.06574.
	/// </summary>
	public bool IsTallDodecaBipyramidPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallDodecaBipyramidPrismTable());
	}

	/// <summary>
	/// Flat-hexagon joints at 180 never narrow the way-up bits; triangles meet squares at 90 and
	/// squares meet squares at 120. Each square must have four distinct neighbours, two triangles
	/// and two squares.
	/// </summary>
	public bool IsHexPrism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, HexPrismTable());
	}

	/// <summary>
	/// Every joint is 138.18969 and every tile equilateral, so only the neighbour graph tells this
	/// solid apart from another equilateral set of the same size with the same angle.
	/// </summary>
	public bool IsPentBipyramidAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, PentBipyramidAntiprismTable());
	}

	/// <summary>
	/// Isosceles caps meet the equilateral band at about 169.99556, band tiles meet each other at
	/// about 138.18969, and cap leg pairs read about 113.34613.
	/// </summary>
	public bool IsTallPentBipyramidAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallPentBipyramidAntiprismTable());
	}

	/// <summary>
	/// Caps meet the band at about 155.14995, band tiles meet each other at about 150.22226, and
	/// cap leg pairs read about 137.03099.
	/// </summary>
	public bool IsTallHeptBipyramidAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallHeptBipyramidAntiprismTable());
	}

	/// <summary>
	/// Caps meet the band at about 148.03353, band tiles meet each other at about 153.96238, and
	/// cap leg pairs read about 145.17638.
	/// </summary>
	public bool IsTallOctBipyramidAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallOctBipyramidAntiprismTable());
	}

	/// <summary>
	/// Eighteen isosceles and eighteen equilateral tiles; caps meet the band at about 140.65721,
	/// band tiles meet each other at about 156.8662, and cap leg pairs read about 152.1019.
	/// </summary>
	public bool IsTallNonaBipyramidAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallNonaBipyramidAntiprismTable());
	}

	/// <summary>
	/// Same rules against the rows TallDecaBipyramidAntiprismTable returns; a list of another
	/// length is refused on count alone.
	/// </summary>
	public bool IsTallDecaBipyramidAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallDecaBipyramidAntiprismTable());
	}

	/// <summary>
	/// Caps meet the band at about 123.19822, band tiles meet each other at about 161.08325, and
	/// cap leg pairs read about 164.58024.
	/// </summary>
	public bool IsTallHendecaBipyramidAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallHendecaBipyramidAntiprismTable());
	}

	/// <summary>
	/// Caps meet the band at about 109.86332, band tiles meet each other at about 162.66285, and
	/// cap leg pairs read about 172.06574.
	/// </summary>
	public bool IsTallDodecaBipyramidAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallDodecaBipyramidAntiprismTable());
	}

	/// <summary>
	/// Caps meet the band at about 107.45209, cap leg pairs read about 172.06574 and band leg pairs
	/// about 164.5051. With one tile type throughout, the first step may try any given tile.
	/// </summary>
	public bool IsTallDodecaBipyramidIsocAntiprism(List<TileInfo01> tileInfos) {
		return MatchesTileTable(tileInfos, TallDodecaBipyramidIsocAntiprismTable());
	}

	/// <summary>
	/// tileInfos is not read; the answer is false for any list, null and empty included.
	/// </summary>
	public bool IsVellatraHedron(List<TileInfo01> tileInfos) {
		// No solid is known for this name, so there is no table to compare against.
		return false;
	}

	/// <summary>
	/// tileInfos is not read; the answer is false for any list, null and empty included.
	/// </summary>
	public bool IsLormetorHedron(List<TileInfo01> tileInfos) {
		// No solid is known for this name, so there is no table to compare against.
		return false;
	}

	/// <summary>
	/// tileInfos is not read; the answer is false for any list, null and empty included.
	/// </summary>
	public bool IsAxehead(List<TileInfo01> tileInfos) {
		// No solid is known for this name, so there is no table to compare against.
		return false;
	}

	/// <summary>
	/// tileInfos is not read; the answer is false for any list, null and empty included.
	/// </summary>
	public bool IsDoorstop(List<TileInfo01> tileInfos) {
		// No solid is known for this name, so there is no table to compare against.
		return false;
	}

	/// <summary>
	/// Builds from the table IsHexAntiprism checks against, so editing HexAntiprismTable changes
	/// both the built solid and what is recognised as it; the result carries HEX_ANTIPRISM in
	/// primIndex.
	/// </summary>
	public Shape CreateHexAntiprism() {
		return BuildCatalogueShape(HexAntiprismTable(), BasicPrimitive.HEX_ANTIPRISM);
	}

	/// <summary>
	/// The returned shape's primIndex is TRI_DIPYRAMID, the value GetPrimTemplate compares when it
	/// searches the master inventory.
	/// </summary>
	public Shape CreateTriDipyramid() {
		return BuildCatalogueShape(TriDipyramidTable(), BasicPrimitive.TRI_DIPYRAMID);
	}

	/// <summary>
	/// Each call stages a fresh tile list, since TallTriDipyramidTable returns new rows every time
	/// it is called.
	/// </summary>
	public Shape CreateTallTriDipyramid() {
		return BuildCatalogueShape(TallTriDipyramidTable(), BasicPrimitive.TALL_TRI_DIPYRAMID);
	}

	/// <summary>
	/// Passes the hybrid table's rows in their listed order to BuildCatalogueShape and tags the
	/// shape HYBRID_TRI_DIPYRAMID.
	/// </summary>
	public Shape CreateHybridTriDipyramid() {
		return BuildCatalogueShape(HybridTriDipyramidTable(), BasicPrimitive.HYBRID_TRI_DIPYRAMID);
	}

	/// <summary>
	/// Tagged CUBOCTAHEDRON; built from the same rows IsCuboctahedron compares against.
	/// </summary>
	public Shape CreateCuboctahedron() {
		return BuildCatalogueShape(CuboctahedronTable(), BasicPrimitive.CUBOCTAHEDRON);
	}

	/// <summary>
	/// Tagged HYBRID_OCTAHEDRON; the equilateral half and the isosceles half come from one table of
	/// eight rows.
	/// </summary>
	public Shape CreateHybridOctahedron() {
		return BuildCatalogueShape(HybridOctahedronTable(), BasicPrimitive.HYBRID_OCTAHEDRON);
	}

	/// <summary>
	/// Built from the same rows IsTallHexAntiprism compares against and tagged TALL_HEX_ANTIPRISM.
	/// </summary>
	public Shape CreateTallHexAntiprism() {
		return BuildCatalogueShape(TallHexAntiprismTable(), BasicPrimitive.TALL_HEX_ANTIPRISM);
	}

	/// <summary>
	/// Tagged PENT_BIPYRAMID; the ten-row table is shared with IsPentBipyramid.
	/// </summary>
	public Shape CreatePentBipyramid() {
		return BuildCatalogueShape(PentBipyramidTable(), BasicPrimitive.PENT_BIPYRAMID);
	}

	/// <summary>
	/// Tagged TALL_PENT_BIPYRAMID; the table is shared with IsTallPentBipyramid, so both change
	/// together.
	/// </summary>
	public Shape CreateTallPentBipyramid() {
		return BuildCatalogueShape(TallPentBipyramidTable(), BasicPrimitive.TALL_PENT_BIPYRAMID);
	}

	/// <summary>
	/// Tagged SQUARE_BICUPOLA; tiles are staged in row order, end square first.
	/// </summary>
	public Shape CreateSquareBicupola() {
		return BuildCatalogueShape(SquareBicupolaTable(), BasicPrimitive.SQUARE_BICUPOLA);
	}

	/// <summary>
	/// Tagged SQUARE_BICUPOLA_PRISM; shares its table with IsSquareBicupolaPrism.
	/// </summary>
	public Shape CreateSquareBicupolaPrism() {
		return BuildCatalogueShape(SquareBicupolaPrismTable(), BasicPrimitive.SQUARE_BICUPOLA_PRISM);
	}

	/// <summary>
	/// Tagged SQUARE_BICUPOLA_ANTIPRISM; shares its table with IsSquareBicupolaAntiprism.
	/// </summary>
	public Shape CreateSquareBicupolaAntiprism() {
		return BuildCatalogueShape(SquareBicupolaAntiprismTable(), BasicPrimitive.SQUARE_BICUPOLA_ANTIPRISM);
	}

	/// <summary>
	/// Tagged TALL_HEPT_BIPYRAMID; shares its table with IsTallHeptBipyramid.
	/// </summary>
	public Shape CreateTallHeptBipyramid() {
		return BuildCatalogueShape(TallHeptBipyramidTable(), BasicPrimitive.TALL_HEPT_BIPYRAMID);
	}

	/// <summary>
	/// Tagged TALL_OCT_BIPYRAMID; shares its table with IsTallOctBipyramid.
	/// </summary>
	public Shape CreateTallOctBipyramid() {
		return BuildCatalogueShape(TallOctBipyramidTable(), BasicPrimitive.TALL_OCT_BIPYRAMID);
	}

	/// <summary>
	/// Tagged TALL_NONA_BIPYRAMID; shares its table with IsTallNonaBipyramid.
	/// </summary>
	public Shape CreateTallNonaBipyramid() {
		return BuildCatalogueShape(TallNonaBipyramidTable(), BasicPrimitive.TALL_NONA_BIPYRAMID);
	}

	/// <summary>
	/// Tagged TALL_DECA_BIPYRAMID; shares its table with IsTallDecaBipyramid.
	/// </summary>
	public Shape CreateTallDecaBipyramid() {
		return BuildCatalogueShape(TallDecaBipyramidTable(), BasicPrimitive.TALL_DECA_BIPYRAMID);
	}

	/// <summary>
	/// Tagged TALL_HENDECA_BIPYRAMID; shares its table with IsTallHendecaBipyramid.
	/// </summary>
	public Shape CreateTallHendecaBipyramid() {
		return BuildCatalogueShape(TallHendecaBipyramidTable(), BasicPrimitive.TALL_HENDECA_BIPYRAMID);
	}

	/// <summary>
	/// Tagged TALL_HENDECA_BIPYRAMID_PRISM; the caps and the square band come from one table,
	/// staged in row order.
	/// </summary>
	public Shape CreateTallHendecaBipyramidPrism() {
		return BuildCatalogueShape(TallHendecaBipyramidPrismTable(), BasicPrimitive.TALL_HENDECA_BIPYRAMID_PRISM);
	}

	/// <summary>
	/// Tagged TALL_DODECA_BIPYRAMID_PRISM; shares its table with IsTallDodecaBipyramidPrism.
	/// </summary>
	public Shape CreateTallDodecaBipyramidPrism() {
		return BuildCatalogueShape(TallDodecaBipyramidPrismTable(), BasicPrimitive.TALL_DODECA_BIPYRAMID_PRISM);
	}

	/// <summary>
	/// Tagged HEX_PRISM; the two hexagons are built from flat equilateral rows joined at 180
	/// degrees.
	/// </summary>
	public Shape CreateHexPrism() {
		return BuildCatalogueShape(HexPrismTable(), BasicPrimitive.HEX_PRISM);
	}

	/// <summary>
	/// Tagged PENT_BIPYRAMID_ANTIPRISM; shares its table with IsPentBipyramidAntiprism.
	/// </summary>
	public Shape CreatePentBipyramidAntiprism() {
		return BuildCatalogueShape(PentBipyramidAntiprismTable(), BasicPrimitive.PENT_BIPYRAMID_ANTIPRISM);
	}

	/// <summary>
	/// Tagged TALL_PENT_BIPYRAMID_ANTIPRISM; shares its table with IsTallPentBipyramidAntiprism.
	/// </summary>
	public Shape CreateTallPentBipyramidAntiprism() {
		return BuildCatalogueShape(TallPentBipyramidAntiprismTable(), BasicPrimitive.TALL_PENT_BIPYRAMID_ANTIPRISM);
	}

	/// <summary>
	/// Tagged TALL_HEPT_BIPYRAMID_ANTIPRISM; shares its table with IsTallHeptBipyramidAntiprism.
	/// </summary>
	public Shape CreateTallHeptBipyramidAntiprism() {
		return BuildCatalogueShape(TallHeptBipyramidAntiprismTable(), BasicPrimitive.TALL_HEPT_BIPYRAMID_ANTIPRISM);
	}

	/// <summary>
	/// Tagged TALL_OCT_BIPYRAMID_ANTIPRISM; shares its table with IsTallOctBipyramidAntiprism.
	/// </summary>
	public Shape CreateTallOctBipyramidAntiprism() {
		return BuildCatalogueShape(TallOctBipyramidAntiprismTable(), BasicPrimitive.TALL_OCT_BIPYRAMID_ANTIPRISM);
	}

	/// <summary>
	/// Tagged TALL_HENDECA_BIPYRAMID_ANTIPRISM; shares its table with
	/// IsTallHendecaBipyramidAntiprism.
	/// </summary>
	public Shape CreateTallHendecaBipyramidAntiprism() {
		return BuildCatalogueShape(TallHendecaBipyramidAntiprismTable(), BasicPrimitive.TALL_HENDECA_BIPYRAMID_ANTIPRISM);
	}

	/// <summary>
	/// Tagged TALL_DODECA_BIPYRAMID_ANTIPRISM; shares its table with
	/// IsTallDodecaBipyramidAntiprism.
	/// </summary>
	public Shape CreateTallDodecaBipyramidAntiprism() {
		return BuildCatalogueShape(TallDodecaBipyramidAntiprismTable(), BasicPrimitive.TALL_DODECA_BIPYRAMID_ANTIPRISM);
	}

	/// <summary>
	/// Tagged TALL_DODECA_BIPYRAMID_ISOC_ANTIPRISM; every tile staged from this table is isosceles.
	/// </summary>
	public Shape CreateTallDodecaBipyramidIsocAntiprism() {
		return BuildCatalogueShape(TallDodecaBipyramidIsocAntiprismTable(), BasicPrimitive.TALL_DODECA_BIPYRAMID_ISOC_ANTIPRISM);
	}

	/// <summary>
	/// Gives null on every call, so a caller has to check the result before using it.
	/// </summary>
	public Shape CreateVellatraHedron() {
		// The name gives no solid that can be worked out from the four tile types, so there is nothing
		// to build.
		return null;
	}

	/// <summary>
	/// Gives null on every call, so a caller has to check the result before using it.
	/// </summary>
	public Shape CreateLormetorHedron() {
		// The name gives no solid that can be worked out from the four tile types, so there is nothing
		// to build.
		return null;
	}

	/// <summary>
	/// Gives null on every call, so a caller has to check the result before using it.
	/// </summary>
	public Shape CreateAxehead() {
		// The name gives no solid that can be worked out from the four tile types, so there is nothing
		// to build.
		return null;
	}

	/// <summary>
	/// Gives null on every call, so a caller has to check the result before using it.
	/// </summary>
	public Shape CreateDoorstop() {
		// The name gives no solid that can be worked out from the four tile types, so there is nothing
		// to build.
		return null;
	}

	// Builds a catalogue solid from its tile table, the same way the other Create builders do.
	Shape BuildCatalogueShape(TileInfo01[] tileInfos, BasicPrimitive basicPrim) {
		// The tiles field serves as a staging list: the tiles BuildTileListFromTileInfos makes
		// from the table are appended to it, and CreateShape reads it on the next line.
		tiles.AddRange(Shape.BuildTileListFromTileInfos(tileInfos));

		// Built at the origin, with the third argument true for every catalogue solid built here.
		Shape s = CreateShape(tiles, Vector3.zero, true);
		// primIndex is a byte, so the enum value is narrowed to it; this is the value
		// GetPrimTemplate compares when it looks a template up by index.
		s.primIndex = (byte) basicPrim;

		// Cleared after the build, once CreateShape has read it, so the next builder that stages
		// tiles starts from an empty list.
		tiles.Clear();

		return s;
	}

	/// <summary>
	/// True when tileInfos is the solid of table, whatever order the tiles were put together in.
	/// Tiles are matched one by one, each next to one already matched, checking type, the set of
	/// neighbours and the angles on the edges shared with every matched neighbour. Edge numbers are
	/// not compared, so a tile may be turned any way round. A tile laid the other way up reads each
	/// of its angles as 360 minus the value, so every tile may match either way up.
	/// </summary>
	bool MatchesTileTable(List<TileInfo01> tileInfos, TileInfo01[] table) {
		// The table fixes the size; tileInfos must hold exactly this many entries, one per tile.
		int n = table.Length;
		// Null or a different count fails before anything else is read, so the per-tile checks
		// below never see a list of the wrong size.
		if (tileInfos == null || tileInfos.Count != n) {
			return false;
		}

		// One counter per tile type 0 to 3: incremented for each given tile, decremented for the
		// table tile at the same index, so zero in every slot means both lists hold the same mix
		// in any order. Example: given types 0, 0, 0, 2 against the tetrahedron's 0, 0, 0, 0 leave
		// slot 0 at -1 and slot 2 at +1.
		int[] typeCount = new int[4];
		for (int i = 0; i < n; i++) {
			TileInfo01 info = tileInfos[i];
			// Every entry needs connections and at least as many angles, since
			// EdgeAnglesByNeighbour reads angles[e] for each connection e.
			if (info == null || info.connections == null || info.angles == null || info.angles.Length < info.connections.Length) {
				return false;
			}
			// Also keeps typeCount's index in range for the given tiles; the table's own types are
			// used as they are.
			if (info.type < 0 || info.type > 3) {
				return false;
			}
			// Every edge must be joined to a tile in the list. An open edge, which DetectShape
			// stores as -1, or any index outside 0 to n - 1 rejects the set, so only sets with no
			// open edge can match.
			foreach (int c in info.connections) {
				if (c < 0 || c >= n) {
					return false;
				}
			}
			typeCount[info.type]++;
			// Pairing index i in both lists only visits each entry once; the given tiles need not
			// be in the table's order.
			typeCount[table[i].type]--;
		}
		// A nonzero slot means a type has too many or too few tiles.
		foreach (int count in typeCount) {
			if (count != 0) {
				return false;
			}
		}

		// Everything the recursive search shares goes into one object; only the way-up bits travel
		// separately, copied at each step.
		TileMatch match = new TileMatch();
		match.table = table;
		match.tileInfos = tileInfos;
		// Keyed i * n + j: for the table, the expected angles on the edges of tile i that join
		// tile j.
		match.tableAngles = EdgeAnglesByNeighbour(table);
		// The same for the given tiles; ToArray because the helpers take arrays.
		match.tileAngles = EdgeAnglesByNeighbour(tileInfos.ToArray());
		// Distinct neighbours per tile; TileFits compares their counts and walks them.
		match.tableNeighbours = Neighbours(table);
		match.tileNeighbours = Neighbours(tileInfos.ToArray());

		// Table tiles are taken breadth first, so each one after the first has a matched neighbour.
		match.order = new int[n];
		// parent[u] is the table tile from which u was first reached; MatchFrom takes candidates
		// for u from the neighbours of that parent's image.
		match.parent = new int[n];
		bool[] queued = new bool[n];
		// order[0] is already 0 from the new array, so the walk starts at table tile 0; ordered is
		// both the number queued and the next free slot.
		int ordered = 1;
		queued[0] = true;
		// The bound grows as tiles are queued, making this a breadth-first walk of the table's
		// neighbour graph. Example for the pyramid table: order becomes 0, 1, 2, 3, 4, every
		// triangle reached from the square.
		for (int k = 0; k < ordered; k++) {
			foreach (int u in match.tableNeighbours[match.order[k]]) {
				// queued keeps a tile from being put in order twice when several tiles list it.
				if (!queued[u]) {
					queued[u] = true;
					match.parent[u] = match.order[k];
					match.order[ordered++] = u;
				}
			}
		}
		// A table whose tiles are not all reachable from tile 0 can never be matched, whatever
		// tileInfos holds.
		if (ordered != n) {
			return false;
		}

		// map[t] is the given tile chosen for table tile t, -1 while unplaced; used marks given
		// tiles already chosen, so the mapping stays one-to-one.
		match.map = new int[n];
		match.used = new bool[n];
		for (int i = 0; i < n; i++) {
			match.map[i] = -1;
		}
		// Bit 1: the tile reads the table angles, bit 2: it reads 360 minus them.
		int[] upways = new int[n];
		// Every tile starts with both readings open; NarrowUpways clears a bit whenever a joint
		// rules that reading out.
		for (int i = 0; i < n; i++) {
			upways[i] = 3;
		}
		// Starts the search at depth 0, the first table tile in order.
		return MatchFrom(match, 0, upways);
	}

	/// <summary>
	/// State of one MatchesTileTable call, shared by every level of MatchFrom and read by TileFits.
	/// </summary>
	class TileMatch {
		/// <summary>
		/// Rows of the catalogue solid; indices into it are table tiles.
		/// </summary>
		public TileInfo01[] table;
		/// <summary>
		/// The tiles being recognised; indices into it are given tiles.
		/// </summary>
		public List<TileInfo01> tileInfos;
		/// <summary>
		/// Per ordered pair (i, j), keyed i * n + j, the angles on i's edges that join j; a missing
		/// key means i and j share no edge.
		/// </summary>
		public Dictionary<long, List<float>> tableAngles, tileAngles;
		/// <summary>
		/// Distinct neighbour indices per tile, in the order first met along its edges.
		/// </summary>
		public List<int>[] tableNeighbours, tileNeighbours;
		/// <summary>
		/// order is the breadth-first sequence of table tiles, parent the tile each was reached
		/// from, and map the given tile chosen for each table tile, or -1.
		/// </summary>
		public int[] order, parent, map;
		/// <summary>
		/// True for a given tile already taken by some table tile.
		/// </summary>
		public bool[] used;
	}

	/// <summary>
	/// Places table tile order[k], trying each fitting candidate and recursing, and returns true
	/// once every table tile has its own given tile that fits. It undoes its own map and used
	/// entries on a failed branch; upways needs no undo because TileFits hands back a copy.
	/// </summary>
	bool MatchFrom(TileMatch match, int k, int[] upways) {
		int n = match.table.Length;
		// Depth n means every table tile has been placed and checked against all of its placed
		// neighbours.
		if (k == n) {
			return true;
		}
		// The table tile placed at this depth.
		int t = match.order[k];
		IEnumerable<int> candidates;
		// The first tile has no placed parent, so any given tile may be its image; this is the
		// widest branch of the search.
		if (k == 0) {
			List<int> all = new List<int>();
			for (int i = 0; i < n; i++) {
				all.Add(i);
			}
			candidates = all;
		} else {
			// Each later tile was reached from a parent already placed, and a tile joined to the
			// parent in the table must be joined to the parent's image, so only that image's
			// neighbours are tried.
			candidates = match.tileNeighbours[match.map[match.parent[t]]];
		}
		// Tried in list order; the first candidate that leads to a full mapping wins and the rest
		// are not tried.
		foreach (int c in candidates) {
			// Keeps the mapping one-to-one: a given tile can stand for only one table tile.
			if (match.used[c]) {
				continue;
			}
			// Set before TileFits, which reads map for placed neighbours and counts the used
			// neighbours of c.
			match.map[t] = c;
			match.used[c] = true;
			// null when c cannot be t; otherwise the way-up bits narrowed by every joint between t
			// and its placed neighbours.
			int[] next = TileFits(match, t, c, upways);
			// The recursion carries the narrowed copy, so each later tile's check sees the way-up
			// choices already made.
			if (next != null && MatchFrom(match, k + 1, next)) {
				return true;
			}
			// Restores the state from before this candidate so the next one starts clean.
			match.map[t] = -1;
			match.used[c] = false;
		}
		// No candidate fits here; the caller moves on to its own next candidate.
		return false;
	}

	// Returns the narrowed way-up bits when table tile t can be tile c, or null when it cannot.
	int[] TileFits(TileMatch match, int t, int c, int[] upways) {
		// Type first, then the number of distinct neighbours, both cheap to compare. Example: an
		// isosceles row with connections 0, 4, 4, 2, 2 has three distinct neighbours, so it cannot
		// be matched to an isosceles tile joined to four.
		if (match.table[t].type != match.tileInfos[c].type || match.tableNeighbours[t].Count != match.tileNeighbours[c].Count) {
			return null;
		}
		// n for the i * n + j keys.
		int n = match.table.Length;
		// A copy, so narrowing here never changes the caller's bits; a rejected candidate leaves
		// them as they were.
		int[] next = (int[]) upways.Clone();
		// Counts the placed neighbours of t, to compare with the placed neighbours of c below.
		int matched = 0;
		foreach (int u in match.tableNeighbours[t]) {
			// d is the given tile chosen for neighbour u; unplaced neighbours are skipped now and
			// checked when they are placed, with t then on the placed side.
			int d = match.map[u];
			if (d < 0) {
				continue;
			}
			List<float> tileSide;
			// c must have an edge to d; if the given tiles are not joined where the table tiles
			// are, c cannot be t.
			if (!match.tileAngles.TryGetValue((long) c * n + d, out tileSide)) {
				return null;
			}
			matched++;
			// c's angles toward d must match t's angles toward u, narrowing c's way-up bits.
			if (!NarrowUpways(next, c, tileSide, match.tableAngles[(long) t * n + u])) {
				return null;
			}
			// The same joint read from d's side narrows d's bits; skipped when d is c, where it
			// would repeat the check above. The lookup is direct, so the pair is expected to be
			// listed from both sides.
			if (d != c && !NarrowUpways(next, d, match.tileAngles[(long) d * n + c], match.tableAngles[(long) u * n + t])) {
				return null;
			}
		}
		// Every matched neighbour of c must be the match of a neighbour of t.
		int usedNeighbours = 0;
		// Any placed neighbour of c that is not the image of a placed neighbour of t would leave c
		// joined to a tile that t is not joined to.
		foreach (int d in match.tileNeighbours[c]) {
			if (match.used[d]) {
				usedNeighbours++;
			}
		}
		// Each matched d is a distinct placed neighbour of c, so equal counts mean the two placed
		// sets are the same. Example: t has placed neighbours mapped to d1 and d2; if c also
		// touches a placed d3, usedNeighbours is 3 against 2 and c is refused.
		if (usedNeighbours != matched) {
			return null;
		}
		// The narrowed bits for the next depth.
		return next;
	}

	/// <summary>
	/// Intersects the tile's way-up bits with the readings under which measured agrees with
	/// expected, writes the result back into upways and reports whether any reading is left.
	/// </summary>
	bool NarrowUpways(int[] upways, int tile, List<float> measured, List<float> expected) {
		// Different counts mean the two pairs share a different number of edges, for example one
		// edge where the table has a leg pair of two.
		if (measured.Count != expected.Count) {
			return false;
		}
		int allowed = 0;
		// Bit 1 survives only if it was still allowed and the angles agree as measured.
		if ((upways[tile] & 1) != 0 && AnglesAgree(measured, expected, false)) {
			allowed |= 1;
		}
		// Bit 2 survives only if still allowed and the angles agree as 360 minus measured.
		// Example: measured 289.47 against expected 70.52878 on a tile with bits 3: the plain
		// reading fails, 360 - 289.47 = 70.53 agrees, so only bit 2 is left and every other joint
		// of that tile must now read flipped.
		if ((upways[tile] & 2) != 0 && AnglesAgree(measured, expected, true)) {
			allowed |= 2;
		}
		// Written into the array the caller passed, which in TileFits is its own copy.
		upways[tile] = allowed;
		return allowed != 0;
	}

	/// <summary>
	/// Compares two angle lists of equal length as unordered sets of values, within
	/// CATALOGUE_ANGLE_TOLERANCE.
	/// </summary>
	static bool AnglesAgree(List<float> measured, List<float> expected, bool upsideDown) {
		// A new list, so measured is left as it was.
		List<float> a = new List<float>();
		foreach (float f in measured) {
			// Upside down, each angle reads as its complement to 360; 180 maps to itself, so a
			// flat joint agrees either way.
			a.Add(upsideDown ? 360f - f : f);
		}
		// Sorting both lists pairs smallest with smallest, so the order of edges inside a pair
		// does not matter.
		a.Sort();
		// Copied before sorting, so the angle lists held in the table dictionary keep their order.
		List<float> b = new List<float>(expected);
		b.Sort();
		// Relies on the caller's count check; a and b have the same length here.
		for (int i = 0; i < a.Count; i++) {
			// The bound is inclusive: a difference of exactly 2 degrees still agrees. Example:
			// measured 93.0 and 95.5 against 93.82256 twice gives sorted differences 0.82 and
			// 1.68, both within 2.
			if (Mathf.Abs(a[i] - b[i]) > CATALOGUE_ANGLE_TOLERANCE) {
				return false;
			}
		}
		return true;
	}

	// The angles of tile i's edges that join tile j, keyed by i * count + j.
	static Dictionary<long, List<float>> EdgeAnglesByNeighbour(TileInfo01[] infos) {
		// One list per joined ordered pair; a pair with no shared edge gets no key.
		Dictionary<long, List<float>> angles = new Dictionary<long, List<float>>();
		for (int i = 0; i < infos.Length; i++) {
			// Walks edges in order, so a pair joined by edges 1 and 2 gets their two angles in
			// that order.
			for (int e = 0; e < infos[i].connections.Length; e++) {
				// i * count + j is unique while 0 <= j < count. Example: count 5, tile 1 joined to
				// tile 4 gives key 9. MatchesTileTable rejects given tiles with a connection
				// outside that range before this runs.
				long key = (long) i * infos.Length + infos[i].connections[e];
				List<float> list;
				if (!angles.TryGetValue(key, out list)) {
					list = new List<float>();
					angles[key] = list;
				}
				// angles[e] goes with connections[e]; the list grows by one for each shared edge.
				list.Add(infos[i].angles[e]);
			}
		}
		return angles;
	}

	/// <summary>
	/// Distinct neighbour indices of each tile, in the order first met along its edges. Example:
	/// connections 0, 4, 4, 2, 2 give [0, 4, 2].
	/// </summary>
	static List<int>[] Neighbours(TileInfo01[] infos) {
		List<int>[] neighbours = new List<int>[infos.Length];
		for (int i = 0; i < infos.Length; i++) {
			neighbours[i] = new List<int>();
			foreach (int c in infos[i].connections) {
				// A tile joined to the same neighbour by two edges lists it once, so neighbour
				// counts compare tiles, not edges.
				if (!neighbours[i].Contains(c)) {
					neighbours[i].Add(c);
				}
			}
		}
		return neighbours;
	}

	// The table CreateTetrahedron lays out (PrimManager.Launch.cs), copied as it is.
	static TileInfo01[] TetrahedronTable() {
		// Row i lists the other three tiles once each, so every pair is joined by one edge.
		// MatchesTileTable reads type, connections and angles only; backEdgeToMe plays no part in
		// recognition.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 70.52878f, 70.52878f, 70.52878f }, connections = new[] { 1, 2, 3 }, backEdgeToMe = new[] { 0, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 70.52878f, 70.52878f, 70.52878f }, connections = new[] { 0, 3, 2 }, backEdgeToMe = new[] { 0, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 70.52878f, 70.52878f, 70.52878f }, connections = new[] { 0, 1, 3 }, backEdgeToMe = new[] { 1, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 70.52878f, 70.52878f, 70.52878f }, connections = new[] { 0, 2, 1 }, backEdgeToMe = new[] { 2, 2, 1 } },
		};
	}

	// The table CreateWedge lays out (PrimManager.Launch.cs), copied as it is.
	static TileInfo01[] WedgeTable() {
		// Tiles 0 and 4 are the triangle ends and 1 to 3 the squares; each square's four edges go
		// end, square, end, square, with 90 at the ends and 60 between squares.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 90f, 90f, 90f }, connections = new[] { 1, 2, 3 }, backEdgeToMe = new[] { 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 60f, 90f, 60f }, connections = new[] { 0, 2, 4, 3 }, backEdgeToMe = new[] { 0, 3, 2, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 60f, 90f, 60f }, connections = new[] { 0, 3, 4, 1 }, backEdgeToMe = new[] { 1, 3, 1, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 60f, 90f, 60f }, connections = new[] { 0, 1, 4, 2 }, backEdgeToMe = new[] { 2, 3, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 90f, 90f, 90f }, connections = new[] { 3, 2, 1 }, backEdgeToMe = new[] { 2, 2, 2 } },
		};
	}

	// The table CreatePyramid lays out (PrimManager.Solids.cs), copied as it is.
	static TileInfo01[] PyramidTable() {
		// Tile 0 is the square; the breadth-first walk reaches all four triangles from it at the
		// first level, so the search places the square's image first and then tries only that
		// image's neighbours for each triangle.
		return new TileInfo01[] {
			new TileInfo01 { type = 2, angles = new[] { 54.73561f, 54.73561f, 54.73561f, 54.73561f }, connections = new[] { 1, 2, 3, 4 }, backEdgeToMe = new[] { 0, 0, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 54.73561f, 109.47122f, 109.47122f }, connections = new[] { 0, 4, 2 }, backEdgeToMe = new[] { 0, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 54.73561f, 109.47122f, 109.47122f }, connections = new[] { 0, 1, 3 }, backEdgeToMe = new[] { 1, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 54.73561f, 109.47122f, 109.47122f }, connections = new[] { 0, 2, 4 }, backEdgeToMe = new[] { 2, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 54.73561f, 109.47122f, 109.47122f }, connections = new[] { 0, 3, 1 }, backEdgeToMe = new[] { 3, 2, 1 } },
		};
	}

	// The table CreateCube lays out (PrimManager.Launch.cs), copied as it is.
	static TileInfo01[] CubeTable() {
		// Opposite pairs are 0 and 5, 1 and 3, 2 and 4, and no row lists its opposite. Tiles 2 and
		// 4 list the same neighbours, so swapping their images leaves every neighbour check
		// unchanged.
		return new TileInfo01[] {
			new TileInfo01 { type = 2, angles = new[] { 90f, 90f, 90f, 90f }, connections = new[] { 1, 2, 3, 4 }, backEdgeToMe = new[] { 0, 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 90f, 90f, 90f }, connections = new[] { 0, 2, 5, 4 }, backEdgeToMe = new[] { 0, 3, 0, 3 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 90f, 90f, 90f }, connections = new[] { 0, 3, 5, 1 }, backEdgeToMe = new[] { 1, 3, 1, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 90f, 90f, 90f }, connections = new[] { 0, 4, 5, 2 }, backEdgeToMe = new[] { 2, 1, 2, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 90f, 90f, 90f }, connections = new[] { 0, 3, 5, 1 }, backEdgeToMe = new[] { 3, 1, 3, 3 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 90f, 90f, 90f }, connections = new[] { 1, 2, 3, 4 }, backEdgeToMe = new[] { 2, 2, 2, 2 } },
		};
	}

	// The table CreateTallPyramid lays out (PrimManager.Solids.cs), copied as it is.
	static TileInfo01[] TallPyramidTable() {
		// Edge 0 of each isosceles row is the base joined to the square; edges 1 and 2 share one
		// neighbour and edges 3 and 4 another, giving two-angle lists for those pairs in
		// EdgeAnglesByNeighbour.
		return new TileInfo01[] {
			new TileInfo01 { type = 2, angles = new[] { 75.03678f, 75.03678f, 75.03678f, 75.03678f }, connections = new[] { 1, 2, 3, 4 }, backEdgeToMe = new[] { 0, 0, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 75.03678f, 93.82256f, 93.82256f, 93.82256f, 93.82256f }, connections = new[] { 0, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 75.03678f, 93.82256f, 93.82256f, 93.82256f, 93.82256f }, connections = new[] { 0, 1, 1, 3, 3 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 75.03678f, 93.82256f, 93.82256f, 93.82256f, 93.82256f }, connections = new[] { 0, 2, 2, 4, 4 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 75.03678f, 93.82256f, 93.82256f, 93.82256f, 93.82256f }, connections = new[] { 0, 3, 3, 1, 1 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
		};
	}

	// The table CreateTallTetrahedron lays out (PrimManager.Solids.cs), copied as it is.
	static TileInfo01[] TallTetrahedronTable() {
		// Tile 0 is the equilateral base; rows 1 to 3 join it by edge 0 and one another by edge
		// pairs, so tile 1's list toward tile 3 holds two 62.18187 values.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 81.426895f, 81.426895f, 81.426895f }, connections = new[] { 1, 2, 3 }, backEdgeToMe = new[] { 0, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 81.426895f, 62.18187f, 62.18187f, 62.18187f, 62.18187f }, connections = new[] { 0, 3, 3, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 81.426895f, 62.18187f, 62.18187f, 62.18187f, 62.18187f }, connections = new[] { 0, 1, 1, 3, 3 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 81.426895f, 62.18187f, 62.18187f, 62.18187f, 62.18187f }, connections = new[] { 0, 2, 2, 1, 1 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
		};
	}

	// The table CreateTomahawk lays out (PrimManager.Solids.cs), copied as it is.
	static TileInfo01[] TomahawkTable() {
		// Every row has backEdgeToMe 0 2 1 4 3: the base meets the partner's base, 0 with 1 and 2
		// with 3, and the leg edges cross over, edge 1 meeting edge 2 and edge 3 meeting edge 4.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 29.926435f, 86.33f, 86.33f, 86.33f, 86.33f }, connections = new[] { 1, 2, 2, 3, 3 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 29.926435f, 86.33f, 86.33f, 86.33f, 86.33f }, connections = new[] { 0, 3, 3, 2, 2 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 29.926435f, 86.33f, 86.33f, 86.33f, 86.33f }, connections = new[] { 3, 0, 0, 1, 1 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 29.926435f, 86.33f, 86.33f, 86.33f, 86.33f }, connections = new[] { 2, 1, 1, 0, 0 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
		};
	}

	// The table CreateOctahedron lays out (PrimManager.Solids.cs), copied as it is.
	static TileInfo01[] OctahedronTable() {
		// Tiles 0 to 3 form a ring 0-1-2-3 through edges 1 and 2, tiles 4 to 7 another ring
		// 4-7-6-5, and edge 0 joins each tile of one ring to one tile of the other.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 109.47122f, 109.47122f, 109.47122f }, connections = new[] { 4, 3, 1 }, backEdgeToMe = new[] { 0, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 109.47122f, 109.47122f, 109.47122f }, connections = new[] { 7, 0, 2 }, backEdgeToMe = new[] { 0, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 109.47122f, 109.47122f, 109.47122f }, connections = new[] { 6, 1, 3 }, backEdgeToMe = new[] { 0, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 109.47122f, 109.47122f, 109.47122f }, connections = new[] { 5, 2, 0 }, backEdgeToMe = new[] { 0, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 109.47122f, 109.47122f, 109.47122f }, connections = new[] { 0, 7, 5 }, backEdgeToMe = new[] { 0, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 109.47122f, 109.47122f, 109.47122f }, connections = new[] { 3, 4, 6 }, backEdgeToMe = new[] { 0, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 109.47122f, 109.47122f, 109.47122f }, connections = new[] { 2, 5, 7 }, backEdgeToMe = new[] { 0, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 109.47122f, 109.47122f, 109.47122f }, connections = new[] { 1, 6, 4 }, backEdgeToMe = new[] { 0, 2, 1 } },
		};
	}

	// The table CreateSmallDrum lays out (PrimManager.Solids.cs), copied as it is.
	static TileInfo01[] SmallDrumTable() {
		// Rows 0 and 1 are the squares; the triangles alternate between them, 2, 4, 6, 8 on square
		// 0 and 3, 5, 7, 9 on square 1, and their triangle joints run round the band
		// 2-3-4-5-6-7-8-9-2.
		return new TileInfo01[] {
			new TileInfo01 { type = 2, angles = new[] { 103.83616f, 103.83616f, 103.83616f, 103.83616f }, connections = new[] { 2, 4, 6, 8 }, backEdgeToMe = new[] { 0, 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 103.83616f, 103.83616f, 103.83616f, 103.83616f }, connections = new[] { 3, 5, 7, 9 }, backEdgeToMe = new[] { 0, 0, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 103.83616f, 127.5516f, 127.5516f }, connections = new[] { 0, 9, 3 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 103.83616f, 127.5516f, 127.5516f }, connections = new[] { 1, 4, 2 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 103.83616f, 127.5516f, 127.5516f }, connections = new[] { 0, 3, 5 }, backEdgeToMe = new[] { 1, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 103.83616f, 127.5516f, 127.5516f }, connections = new[] { 1, 6, 4 }, backEdgeToMe = new[] { 1, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 103.83616f, 127.5516f, 127.5516f }, connections = new[] { 0, 5, 7 }, backEdgeToMe = new[] { 2, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 103.83616f, 127.5516f, 127.5516f }, connections = new[] { 1, 8, 6 }, backEdgeToMe = new[] { 2, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 103.83616f, 127.5516f, 127.5516f }, connections = new[] { 0, 7, 9 }, backEdgeToMe = new[] { 3, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 103.83616f, 127.5516f, 127.5516f }, connections = new[] { 1, 2, 8 }, backEdgeToMe = new[] { 3, 1, 2 } },
		};
	}

	// The table CreateTallDrum lays out (PrimManager.Solids.cs), copied as it is.
	static TileInfo01[] TallDrumTable() {
		// The small drum's layout with isosceles tiles: edge 0 is the base on a square, while
		// edges 1-2 and 3-4 each join one band neighbour, so band pairs compare two angles each.
		return new TileInfo01[] {
			new TileInfo01 { type = 2, angles = new[] { 96.14f, 96.14f, 96.14f, 96.14f }, connections = new[] { 2, 4, 6, 8 }, backEdgeToMe = new[] { 0, 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 96.14f, 96.14f, 96.14f, 96.14f }, connections = new[] { 3, 5, 7, 9 }, backEdgeToMe = new[] { 0, 0, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f }, connections = new[] { 0, 9, 9, 3, 3 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f }, connections = new[] { 1, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f }, connections = new[] { 0, 3, 3, 5, 5 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f }, connections = new[] { 1, 6, 6, 4, 4 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f }, connections = new[] { 0, 5, 5, 7, 7 }, backEdgeToMe = new[] { 2, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f }, connections = new[] { 1, 8, 8, 6, 6 }, backEdgeToMe = new[] { 2, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f }, connections = new[] { 0, 7, 7, 9, 9 }, backEdgeToMe = new[] { 3, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 96.14f, 133.4386f, 133.4386f, 133.4386f, 133.4386f }, connections = new[] { 1, 2, 2, 8, 8 }, backEdgeToMe = new[] { 3, 2, 1, 4, 3 } },
		};
	}

	// The table CreateTallOctohedron lays out (PrimManager.Solids.cs), copied as it is.
	static TileInfo01[] TallOctohedronTable() {
		// Rows 0 and 1 are the equilateral tiles, with isosceles rows 2, 4, 6 on tile 0 and 3, 5,
		// 7 on tile 1; the leg pairs form one ring 2-5-6-7-4-3-2.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 98.573105f, 98.573105f, 98.573105f }, connections = new[] { 2, 4, 6 }, backEdgeToMe = new[] { 0, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 98.573105f, 98.573105f, 98.573105f }, connections = new[] { 3, 5, 7 }, backEdgeToMe = new[] { 0, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f }, connections = new[] { 0, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f }, connections = new[] { 1, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f }, connections = new[] { 0, 3, 3, 7, 7 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f }, connections = new[] { 1, 2, 2, 6, 6 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f }, connections = new[] { 0, 7, 7, 5, 5 }, backEdgeToMe = new[] { 2, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 98.573105f, 117.8181f, 117.8181f, 117.8181f, 117.8181f }, connections = new[] { 1, 6, 6, 4, 4 }, backEdgeToMe = new[] { 2, 2, 1, 4, 3 } },
		};
	}

	// Hexagonal antiprism with equilateral sides; each hexagon is six flat equilateral tiles round its
	// centre. 24 equilateral.
	static TileInfo01[] HexAntiprismTable() {
		// Rows 0 to 5 are one hexagon, each joined to its ring neighbours at 180 and to band tile
		// i + 6; rows 18 to 23 are the other hexagon and rows 6 to 17 the band between them.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 5, 6, 1 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 0, 7, 2 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 1, 8, 3 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 2, 9, 4 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 3, 10, 5 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 4, 11, 0 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 145.22189f, 98.89943f }, connections = new[] { 12, 13, 0 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 145.22189f, 98.89943f }, connections = new[] { 13, 14, 1 }, backEdgeToMe = new[] { 2, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 145.22189f, 98.89943f }, connections = new[] { 14, 15, 2 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 145.22189f, 98.89943f }, connections = new[] { 15, 16, 3 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 145.22189f, 98.89943f }, connections = new[] { 16, 17, 4 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 145.22189f, 98.89943f }, connections = new[] { 17, 12, 5 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 98.89943f, 145.22189f }, connections = new[] { 11, 18, 6 }, backEdgeToMe = new[] { 1, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 98.89943f, 145.22189f }, connections = new[] { 6, 19, 7 }, backEdgeToMe = new[] { 1, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 98.89943f, 145.22189f, 145.22189f }, connections = new[] { 20, 8, 7 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 98.89943f, 145.22189f }, connections = new[] { 8, 21, 9 }, backEdgeToMe = new[] { 1, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 98.89943f, 145.22189f }, connections = new[] { 9, 22, 10 }, backEdgeToMe = new[] { 1, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 145.22189f, 98.89943f, 145.22189f }, connections = new[] { 10, 23, 11 }, backEdgeToMe = new[] { 1, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 19, 12, 23 }, backEdgeToMe = new[] { 2, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 20, 13, 18 }, backEdgeToMe = new[] { 2, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 21, 14, 19 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 22, 15, 20 }, backEdgeToMe = new[] { 2, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 23, 16, 21 }, backEdgeToMe = new[] { 2, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 98.89943f, 180f }, connections = new[] { 18, 17, 22 }, backEdgeToMe = new[] { 2, 1, 0 } },
		};
	}

	// Triangular bipyramid of equilateral tiles. 6 equilateral.
	static TileInfo01[] TriDipyramidTable() {
		// Tiles 0 to 2 form one cap and 3 to 5 the other; the 141.05756 edge of each tile joins
		// the other cap, pairing 0 with 3, 1 with 4 and 2 with 5.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 141.05756f, 70.52878f, 70.52878f }, connections = new[] { 3, 1, 2 }, backEdgeToMe = new[] { 1, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 70.52878f, 141.05756f, 70.52878f }, connections = new[] { 0, 4, 2 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 70.52878f, 141.05756f, 70.52878f }, connections = new[] { 1, 5, 0 }, backEdgeToMe = new[] { 2, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 70.52878f, 141.05756f, 70.52878f }, connections = new[] { 4, 0, 5 }, backEdgeToMe = new[] { 1, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 141.05756f, 70.52878f, 70.52878f }, connections = new[] { 1, 3, 5 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 141.05756f, 70.52878f, 70.52878f }, connections = new[] { 2, 4, 3 }, backEdgeToMe = new[] { 1, 2, 2 } },
		};
	}

	// Triangular bipyramid of isosceles tiles, their bases round the equator. 6 isosceles.
	static TileInfo01[] TallTriDipyramidTable() {
		// Bases pair across the middle on edge 0, 0-3, 1-4 and 2-5; each tile's leg pairs join the
		// two other tiles of its own cap.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 162.85379f, 62.18186f, 62.18186f, 62.18186f, 62.18186f }, connections = new[] { 3, 1, 1, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 162.85379f, 62.18186f, 62.18186f, 62.18186f, 62.18186f }, connections = new[] { 4, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 162.85379f, 62.18186f, 62.18186f, 62.18186f, 62.18186f }, connections = new[] { 5, 0, 0, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 162.85379f, 62.18186f, 62.18186f, 62.18186f, 62.18186f }, connections = new[] { 0, 5, 5, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 162.85379f, 62.18186f, 62.18186f, 62.18186f, 62.18186f }, connections = new[] { 1, 3, 3, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 162.85379f, 62.18186f, 62.18186f, 62.18186f, 62.18186f }, connections = new[] { 2, 4, 4, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}

	// Triangular bipyramid, one half equilateral (a tetrahedron) and the other isosceles (a tall
	// tetrahedron). 3 equilateral, 3 isosceles.
	static TileInfo01[] HybridTriDipyramidTable() {
		// Rows 0 to 2 are the equilateral cap and 3 to 5 the isosceles cap; the middle joints pair
		// 0-3, 1-4 and 2-5, on edges 0, 1 and 1 of the equilateral tiles and edge 0 of the
		// isosceles ones.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 151.95567f, 70.52878f, 70.52878f }, connections = new[] { 3, 1, 2 }, backEdgeToMe = new[] { 0, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 70.52878f, 151.95567f, 70.52878f }, connections = new[] { 0, 4, 2 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 70.52878f, 151.95567f, 70.52878f }, connections = new[] { 1, 5, 0 }, backEdgeToMe = new[] { 2, 0, 2 } },
			new TileInfo01 { type = 1, angles = new[] { 151.95567f, 62.18186f, 62.18186f, 62.18186f, 62.18186f }, connections = new[] { 0, 5, 5, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 151.95567f, 62.18186f, 62.18186f, 62.18186f, 62.18186f }, connections = new[] { 1, 3, 3, 5, 5 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 151.95567f, 62.18186f, 62.18186f, 62.18186f, 62.18186f }, connections = new[] { 2, 4, 4, 3, 3 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
		};
	}

	// Cuboctahedron. 8 equilateral, 6 square.
	static TileInfo01[] CuboctahedronTable() {
		// Squares are rows 0, 5, 6, 7, 8 and 13, every other row a triangle. Tiles 0 and 13 share
		// no triangle, and the breadth-first walk from tile 0 reaches tile 13 last, from triangle
		// 12.
		return new TileInfo01[] {
			new TileInfo01 { type = 2, angles = new[] { 125.26439f, 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 1, 2, 3, 4 }, backEdgeToMe = new[] { 0, 1, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 0, 8, 5 }, backEdgeToMe = new[] { 0, 0, 3 } },
			new TileInfo01 { type = 0, angles = new[] { 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 6, 0, 5 }, backEdgeToMe = new[] { 3, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 6, 7, 0 }, backEdgeToMe = new[] { 2, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 0, 7, 8 }, backEdgeToMe = new[] { 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 125.26439f, 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 9, 10, 2, 1 }, backEdgeToMe = new[] { 0, 1, 2, 2 } },
			new TileInfo01 { type = 2, angles = new[] { 125.26439f, 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 10, 11, 3, 2 }, backEdgeToMe = new[] { 0, 1, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 125.26439f, 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 4, 3, 11, 12 }, backEdgeToMe = new[] { 1, 1, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 125.26439f, 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 1, 4, 12, 9 }, backEdgeToMe = new[] { 1, 2, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 5, 8, 13 }, backEdgeToMe = new[] { 0, 3, 3 } },
			new TileInfo01 { type = 0, angles = new[] { 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 6, 5, 13 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 7, 6, 13 }, backEdgeToMe = new[] { 2, 1, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 7, 13, 8 }, backEdgeToMe = new[] { 3, 0, 2 } },
			new TileInfo01 { type = 2, angles = new[] { 125.26439f, 125.26439f, 125.26439f, 125.26439f }, connections = new[] { 12, 11, 10, 9 }, backEdgeToMe = new[] { 1, 2, 2, 2 } },
		};
	}

	// Square bipyramid, one half equilateral (a pyramid) and the other isosceles (a tall pyramid). 4
	// equilateral, 4 isosceles.
	static TileInfo01[] HybridOctahedronTable() {
		// Rows 0 to 3 are the equilateral half, ringed 0-1-2-3 by their 109.47122 edges, and rows
		// 4 to 7 the isosceles half; the middle joints pair 0-4, 1-5, 2-6 and 3-7.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 129.77239f, 109.47122f }, connections = new[] { 3, 4, 1 }, backEdgeToMe = new[] { 2, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 129.77239f, 109.47122f, 109.47122f }, connections = new[] { 5, 2, 0 }, backEdgeToMe = new[] { 0, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 129.77239f, 109.47122f }, connections = new[] { 1, 6, 3 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 129.77239f, 109.47122f }, connections = new[] { 2, 7, 0 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 129.77239f, 93.82255f, 93.82255f, 93.82255f, 93.82255f }, connections = new[] { 0, 7, 7, 5, 5 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 129.77239f, 93.82255f, 93.82255f, 93.82255f, 93.82255f }, connections = new[] { 1, 4, 4, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 129.77239f, 93.82255f, 93.82255f, 93.82255f, 93.82255f }, connections = new[] { 2, 5, 5, 7, 7 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 129.77239f, 93.82255f, 93.82255f, 93.82255f, 93.82255f }, connections = new[] { 3, 6, 6, 4, 4 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
		};
	}

	// Hexagonal antiprism with isosceles sides (legs 2); each hexagon is six flat equilateral tiles
	// round its centre. 12 equilateral, 12 isosceles.
	static TileInfo01[] TallHexAntiprismTable() {
		// Rows 0 to 5 and 18 to 23 are the hexagons; band rows 6 to 11 hang by their bases from
		// the first hexagon and 12 to 17 from the second, each band tile meeting two others by leg
		// pairs.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 5, 6, 1 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 0, 7, 2 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 1, 8, 3 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 2, 9, 4 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 3, 10, 5 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 4, 11, 0 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 0, 12, 12, 13, 13 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 1, 13, 13, 14, 14 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 2, 14, 14, 15, 15 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 3, 15, 15, 16, 16 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 4, 16, 16, 17, 17 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 5, 17, 17, 12, 12 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 18, 6, 6, 11, 11 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 19, 7, 7, 6, 6 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 20, 8, 8, 7, 7 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 21, 9, 9, 8, 8 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 22, 10, 10, 9, 9 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 93.96713f, 148.99182f, 148.99182f, 148.99182f, 148.99182f }, connections = new[] { 23, 11, 11, 10, 10 }, backEdgeToMe = new[] { 1, 2, 1, 4, 3 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 19, 12, 23 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 20, 13, 18 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 21, 14, 19 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 22, 15, 20 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 23, 16, 21 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 93.96713f, 180f }, connections = new[] { 18, 17, 22 }, backEdgeToMe = new[] { 2, 0, 0 } },
		};
	}

	// Pentagonal bipyramid of equilateral tiles. 10 equilateral.
	static TileInfo01[] PentBipyramidTable() {
		// Rows 0 to 4 and 5 to 9 are the two caps; each tile's single 74.75474 edge crosses to the
		// other cap, pairing 0-5, 1-6, 2-7, 3-8 and 4-9.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 74.75474f, 138.18969f }, connections = new[] { 4, 5, 1 }, backEdgeToMe = new[] { 2, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 74.75474f, 138.18969f, 138.18969f }, connections = new[] { 6, 2, 0 }, backEdgeToMe = new[] { 1, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 74.75474f, 138.18969f }, connections = new[] { 1, 7, 3 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 74.75474f, 138.18969f }, connections = new[] { 2, 8, 4 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 74.75474f, 138.18969f }, connections = new[] { 3, 9, 0 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 74.75474f, 138.18969f, 138.18969f }, connections = new[] { 0, 9, 6 }, backEdgeToMe = new[] { 1, 2, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 74.75474f, 138.18969f }, connections = new[] { 7, 1, 5 }, backEdgeToMe = new[] { 1, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 74.75474f, 138.18969f, 138.18969f }, connections = new[] { 2, 6, 8 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 74.75474f, 138.18969f, 138.18969f }, connections = new[] { 3, 7, 9 }, backEdgeToMe = new[] { 1, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 74.75474f, 138.18969f, 138.18969f }, connections = new[] { 4, 8, 5 }, backEdgeToMe = new[] { 1, 2, 1 } },
		};
	}

	// Pentagonal bipyramid of isosceles tiles. 10 isosceles.
	static TileInfo01[] TallPentBipyramidTable() {
		// Bases pair across the middle as i with i + 5; each tile's leg pairs join its two
		// neighbours in its own ring of five.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 5, 1, 1, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 6, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 7, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 8, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 9, 0, 0, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 0, 9, 9, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 1, 5, 5, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 2, 6, 6, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 3, 7, 7, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 138.36649f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 4, 8, 8, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}

	// Square orthobicupola: two square cupolas joined on their octagons, squares meeting squares. 8
	// equilateral, 10 square.
	static TileInfo01[] SquareBicupolaTable() {
		// Rows 0 and 17 are the end squares; rows 1 to 4 and 13 to 16 are the middle squares, each
		// joined at 90 to its partner across the middle (1-13, 2-14, 3-15, 4-16); rows 5 to 12 are
		// the triangles, meeting each other at 109.47122 across the middle.
		return new TileInfo01[] {
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 1, 2, 3, 4 }, backEdgeToMe = new[] { 0, 2, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 90f, 144.73561f }, connections = new[] { 0, 5, 13, 6 }, backEdgeToMe = new[] { 0, 2, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 144.73561f, 135f, 144.73561f }, connections = new[] { 14, 7, 0, 6 }, backEdgeToMe = new[] { 2, 0, 1, 2 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 90f, 144.73561f }, connections = new[] { 0, 7, 15, 8 }, backEdgeToMe = new[] { 2, 2, 1, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 90f, 144.73561f }, connections = new[] { 0, 8, 16, 5 }, backEdgeToMe = new[] { 3, 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 109.47122f, 144.73561f }, connections = new[] { 4, 9, 1 }, backEdgeToMe = new[] { 3, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 109.47122f, 144.73561f }, connections = new[] { 1, 10, 2 }, backEdgeToMe = new[] { 3, 0, 3 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 109.47122f, 144.73561f }, connections = new[] { 2, 11, 3 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 109.47122f, 144.73561f }, connections = new[] { 3, 12, 4 }, backEdgeToMe = new[] { 3, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 144.73561f, 144.73561f }, connections = new[] { 5, 16, 13 }, backEdgeToMe = new[] { 1, 3, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 144.73561f, 144.73561f }, connections = new[] { 6, 13, 14 }, backEdgeToMe = new[] { 1, 3, 3 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 144.73561f, 144.73561f }, connections = new[] { 7, 14, 15 }, backEdgeToMe = new[] { 1, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 109.47122f, 144.73561f, 144.73561f }, connections = new[] { 8, 15, 16 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 144.73561f, 135f, 144.73561f }, connections = new[] { 1, 9, 17, 10 }, backEdgeToMe = new[] { 2, 2, 3, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 90f, 144.73561f }, connections = new[] { 17, 11, 2, 10 }, backEdgeToMe = new[] { 2, 1, 0, 2 } },
			new TileInfo01 { type = 2, angles = new[] { 144.73561f, 90f, 144.73561f, 135f }, connections = new[] { 12, 3, 11, 17 }, backEdgeToMe = new[] { 1, 2, 2, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 144.73561f, 135f, 144.73561f }, connections = new[] { 4, 12, 17, 9 }, backEdgeToMe = new[] { 2, 2, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 16, 15, 14, 13 }, backEdgeToMe = new[] { 2, 3, 0, 2 } },
		};
	}

	// Elongated square orthobicupola (rhombicuboctahedron): two square cupolas with an octagonal prism
	// band. 8 equilateral, 18 square.
	static TileInfo01[] SquareBicupolaPrismTable() {
		// Rows 0 and 25 are the end squares, and rows 10, 12, 14 and 16 carry 135 on every edge.
		// The triangles, rows 5 to 8 and 17 to 20, meet only squares.
		return new TileInfo01[] {
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 1, 2, 3, 4 }, backEdgeToMe = new[] { 0, 2, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 135f, 144.73561f }, connections = new[] { 0, 5, 10, 6 }, backEdgeToMe = new[] { 0, 2, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 135f, 144.73561f }, connections = new[] { 12, 7, 0, 6 }, backEdgeToMe = new[] { 3, 0, 1, 2 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 135f, 144.73561f }, connections = new[] { 0, 7, 14, 8 }, backEdgeToMe = new[] { 2, 2, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 135f, 144.73561f }, connections = new[] { 0, 8, 16, 5 }, backEdgeToMe = new[] { 3, 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 144.73561f, 144.73561f }, connections = new[] { 4, 9, 1 }, backEdgeToMe = new[] { 3, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 144.73561f, 144.73561f }, connections = new[] { 1, 11, 2 }, backEdgeToMe = new[] { 3, 3, 3 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 144.73561f, 144.73561f }, connections = new[] { 2, 13, 3 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 144.73561f, 144.73561f }, connections = new[] { 3, 15, 4 }, backEdgeToMe = new[] { 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 144.73561f, 135f, 144.73561f, 135f }, connections = new[] { 5, 16, 17, 10 }, backEdgeToMe = new[] { 1, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 1, 9, 21, 11 }, backEdgeToMe = new[] { 2, 3, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 135f, 144.73561f }, connections = new[] { 10, 18, 12, 6 }, backEdgeToMe = new[] { 3, 0, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 11, 22, 13, 2 }, backEdgeToMe = new[] { 2, 2, 1, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 144.73561f, 135f, 144.73561f, 135f }, connections = new[] { 7, 12, 19, 14 }, backEdgeToMe = new[] { 1, 2, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 3, 13, 23, 15 }, backEdgeToMe = new[] { 2, 3, 1, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 144.73561f, 135f, 144.73561f, 135f }, connections = new[] { 8, 14, 20, 16 }, backEdgeToMe = new[] { 1, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 4, 15, 24, 9 }, backEdgeToMe = new[] { 2, 3, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 144.73561f, 144.73561f }, connections = new[] { 9, 24, 21 }, backEdgeToMe = new[] { 2, 3, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 144.73561f, 144.73561f }, connections = new[] { 11, 21, 22 }, backEdgeToMe = new[] { 1, 3, 3 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 144.73561f, 144.73561f }, connections = new[] { 13, 22, 23 }, backEdgeToMe = new[] { 2, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 144.73561f, 144.73561f }, connections = new[] { 15, 23, 24 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 135f, 144.73561f }, connections = new[] { 10, 17, 25, 18 }, backEdgeToMe = new[] { 2, 2, 3, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 135f, 144.73561f }, connections = new[] { 25, 19, 12, 18 }, backEdgeToMe = new[] { 2, 1, 1, 2 } },
			new TileInfo01 { type = 2, angles = new[] { 144.73561f, 135f, 144.73561f, 135f }, connections = new[] { 20, 14, 19, 25 }, backEdgeToMe = new[] { 1, 2, 2, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 135f, 144.73561f }, connections = new[] { 16, 20, 25, 17 }, backEdgeToMe = new[] { 2, 2, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 24, 23, 22, 21 }, backEdgeToMe = new[] { 2, 3, 0, 2 } },
		};
	}

	// Gyroelongated square bicupola: two square cupolas with an octagonal antiprism band. 24
	// equilateral, 10 square.
	static TileInfo01[] SquareBicupolaAntiprismTable() {
		// Rows 0 and 33 are the end squares, 1 to 4 and 29 to 32 the squares next to them, 5 to 8
		// and 25 to 28 the cap triangles, and 9 to 24 the band, whose triangles meet one another
		// at 153.96238.
		return new TileInfo01[] {
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 2, 3, 4, 1 }, backEdgeToMe = new[] { 0, 2, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 141.59452f, 144.73561f }, connections = new[] { 0, 8, 9, 5 }, backEdgeToMe = new[] { 3, 2, 2, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 141.59452f, 144.73561f }, connections = new[] { 0, 5, 11, 6 }, backEdgeToMe = new[] { 0, 2, 2, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 141.59452f, 144.73561f, 135f, 144.73561f }, connections = new[] { 13, 7, 0, 6 }, backEdgeToMe = new[] { 2, 0, 1, 2 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 141.59452f, 144.73561f }, connections = new[] { 0, 7, 15, 8 }, backEdgeToMe = new[] { 2, 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 151.33013f, 144.73561f }, connections = new[] { 1, 10, 2 }, backEdgeToMe = new[] { 3, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 151.33013f, 144.73561f }, connections = new[] { 2, 12, 3 }, backEdgeToMe = new[] { 3, 2, 3 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 151.33013f, 144.73561f }, connections = new[] { 3, 14, 4 }, backEdgeToMe = new[] { 1, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 144.73561f, 151.33013f, 144.73561f }, connections = new[] { 4, 16, 1 }, backEdgeToMe = new[] { 3, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 141.59452f }, connections = new[] { 24, 17, 1 }, backEdgeToMe = new[] { 2, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 151.33013f }, connections = new[] { 17, 18, 5 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 141.59452f }, connections = new[] { 18, 19, 2 }, backEdgeToMe = new[] { 2, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 151.33013f }, connections = new[] { 19, 20, 6 }, backEdgeToMe = new[] { 2, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 141.59452f }, connections = new[] { 20, 21, 3 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 151.33013f }, connections = new[] { 21, 22, 7 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 141.59452f }, connections = new[] { 22, 23, 4 }, backEdgeToMe = new[] { 2, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 151.33013f }, connections = new[] { 23, 24, 8 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 151.33013f, 153.96238f }, connections = new[] { 9, 25, 10 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 141.59452f, 153.96238f }, connections = new[] { 10, 29, 11 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 151.33013f, 153.96238f }, connections = new[] { 11, 26, 12 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 141.59452f, 153.96238f, 153.96238f }, connections = new[] { 30, 13, 12 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 151.33013f, 153.96238f }, connections = new[] { 13, 27, 14 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 141.59452f, 153.96238f }, connections = new[] { 14, 31, 15 }, backEdgeToMe = new[] { 1, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 151.33013f, 153.96238f }, connections = new[] { 15, 28, 16 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 141.59452f, 153.96238f }, connections = new[] { 16, 32, 9 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 151.33013f, 144.73561f, 144.73561f }, connections = new[] { 17, 32, 29 }, backEdgeToMe = new[] { 1, 3, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 151.33013f, 144.73561f, 144.73561f }, connections = new[] { 19, 29, 30 }, backEdgeToMe = new[] { 1, 3, 3 } },
			new TileInfo01 { type = 0, angles = new[] { 151.33013f, 144.73561f, 144.73561f }, connections = new[] { 21, 30, 31 }, backEdgeToMe = new[] { 1, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 151.33013f, 144.73561f, 144.73561f }, connections = new[] { 23, 31, 32 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 141.59452f, 144.73561f, 135f, 144.73561f }, connections = new[] { 18, 25, 33, 26 }, backEdgeToMe = new[] { 1, 2, 3, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 144.73561f, 141.59452f, 144.73561f }, connections = new[] { 33, 27, 20, 26 }, backEdgeToMe = new[] { 2, 1, 0, 2 } },
			new TileInfo01 { type = 2, angles = new[] { 144.73561f, 141.59452f, 144.73561f, 135f }, connections = new[] { 28, 22, 27, 33 }, backEdgeToMe = new[] { 1, 1, 2, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 141.59452f, 144.73561f, 135f, 144.73561f }, connections = new[] { 24, 28, 33, 25 }, backEdgeToMe = new[] { 1, 2, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 135f, 135f, 135f, 135f }, connections = new[] { 32, 31, 30, 29 }, backEdgeToMe = new[] { 2, 3, 0, 2 } },
		};
	}

	// Heptagonal bipyramid of isosceles tiles. 14 isosceles.
	static TileInfo01[] TallHeptBipyramidTable() {
		// Rows 0 to 6 and 7 to 13 are the two rings; edge 0 pairs i with i + 7 across the middle,
		// and the legs join ring neighbours, wrapping 6 to 0 and 13 to 7.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 7, 1, 1, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 8, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 9, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 10, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 11, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 12, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 13, 0, 0, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 0, 13, 13, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 1, 7, 7, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 2, 8, 8, 10, 10 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 3, 9, 9, 11, 11 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 4, 10, 10, 12, 12 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 5, 11, 11, 13, 13 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 115.15538f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 6, 12, 12, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}

	// Octagonal bipyramid of isosceles tiles. 16 isosceles.
	static TileInfo01[] TallOctBipyramidTable() {
		// The same pattern with rings 0 to 7 and 8 to 15; base partners are i and i + 8.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 8, 1, 1, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 9, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 10, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 11, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 12, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 13, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 14, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 15, 0, 0, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 0, 15, 15, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 1, 8, 8, 10, 10 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 2, 9, 9, 11, 11 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 3, 10, 10, 12, 12 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 4, 11, 11, 13, 13 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 5, 12, 12, 14, 14 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 6, 13, 13, 15, 15 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 102.87803f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 7, 14, 14, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}

	// Nonagonal bipyramid of isosceles tiles. 18 isosceles.
	static TileInfo01[] TallNonaBipyramidTable() {
		// The same pattern with rings 0 to 8 and 9 to 17; base partners are i and i + 9.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 9, 1, 1, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 10, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 11, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 12, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 13, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 14, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 15, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 16, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 17, 0, 0, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 0, 17, 17, 10, 10 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 1, 9, 9, 11, 11 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 2, 10, 10, 12, 12 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 3, 11, 11, 13, 13 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 4, 12, 12, 14, 14 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 5, 13, 13, 15, 15 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 6, 14, 14, 16, 16 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 7, 15, 15, 17, 17 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 89.62847f, 152.10185f, 152.10185f, 152.10185f, 152.10185f }, connections = new[] { 8, 16, 16, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}

	// Decagonal bipyramid of isosceles tiles. 20 isosceles.
	static TileInfo01[] TallDecaBipyramidTable() {
		// The same pattern with rings 0 to 9 and 10 to 19; base partners are i and i + 10.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 10, 1, 1, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 11, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 12, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 13, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 14, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 15, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 16, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 17, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 18, 9, 9, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 19, 0, 0, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 0, 19, 19, 11, 11 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 1, 10, 10, 12, 12 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 2, 11, 11, 13, 13 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 3, 12, 12, 14, 14 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 4, 13, 13, 15, 15 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 5, 14, 14, 16, 16 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 6, 15, 15, 17, 17 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 7, 16, 16, 18, 18 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 8, 17, 17, 19, 19 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 74.75474f, 158.37537f, 158.37537f, 158.37537f, 158.37537f }, connections = new[] { 9, 18, 18, 10, 10 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}

	// Hendecagonal bipyramid of isosceles tiles. 22 isosceles.
	static TileInfo01[] TallHendecaBipyramidTable() {
		// The same pattern with rings 0 to 10 and 11 to 21; base partners are i and i + 11.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 11, 1, 1, 10, 10 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 12, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 13, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 14, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 15, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 16, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 17, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 18, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 19, 9, 9, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 20, 10, 10, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 21, 0, 0, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 0, 21, 21, 12, 12 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 1, 11, 11, 13, 13 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 2, 12, 12, 14, 14 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 3, 13, 13, 15, 15 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 4, 14, 14, 16, 16 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 5, 15, 15, 17, 17 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 6, 16, 16, 18, 18 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 7, 17, 17, 19, 19 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 8, 18, 18, 20, 20 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 9, 19, 19, 21, 21 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 56.87318f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 10, 20, 20, 11, 11 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}

	// The table CreateTallDodecaBipyramid lays out (PrimManager.BipyramidPrisms.cs), copied as it is.
	static TileInfo01[] TallDodecaBipyramidTable() {
		// Rings 0 to 11 and 12 to 23, but the base partners run in reverse: 0 with 12, then i with
		// 24 - i for i from 1 to 11, so 1 with 23 and 11 with 13.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 12, 1, 1, 11, 11 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 23, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 22, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 21, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 20, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 19, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 18, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 17, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 16, 9, 9, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 15, 10, 10, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 14, 11, 11, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 13, 0, 0, 10, 10 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 0, 13, 13, 23, 23 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 11, 14, 14, 12, 12 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 10, 15, 15, 13, 13 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 9, 16, 16, 14, 14 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 8, 17, 17, 15, 15 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 7, 18, 18, 16, 16 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 6, 19, 19, 17, 17 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 5, 20, 20, 18, 18 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 4, 21, 21, 19, 19 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 3, 22, 22, 20, 20 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 2, 23, 23, 21, 21 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 31.00818f, 172.0658f, 172.0658f, 172.0658f, 172.0658f }, connections = new[] { 1, 12, 12, 22, 22 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}

	// Hendecagonal isosceles bipyramid elongated by a band of squares. 22 isosceles, 11 square.
	static TileInfo01[] TallHendecaBipyramidPrismTable() {
		// Rows 0 to 10 are the upper cap, 11 to 21 the square band and 22 to 32 the lower cap;
		// each square meets its two band neighbours and one tile of each cap, the cap tiles
		// meeting squares by their base edge.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 11, 1, 1, 10, 10 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 12, 2, 2, 0, 0 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 13, 3, 3, 1, 1 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 14, 4, 4, 2, 2 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 15, 5, 5, 3, 3 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 16, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 17, 7, 7, 5, 5 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 18, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 19, 9, 9, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 20, 10, 10, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 21, 0, 0, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 118.43659f, 147.27273f, 118.43659f, 147.27273f }, connections = new[] { 0, 21, 22, 12 }, backEdgeToMe = new[] { 0, 3, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 147.27273f, 118.43659f, 147.27273f, 118.43659f }, connections = new[] { 11, 23, 13, 1 }, backEdgeToMe = new[] { 3, 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 147.27273f, 118.43659f, 147.27273f, 118.43659f }, connections = new[] { 12, 24, 14, 2 }, backEdgeToMe = new[] { 2, 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 147.27273f, 118.43659f, 147.27273f, 118.43659f }, connections = new[] { 13, 25, 15, 3 }, backEdgeToMe = new[] { 2, 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 147.27273f, 118.43659f, 147.27273f, 118.43659f }, connections = new[] { 14, 26, 16, 4 }, backEdgeToMe = new[] { 2, 0, 1, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 118.43659f, 147.27273f, 118.43659f, 147.27273f }, connections = new[] { 5, 15, 27, 17 }, backEdgeToMe = new[] { 0, 2, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 147.27273f, 118.43659f, 147.27273f, 118.43659f }, connections = new[] { 16, 28, 18, 6 }, backEdgeToMe = new[] { 3, 0, 1, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 118.43659f, 147.27273f, 118.43659f, 147.27273f }, connections = new[] { 7, 17, 29, 19 }, backEdgeToMe = new[] { 0, 2, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 118.43659f, 147.27273f, 118.43659f, 147.27273f }, connections = new[] { 8, 18, 30, 20 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 118.43659f, 147.27273f, 118.43659f, 147.27273f }, connections = new[] { 9, 19, 31, 21 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 118.43659f, 147.27273f, 118.43659f, 147.27273f }, connections = new[] { 10, 20, 32, 11 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 11, 32, 32, 23, 23 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 12, 22, 22, 24, 24 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 13, 23, 23, 25, 25 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 14, 24, 24, 26, 26 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 15, 25, 25, 27, 27 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 16, 26, 26, 28, 28 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 17, 27, 27, 29, 29 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 18, 28, 28, 30, 30 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 19, 29, 29, 31, 31 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 20, 30, 30, 32, 32 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 118.43659f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 21, 31, 31, 22, 22 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
		};
	}

	// Dodecagonal isosceles bipyramid elongated by a band of squares. 24 isosceles, 12 square.
	static TileInfo01[] TallDodecaBipyramidPrismTable() {
		// Rows 0 to 11 are the upper cap, 12 to 23 the square band and 24 to 35 the lower cap; cap
		// tile i sits on square 12 + i, and lower-cap tile 24 + i on the same square.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 12, 1, 1, 11, 11 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 13, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 14, 3, 3, 1, 1 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 15, 4, 4, 2, 2 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 16, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 17, 6, 6, 4, 4 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 18, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 19, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 20, 9, 9, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 21, 10, 10, 8, 8 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 22, 11, 11, 9, 9 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 23, 0, 0, 10, 10 }, backEdgeToMe = new[] { 3, 4, 3, 2, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 150f, 105.50409f, 150f, 105.50409f }, connections = new[] { 23, 24, 13, 0 }, backEdgeToMe = new[] { 2, 0, 1, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 105.50409f, 150f, 105.50409f, 150f }, connections = new[] { 1, 12, 25, 14 }, backEdgeToMe = new[] { 0, 2, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 150f, 105.50409f, 150f, 105.50409f }, connections = new[] { 13, 26, 15, 2 }, backEdgeToMe = new[] { 3, 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 150f, 105.50409f, 150f, 105.50409f }, connections = new[] { 14, 27, 16, 3 }, backEdgeToMe = new[] { 2, 0, 1, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 105.50409f, 150f, 105.50409f, 150f }, connections = new[] { 4, 15, 28, 17 }, backEdgeToMe = new[] { 0, 2, 0, 3 } },
			new TileInfo01 { type = 2, angles = new[] { 105.50409f, 150f, 105.50409f, 150f }, connections = new[] { 29, 18, 5, 16 }, backEdgeToMe = new[] { 0, 1, 0, 3 } },
			new TileInfo01 { type = 2, angles = new[] { 105.50409f, 150f, 105.50409f, 150f }, connections = new[] { 6, 17, 30, 19 }, backEdgeToMe = new[] { 0, 1, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 105.50409f, 150f, 105.50409f, 150f }, connections = new[] { 7, 18, 31, 20 }, backEdgeToMe = new[] { 0, 3, 0, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 105.50409f, 150f, 105.50409f, 150f }, connections = new[] { 8, 19, 32, 21 }, backEdgeToMe = new[] { 0, 3, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 150f, 105.50409f, 150f, 105.50409f }, connections = new[] { 20, 33, 22, 9 }, backEdgeToMe = new[] { 3, 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 150f, 105.50409f, 150f, 105.50409f }, connections = new[] { 21, 34, 23, 10 }, backEdgeToMe = new[] { 2, 0, 0, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 150f, 105.50409f, 150f, 105.50409f }, connections = new[] { 22, 35, 12, 11 }, backEdgeToMe = new[] { 2, 0, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 12, 35, 35, 25, 25 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 13, 24, 24, 26, 26 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 14, 25, 25, 27, 27 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 15, 26, 26, 28, 28 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 16, 27, 27, 29, 29 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 17, 28, 28, 30, 30 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 18, 29, 29, 31, 31 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 19, 30, 30, 32, 32 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 20, 31, 31, 33, 33 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 21, 32, 32, 34, 34 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 22, 33, 33, 35, 35 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 105.50409f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 23, 34, 34, 24, 24 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
		};
	}

	// Hexagonal prism; each hexagon is six flat equilateral tiles round its centre. 12 equilateral, 6
	// square.
	static TileInfo01[] HexPrismTable() {
		// Rows 0 to 5 and 12 to 17 are the hexagons and 6 to 11 the squares; square 6 + i joins
		// hexagon tiles i and 12 + i and its two band neighbours.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 5, 6, 1 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 0, 7, 2 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 1, 8, 3 }, backEdgeToMe = new[] { 2, 3, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 2, 9, 4 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 3, 10, 5 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 4, 11, 0 }, backEdgeToMe = new[] { 2, 3, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 120f, 90f, 120f }, connections = new[] { 0, 11, 12, 7 }, backEdgeToMe = new[] { 1, 2, 1, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 120f, 90f, 120f }, connections = new[] { 1, 6, 13, 8 }, backEdgeToMe = new[] { 1, 3, 1, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 120f, 90f, 120f, 90f }, connections = new[] { 7, 14, 9, 2 }, backEdgeToMe = new[] { 3, 1, 1, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 120f, 90f, 120f }, connections = new[] { 3, 8, 15, 10 }, backEdgeToMe = new[] { 1, 2, 1, 1 } },
			new TileInfo01 { type = 2, angles = new[] { 90f, 120f, 90f, 120f }, connections = new[] { 4, 9, 16, 11 }, backEdgeToMe = new[] { 1, 3, 1, 0 } },
			new TileInfo01 { type = 2, angles = new[] { 120f, 90f, 120f, 90f }, connections = new[] { 10, 17, 6, 5 }, backEdgeToMe = new[] { 3, 1, 1, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 13, 6, 17 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 14, 7, 12 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 15, 8, 13 }, backEdgeToMe = new[] { 2, 1, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 16, 9, 14 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 17, 10, 15 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 180f, 90f, 180f }, connections = new[] { 12, 11, 16 }, backEdgeToMe = new[] { 2, 1, 0 } },
		};
	}

	// Pentagonal bipyramid gyroelongated by an equilateral antiprism band (the icosahedron). 20
	// equilateral.
	static TileInfo01[] PentBipyramidAntiprismTable() {
		// Rows 0 to 4 form the top cap, 15 to 19 the bottom cap and 5 to 14 the band between them;
		// every row lists three distinct neighbours.
		return new TileInfo01[] {
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 4, 5, 1 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 0, 6, 2 }, backEdgeToMe = new[] { 2, 2, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 7, 3, 1 }, backEdgeToMe = new[] { 2, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 2, 8, 4 }, backEdgeToMe = new[] { 1, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 3, 9, 0 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 14, 10, 0 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 10, 11, 1 }, backEdgeToMe = new[] { 2, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 11, 12, 2 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 12, 13, 3 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 13, 14, 4 }, backEdgeToMe = new[] { 2, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 5, 15, 6 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 16, 7, 6 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 7, 17, 8 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 8, 18, 9 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 9, 19, 5 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 10, 19, 16 }, backEdgeToMe = new[] { 1, 2, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 17, 11, 15 }, backEdgeToMe = new[] { 1, 0, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 12, 16, 18 }, backEdgeToMe = new[] { 1, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 13, 17, 19 }, backEdgeToMe = new[] { 1, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 138.18969f }, connections = new[] { 14, 18, 15 }, backEdgeToMe = new[] { 1, 2, 1 } },
		};
	}

	// Pentagonal isosceles bipyramid gyroelongated by an equilateral antiprism band. 10 equilateral,
	// 10 isosceles.
	static TileInfo01[] TallPentBipyramidAntiprismTable() {
		// Rows 0 to 4 and 15 to 19 are the isosceles caps and 5 to 14 the equilateral band; cap
		// tile i meets band tile 5 + i by its base edge, and lower-cap tile 15 + i meets band tile
		// 10 + i.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 5, 1, 1, 4, 4 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 6, 2, 2, 0, 0 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 7, 3, 3, 1, 1 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 8, 4, 4, 2, 2 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 9, 0, 0, 3, 3 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 169.99556f }, connections = new[] { 14, 10, 0 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 169.99556f }, connections = new[] { 10, 11, 1 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 169.99556f }, connections = new[] { 11, 12, 2 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 169.99556f }, connections = new[] { 12, 13, 3 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 138.18969f, 169.99556f }, connections = new[] { 13, 14, 4 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 169.99556f, 138.18969f }, connections = new[] { 5, 15, 6 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 169.99556f, 138.18969f, 138.18969f }, connections = new[] { 16, 7, 6 }, backEdgeToMe = new[] { 0, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 169.99556f, 138.18969f }, connections = new[] { 7, 17, 8 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 169.99556f, 138.18969f }, connections = new[] { 8, 18, 9 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 138.18969f, 169.99556f, 138.18969f }, connections = new[] { 9, 19, 5 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 10, 19, 19, 16, 16 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 11, 15, 15, 17, 17 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 12, 16, 16, 18, 18 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 13, 17, 17, 19, 19 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 169.99556f, 113.34613f, 113.34613f, 113.34613f, 113.34613f }, connections = new[] { 14, 18, 18, 15, 15 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
		};
	}

	// Heptagonal isosceles bipyramid gyroelongated by an equilateral antiprism band. 14 equilateral,
	// 14 isosceles.
	static TileInfo01[] TallHeptBipyramidAntiprismTable() {
		// Caps are rows 0 to 6 and 21 to 27, the band rows 7 to 20; cap tile i meets band tile 7 +
		// i, and lower-cap tile 21 + i meets band tile 14 + i.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 7, 1, 1, 6, 6 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 8, 2, 2, 0, 0 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 9, 3, 3, 1, 1 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 10, 4, 4, 2, 2 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 11, 5, 5, 3, 3 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 12, 6, 6, 4, 4 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 13, 0, 0, 5, 5 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 150.22226f, 155.14995f }, connections = new[] { 20, 14, 0 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 150.22226f, 155.14995f }, connections = new[] { 14, 15, 1 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 150.22226f, 155.14995f }, connections = new[] { 15, 16, 2 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 150.22226f, 155.14995f }, connections = new[] { 16, 17, 3 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 150.22226f, 155.14995f }, connections = new[] { 17, 18, 4 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 150.22226f, 155.14995f }, connections = new[] { 18, 19, 5 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 150.22226f, 155.14995f }, connections = new[] { 19, 20, 6 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 155.14995f, 150.22226f }, connections = new[] { 7, 21, 8 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 155.14995f, 150.22226f }, connections = new[] { 8, 22, 9 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 155.14995f, 150.22226f, 150.22226f }, connections = new[] { 23, 10, 9 }, backEdgeToMe = new[] { 0, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 155.14995f, 150.22226f }, connections = new[] { 10, 24, 11 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 155.14995f, 150.22226f }, connections = new[] { 11, 25, 12 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 155.14995f, 150.22226f }, connections = new[] { 12, 26, 13 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 150.22226f, 155.14995f, 150.22226f }, connections = new[] { 13, 27, 7 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 14, 27, 27, 22, 22 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 15, 21, 21, 23, 23 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 16, 22, 22, 24, 24 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 17, 23, 23, 25, 25 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 18, 24, 24, 26, 26 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 19, 25, 25, 27, 27 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 155.14995f, 137.03099f, 137.03099f, 137.03099f, 137.03099f }, connections = new[] { 20, 26, 26, 21, 21 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
		};
	}

	// Octagonal isosceles bipyramid gyroelongated by an equilateral antiprism band. 16 equilateral, 16
	// isosceles.
	static TileInfo01[] TallOctBipyramidAntiprismTable() {
		// Caps are rows 0 to 7 and 24 to 31, the band rows 8 to 23; cap tile i meets band tile 8 +
		// i, and lower-cap tile 24 + i meets band tile 16 + i.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 8, 1, 1, 7, 7 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 9, 2, 2, 0, 0 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 10, 3, 3, 1, 1 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 11, 4, 4, 2, 2 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 12, 5, 5, 3, 3 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 13, 6, 6, 4, 4 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 14, 7, 7, 5, 5 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 15, 0, 0, 6, 6 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 148.03353f }, connections = new[] { 16, 17, 0 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 148.03353f }, connections = new[] { 17, 18, 1 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 148.03353f }, connections = new[] { 18, 19, 2 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 148.03353f }, connections = new[] { 19, 20, 3 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 148.03353f }, connections = new[] { 20, 21, 4 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 148.03353f }, connections = new[] { 21, 22, 5 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 148.03353f }, connections = new[] { 22, 23, 6 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 153.96238f, 148.03353f }, connections = new[] { 23, 16, 7 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 148.03353f, 153.96238f }, connections = new[] { 15, 24, 8 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 148.03353f, 153.96238f }, connections = new[] { 8, 25, 9 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 148.03353f, 153.96238f }, connections = new[] { 9, 26, 10 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 148.03353f, 153.96238f, 153.96238f }, connections = new[] { 27, 11, 10 }, backEdgeToMe = new[] { 0, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 148.03353f, 153.96238f }, connections = new[] { 11, 28, 12 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 148.03353f, 153.96238f }, connections = new[] { 12, 29, 13 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 148.03353f, 153.96238f }, connections = new[] { 13, 30, 14 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 153.96238f, 148.03353f, 153.96238f }, connections = new[] { 14, 31, 15 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 16, 31, 31, 25, 25 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 17, 24, 24, 26, 26 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 18, 25, 25, 27, 27 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 19, 26, 26, 28, 28 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 20, 27, 27, 29, 29 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 21, 28, 28, 30, 30 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 22, 29, 29, 31, 31 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 148.03353f, 145.17638f, 145.17638f, 145.17638f, 145.17638f }, connections = new[] { 23, 30, 30, 24, 24 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
		};
	}

	// The table CreateTallNonaBipyramidAntiprism lays out (PrimManager.Antiprisms.cs), copied as it is.
	static TileInfo01[] TallNonaBipyramidAntiprismTable() {
		// Caps are rows 0 to 8 and 27 to 35, the band rows 9 to 26; upper-cap tile i meets band
		// tile 9 + i, and lower-cap tile 27 + i meets band tile 18 + i. Every band row lists its
		// cap tile on edge 0.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 9, 1, 1, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 10, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 11, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 12, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 13, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 14, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 15, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 16, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 17, 0, 0, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 0, 18, 26 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 1, 26, 25 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 2, 25, 24 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 3, 24, 23 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 4, 23, 22 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 5, 22, 21 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 6, 21, 20 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 7, 20, 19 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 8, 19, 18 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 27, 9, 17 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 28, 17, 16 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 29, 16, 15 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 30, 15, 14 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 31, 14, 13 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 32, 13, 12 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 33, 12, 11 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 34, 11, 10 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 0, angles = new[] { 140.65721f, 156.8662f, 156.8662f }, connections = new[] { 35, 10, 9 }, backEdgeToMe = new[] { 0, 1, 2 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 18, 28, 28, 35, 35 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 19, 29, 29, 27, 27 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 20, 30, 30, 28, 28 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 21, 31, 31, 29, 29 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 22, 32, 32, 30, 30 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 23, 33, 33, 31, 31 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 24, 34, 34, 32, 32 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 25, 35, 35, 33, 33 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 140.65721f, 152.1019f, 152.1019f, 152.1019f, 152.1019f }, connections = new[] { 26, 27, 27, 34, 34 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}

	// Hendecagonal isosceles bipyramid gyroelongated by an equilateral antiprism band. 22 equilateral,
	// 22 isosceles.
	static TileInfo01[] TallHendecaBipyramidAntiprismTable() {
		// Caps are rows 0 to 10 and 33 to 43, the band rows 11 to 32; cap tile i meets band tile
		// 11 + i, and lower-cap tile 33 + i meets band tile 22 + i.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 11, 1, 1, 10, 10 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 12, 2, 2, 0, 0 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 13, 3, 3, 1, 1 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 14, 4, 4, 2, 2 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 15, 5, 5, 3, 3 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 16, 6, 6, 4, 4 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 17, 7, 7, 5, 5 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 18, 8, 8, 6, 6 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 19, 9, 9, 7, 7 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 20, 10, 10, 8, 8 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 21, 0, 0, 9, 9 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 32, 22, 0 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 22, 23, 1 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 23, 24, 2 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 24, 25, 3 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 25, 26, 4 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 26, 27, 5 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 27, 28, 6 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 28, 29, 7 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 29, 30, 8 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 30, 31, 9 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 161.08325f, 123.19822f }, connections = new[] { 31, 32, 10 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 11, 33, 12 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 12, 34, 13 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 13, 35, 14 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 14, 36, 15 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 123.19822f, 161.08325f, 161.08325f }, connections = new[] { 37, 16, 15 }, backEdgeToMe = new[] { 0, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 16, 38, 17 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 17, 39, 18 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 18, 40, 19 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 19, 41, 20 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 20, 42, 21 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 161.08325f, 123.19822f, 161.08325f }, connections = new[] { 21, 43, 11 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 22, 43, 43, 34, 34 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 23, 33, 33, 35, 35 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 24, 34, 34, 36, 36 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 25, 35, 35, 37, 37 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 26, 36, 36, 38, 38 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 27, 37, 37, 39, 39 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 28, 38, 38, 40, 40 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 29, 39, 39, 41, 41 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 30, 40, 40, 42, 42 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 31, 41, 41, 43, 43 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 123.19822f, 164.58024f, 164.58024f, 164.58024f, 164.58024f }, connections = new[] { 32, 42, 42, 33, 33 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
		};
	}

	// Dodecagonal isosceles bipyramid gyroelongated by an equilateral antiprism band. 24 equilateral,
	// 24 isosceles.
	static TileInfo01[] TallDodecaBipyramidAntiprismTable() {
		// Caps are rows 0 to 11 and 36 to 47, the band rows 12 to 35; cap tile i meets band tile
		// 12 + i, and lower-cap tile 36 + i meets band tile 24 + i.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 12, 1, 1, 11, 11 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 13, 2, 2, 0, 0 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 14, 3, 3, 1, 1 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 15, 4, 4, 2, 2 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 16, 5, 5, 3, 3 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 17, 6, 6, 4, 4 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 18, 7, 7, 5, 5 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 19, 8, 8, 6, 6 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 20, 9, 9, 7, 7 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 21, 10, 10, 8, 8 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 22, 11, 11, 9, 9 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 23, 0, 0, 10, 10 }, backEdgeToMe = new[] { 2, 4, 3, 2, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 35, 24, 0 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 24, 25, 1 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 25, 26, 2 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 26, 27, 3 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 27, 28, 4 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 28, 29, 5 }, backEdgeToMe = new[] { 2, 2, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 29, 30, 6 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 30, 31, 7 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 31, 32, 8 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 32, 33, 9 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 33, 34, 10 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 162.66285f, 109.86332f }, connections = new[] { 34, 35, 11 }, backEdgeToMe = new[] { 2, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 12, 36, 13 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 13, 37, 14 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 14, 38, 15 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 15, 39, 16 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 16, 40, 17 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 109.86332f, 162.66285f, 162.66285f }, connections = new[] { 41, 18, 17 }, backEdgeToMe = new[] { 0, 0, 1 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 18, 42, 19 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 19, 43, 20 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 20, 44, 21 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 21, 45, 22 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 22, 46, 23 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 0, angles = new[] { 162.66285f, 109.86332f, 162.66285f }, connections = new[] { 23, 47, 12 }, backEdgeToMe = new[] { 1, 0, 0 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 24, 47, 47, 37, 37 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 25, 36, 36, 38, 38 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 26, 37, 37, 39, 39 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 27, 38, 38, 40, 40 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 28, 39, 39, 41, 41 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 29, 40, 40, 42, 42 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 30, 41, 41, 43, 43 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 31, 42, 42, 44, 44 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 32, 43, 43, 45, 45 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 33, 44, 44, 46, 46 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 34, 45, 45, 47, 47 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 109.86332f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 35, 46, 46, 36, 36 }, backEdgeToMe = new[] { 1, 4, 3, 2, 1 } },
		};
	}

	// Dodecagonal isosceles bipyramid gyroelongated by an antiprism band of isosceles tiles. 48
	// isosceles.
	static TileInfo01[] TallDodecaBipyramidIsocAntiprismTable() {
		// Caps are rows 0 to 11 and 36 to 47, and rows 12 to 35 form the isosceles band; cap tile
		// i meets band tile 12 + i, and lower-cap tile 36 + i meets band tile 24 + i. Band rows
		// use backEdgeToMe 0 2 1 4 3, where cap rows use 0 4 3 2 1.
		return new TileInfo01[] {
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 12, 1, 1, 11, 11 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 13, 2, 2, 0, 0 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 14, 3, 3, 1, 1 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 15, 4, 4, 2, 2 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 16, 5, 5, 3, 3 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 17, 6, 6, 4, 4 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 18, 7, 7, 5, 5 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 19, 8, 8, 6, 6 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 20, 9, 9, 7, 7 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 21, 10, 10, 8, 8 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 22, 11, 11, 9, 9 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 23, 0, 0, 10, 10 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 0, 35, 35, 24, 24 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 1, 24, 24, 25, 25 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 2, 25, 25, 26, 26 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 3, 26, 26, 27, 27 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 4, 27, 27, 28, 28 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 5, 28, 28, 29, 29 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 6, 29, 29, 30, 30 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 7, 30, 30, 31, 31 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 8, 31, 31, 32, 32 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 9, 32, 32, 33, 33 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 10, 33, 33, 34, 34 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 11, 34, 34, 35, 35 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 36, 13, 13, 12, 12 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 37, 14, 14, 13, 13 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 38, 15, 15, 14, 14 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 39, 16, 16, 15, 15 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 40, 17, 17, 16, 16 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 41, 18, 18, 17, 17 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 42, 19, 19, 18, 18 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 43, 20, 20, 19, 19 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 44, 21, 21, 20, 20 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 45, 22, 22, 21, 21 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 46, 23, 23, 22, 22 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 164.5051f, 164.5051f, 164.5051f, 164.5051f }, connections = new[] { 47, 12, 12, 23, 23 }, backEdgeToMe = new[] { 0, 2, 1, 4, 3 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 24, 47, 47, 37, 37 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 25, 36, 36, 38, 38 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 26, 37, 37, 39, 39 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 27, 38, 38, 40, 40 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 28, 39, 39, 41, 41 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 29, 40, 40, 42, 42 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 30, 41, 41, 43, 43 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 31, 42, 42, 44, 44 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 32, 43, 43, 45, 45 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 33, 44, 44, 46, 46 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 34, 45, 45, 47, 47 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
			new TileInfo01 { type = 1, angles = new[] { 107.45209f, 172.06574f, 172.06574f, 172.06574f, 172.06574f }, connections = new[] { 35, 46, 46, 36, 36 }, backEdgeToMe = new[] { 0, 4, 3, 2, 1 } },
		};
	}
}
