/*
 * Tile is a flat piece (equilateral, isosceles or square) whose magnet corners are MagnetBall
 * children. For each edge it records which tile is attached, which edge of that tile points back,
 * the dihedral angle in degrees and whether the edge is welded. CompareTIHEdgesToConstructEdges
 * fills the static TTD list with nearby edge pairs sorted by distance, and
 * ConnectTileToConstructAll and AttemptStitching read that list to link or stitch further edges.
 * Snapping aligns one edge with a neighbour's edge and then turns the tile about that hinge. The
 * turn is limited by per-type-pair sets of allowed angles, built on first use, and by a floor
 * height that no corner may drop below. The rest sets the base or highlight material and writes
 * each face's UVs for the tile's substance, including for cover tiles that build their own mesh
 * and collider.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using ShapeLib;
using System.Collections;

/// <summary>
/// Edges and corners share one numbering: edge i runs from corner i to corner (i + 1) % numEdges,
/// and corner positions are the world positions of the MagnetBall children. An ISOSCELES tile has
/// five magnet corners and five edges. Edge 0 is treated as the base by GetAngleSet, and the corner
/// across from it (GetFarSide) is corner 3. Edges 1–2 and 3–4 form pairs that are tested and linked
/// together, for example by IsIsocDoubleEdgeConnected.
/// </summary>
public class Tile : Prim {
    /// <summary>
    /// Named dihedral angles in degrees, on the same 0–360 scale that
    /// DihedralAngleBetweenConnectedTiles returns; many of them seed the allowed-angle arrays
    /// further down.
    /// </summary>
    public const float angSmallDrumStoI = 6.139496f;
    public const float angTallDodecaPyramidBase = 15.50409f;
    public const float angDoorstopStoIBase = 25.35f;
    public const float angTallHendecaPyramidBase = 28.436588f;
    public const float ang29 = 28.955025f;
    public const float ang29axe = 29.926435f;
    public const float angTallHendecaPyramidPrismWall = 32.727272f;
    public const float angThornEtoE = 33.55737f;
    public const float ang30 = 36.706562f;
    public const float angPentPyramidBase = 37.37737f;
    public const float angTallNonaPyramidBase = 44.814236f;
    public const float angTallHeptPyramidPrismWall = 51.42857f;
    public const float angTallOctPyramidBase = 51.43902f;
    public const float angDoorstopStoISide = 56.01f;
    public const float angTallHeptPyramidBase = 57.57769f;
    public const float angRampStoI = 58.90907f;
    public const float angDoorstopItoI = 59.6542f;
    public const float tallTetItoI = 62.18187f;
    public const float angTallHexPyramidBase = 63.434948f;
    public const float angTallPentPyramidBase = 69.18325f;
    public const float ang60 = 70.52878f;
    public const float angTallPentPyramidPrismWall = 72f;
    public const float angRampEtoS = 73.221344f;
    public const float tallPyramidStoI = 75.03678f;
    public const float isocBase75 = 75.52249f;
    public const float tallTetEtoI = 81.426895f;
    public const float axeSidesItoI = 86.33f;
    public const float ang90Square = 90f;
    public const float angTallDodecaIsocAntiprismBase = 91.95f;
    public const float ang90TallPyramidItoI = 93.82256f;
    public const float angTallHexAntiprismBase = 93.96713f;
    public const float angTallDodecaAntiprismBase = 94.35924f;
    public const float angTallHendecaAntiprismBase = 94.76163f;
    public const float angTallDecaAntiprismBase = 95.24664f;
    public const float angTallNonaAntiprismBase = 95.84297f;
    public const float angTallDrumStoI = 96.14f;
    public const float angTallOctAntiprismBase = 96.59452f;
    public const float angAxeheadEtoI = 97.18197f;
    public const float angTallHeptAntiprismBase = 97.57226f;
    public const float angTallOctohedronEtoI = 98.573105f;
    public const float angHexAntiprismBase = 98.89943f;
    public const float angDoorstopEtoI = 99.28792f;
    public const float angPentAntiprismBase = 100.81232f;
    public const float angSmallDrumStoE = 103.83616f;
    public const float anglePentagon = 108f;
    public const float angOctahedron = 109.47122f;
    public const float ang114 = 114.73561f;
    public const float angLeslieHedron = 116.5638f;
    public const float angTallPentPyramidWall = 113.3461f;
    public const float angTallOctohedronItoI = 117.8181f;
    public const float angCuboctahedronStoE = 125.26f;
    public const float angHexPyramidWall = 126.8699f;
    public const float angSmallDrumEtoE = 127.5516f;
    public const float ang129 = 129.09485f;
    public const float angTallDrumItoI = 133.4386f;
    public const float angTallHeptPyramidWall = 137.031f;
    public const float angPentPyramidWall = 138.1897f;
    public const float angSquareCupolaAntiprismEtoS = 141.5947f;
    public const float truncatedoctTriToSquare = 144.73561f;
    public const float angTallOctPyramidWall = 145.1764f;
    public const float angHexAntiprismWall = 145.2219f;
    public const float angTallHexAntiprismWall = 148.9918f;
    public const float angTallHeptAntiprismWall = 150.2223f;
    public const float angSquareCupolaAntiprismEtoE = 151.3303f;
    public const float angTallNonaPyramidWall = 152.1019f;
    public const float angTallOctAntiprismWall = 153.9624f;
    public const float angTallNonaAntiprismWall = 156.8662f;
    public const float angTallDecaPyramidWall = 158.3754f;
    public const float angTallDecaAntiprismWall = 159.1865f;
    public const float angTallHendecaAntiprismWall = 161.0833f;
    public const float angTallDodecaAntiprismWall = 162.6629f;
    public const float angTallDodecaIsocAntiprismWall = 164.5041f;
    public const float angTallHendecaPyramidWall = 164.5803f;
    public const float angTallDodecaPyramidWall = 172.0658f;
    public const float ang180 = 180f;
    /// <summary>
    /// Shared by every Tile instance. CompareTIHEdgesToConstructEdges clears and refills it with
    /// candidate edge pairs sorted by squared distance, and AttemptStitching reads it back. Awake
    /// replaces it with a new empty list each time any tile wakes.
    /// </summary>
    internal static List<TileToTileDist> TTD;
    /// <summary>
    /// Set once in Awake from tileType. It sizes every per-edge array and is the modulus in every
    /// "next corner" calculation.
    /// </summary>
    internal int numEdges;
    /// <summary>
    /// Second dimension of the bestEdge scratch tables in ConnectTileToConstructAll and
    /// LookForSnapOnThisCorner. Those tables are indexed by a tile's corner number, so this must be
    /// at least the largest edge count of any type, 5 for ISOSCELES and PENTAGON.
    /// </summary>
    public static int maxEdges=5;
    public TYPE tileType;
    internal bool isCover; // no mesh collider and normal collision behavior, purely visual
    /// <summary>
    /// -1 means the tile has no place in a construct; Launder restores that value and Clone copies
    /// whatever is here.
    /// </summary>
    public int indexInConstruct=-1;
    public ShapeDetail parentShapeDetail;
    internal MeshCollider meshCollider;
    internal MeshRenderer tileMesh;
    internal Mesh mesh;
    internal MeshFilter meshFilter;
    /// <summary>
    /// Indexed by corner number: Awake puts each MagnetBall in the slot given by its order, and
    /// GetVert reads positions from here, so corner numbering follows the order values on the
    /// balls.
    /// </summary>
    internal MagnetBall[] balls;
    /// <summary>
    /// Parallel per-edge arrays. If connectedTiles[i] is T and connectedBackToMeEdges[i] is j, a
    /// complete link also has T.connectedTiles[j] == this and T.connectedBackToMeEdges[j] == i;
    /// IsConnectedToTile checks exactly this. Open edges hold null and -1.
    /// </summary>
    internal Tile[] connectedTiles;
    internal int[] connectedBackToMeEdges;  // which edge on the connected tiles points back to me
    /// <summary>
    /// Degrees in the 0–360 range measured by DihedralAngleBetweenConnectedTiles; 0 on open edges.
    /// </summary>
    internal float[] dihedralAngles;  // the connection angle between edges
    /// <summary>
    /// One bit per edge; WeldEdges sets it on both sides of a link, while BreakEdge and Launder
    /// clear it.
    /// </summary>
    internal BitArray weldedEdges;//plugin welder
    /// <summary>
    /// Expanded forms of the allowedAngles* arrays, built by InitializeAngleSets the first time
    /// GetAngleSet runs and null until then.
    /// </summary>
    static float[] allowedAngleSetEtoE;
    static float[] allowedAngleSetStoS;
    static float[] allowedAngleSetEtoS;
    static float[] allowedAngleSetEtoI;
    static float[] allowedAngleSetStoI;
    static float[] allowedAngleSetItoISides;
    static float[] allowedAngleSetItoIBase;
    RaycastHit hitInfo;
    public Tile() {
    }

    /// <summary>
    /// Indices into the face type arrays below, and so into the face order UpdateUVForSubstance
    /// walks; GetTopFace and GetBottomFace return them.
    /// </summary>
    private const int topFaceEq = 1;
    private const int botFaceEq = 0;
    private const int topFaceIs = 1;
    private const int botFaceIs = 0;
    private const int topFaceSq = 4;
    private const int botFaceSq = 2;

    /// <summary>
    /// Heights of the visual shapes' centroids: the equilateral triangle gives (0 + 0 + 0.8660254)
    /// / 3 = 0.2886751 and the isosceles one (0 + 0 + 1.9364917) / 3 = 0.6454972. The square value
    /// is 0.5, half of its unit side.
    /// </summary>
    private const float SQUARE_CENTER_HEIGHT = 0.5f;
    private const float EQUILATERAL_CENTER_HEIGHT = 0.28867513f;
    private const float ISOSCELES_CENTER_HEIGHT = 0.6454972f;

    /// <summary>
    /// Both triangles share the unit base from (0.5, 0, 0) to (-0.5, 0, 0) and differ only in apex
    /// height; the square is a unit square centred on the origin. GetVisualVertsInLocalSpace
    /// returns these corners in this order.
    /// </summary>
    public static readonly Vector3 equilateralPoint0 = new Vector3(0.5f, 0, 0);
    public static readonly Vector3 equilateralPoint1 = new Vector3(-0.5f, 0, 0);
    public static readonly Vector3 equilateralPoint2 = new Vector3(0, .86602540f, 0);
    public static readonly Vector3 equilateralCenter = new Vector3(0f, EQUILATERAL_CENTER_HEIGHT, 0);

    public static readonly Vector3 isoscelesPoint0 = new Vector3(0.5f, 0f, 0);
    public static readonly Vector3 isoscelesPoint1 = new Vector3(-0.5f, 0f, 0);
    public static readonly Vector3 isoscelesPoint2 = new Vector3(0, 1.93649167f, 0);
    public static readonly Vector3 isoscelesCenter = new Vector3(0f, ISOSCELES_CENTER_HEIGHT, 0);

    public static readonly Vector3 squarePoint0 = new Vector3(-0.5f, -0.5f, 0);
    public static readonly Vector3 squarePoint1 = new Vector3(-0.5f, 0.5f, 0);
    public static readonly Vector3 squarePoint2 = new Vector3(0.5f, 0.5f, 0);
    public static readonly Vector3 squarePoint3 = new Vector3(0.5f, -0.5f, 0);
    public static readonly Vector3 squareCenter = Vector3.zero;


    /// <summary>
    /// Serves as a distance in world units for corner coincidence in stitching, and as an angle
    /// tolerance in degrees in FlexStripFromTileToTileByAngle.
    /// </summary>
    public const float VectorEpsilon = .01f;
    /// <summary>
    /// Guards the build on first use in GetAngleSet.
    /// </summary>
    static bool angleSetsInitialized = false;
    /// <summary>
    /// Returned by GetAngleSet for type pairs it does not support, so callers still get a non-empty
    /// array; its only entry, 180, keeps a tile flat.
    /// </summary>
    static float[] allowedAnglesEmpty = {ang180};
    /// <summary>
    /// Base angles in degrees for each pair of tile types, all below 180; InitializeAngleSets
    /// mirrors each list about 180 to form the full set. Each set is shared by both orders of its
    /// pair, so EtoS serves a square against a triangle too. ItoISides applies when both isosceles
    /// edges are non-zero, and ItoIBase when either is edge 0.
    /// </summary>
    static float[] allowedAnglesEtoE = {angThornEtoE, 70.52878f, ang90Square, 96.59452f, angHexAntiprismBase, angPentAntiprismBase, 74.75474f, angOctahedron, angSmallDrumEtoE, angPentPyramidWall, angHexAntiprismWall, angTallHeptAntiprismWall, angSquareCupolaAntiprismEtoE, angTallOctAntiprismWall, angTallNonaAntiprismWall, angTallDecaAntiprismWall, angTallHendecaAntiprismWall, angTallDodecaAntiprismWall};
    static float[] allowedAnglesStoS = {ang29, 30f, angTallHendecaPyramidPrismWall, 36f, 40f, 45f, angTallHeptPyramidPrismWall, 60f, angTallPentPyramidPrismWall, 75.52249f, ang90Square, anglePentagon, 120f, 135f};
    static float[] allowedAnglesEtoS = {54.73561f, angRampEtoS, ang90Square, angSmallDrumStoE, ang114, angCuboctahedronStoE, 127.377365f, ang129, angSquareCupolaAntiprismEtoS, truncatedoctTriToSquare};
    static float[] allowedAnglesEtoI = {tallTetEtoI, ang90Square, angTallHexAntiprismBase, angTallDodecaAntiprismBase, angTallHendecaAntiprismBase, angTallDecaAntiprismBase, angTallNonaAntiprismBase, angAxeheadEtoI, angTallHeptAntiprismBase, angTallOctohedronEtoI, angDoorstopEtoI, angLeslieHedron, 155.14995f};
    static float[] allowedAnglesStoI = {angDoorstopStoIBase, angDoorstopStoISide, angRampStoI, tallPyramidStoI, isocBase75, ang90Square, angTallDrumStoI, 105.50409f, 118.436584f, 121.09093f, 127.377365f, 134.81424f, 141.43903f, 147.5777f, 159.18326f};
    static float[] allowedAnglesItoISides = {angDoorstopItoI, tallTetItoI, axeSidesItoI, ang90TallPyramidItoI, angTallPentPyramidWall, angTallOctohedronItoI, angHexPyramidWall, angTallDrumItoI, angTallHeptPyramidWall, angTallOctPyramidWall, angTallHexAntiprismWall, angTallNonaPyramidWall, angTallDecaPyramidWall, angTallDodecaIsocAntiprismWall, angTallHendecaPyramidWall, angTallDodecaPyramidWall};
    static float[] allowedAnglesItoIBase = {ang29axe, 31.00818f, 56.873177f, angTallHexPyramidBase, 74.75474f, 89.62847f, angTallDodecaIsocAntiprismBase, 102.87804f, 115.15538f, 126.869896f, 138.3665f, 150.07356f};
    /// <summary>
    /// Face type of each mesh face in triangle order. UpdateUVForSubstance counts two triangles for
    /// a SQUARE face and one for any other, so the equilateral and isosceles lists cover 8
    /// triangles and the square list 12.
    /// </summary>
    static readonly Tile.TYPE[] faceTypeEq = { TYPE.EQUILATERAL, TYPE.EQUILATERAL, TYPE.SQUARE, TYPE.SQUARE, TYPE.SQUARE } ;
    static readonly Tile.TYPE[] faceTypeIs = { TYPE.EQUILATERAL, TYPE.EQUILATERAL, TYPE.SQUARE, TYPE.SQUARE, TYPE.SQUARE } ;
    static readonly Tile.TYPE[] faceTypeSq = { TYPE.SQUARE, TYPE.SQUARE , TYPE.SQUARE , TYPE.SQUARE , TYPE.SQUARE , TYPE.SQUARE  } ;

    /// <summary>
    /// PENTAGON has counts in GetNumVerts, GetNumEdges and GetNumIndices. GetAngleSet answers it
    /// with allowedAnglesEmpty, and GetTileFaces answers it with null.
    /// </summary>
    public enum TYPE {
        EQUILATERAL,
        ISOSCELES,
        SQUARE,
        PENTAGON
    }

    // Bad vectors are used for things like stitching
    // In lieu of bool return value with a reference argument
    static Vector3 BadVector = new Vector3(-999f, -999f, -999f);

    /// <summary>
    /// Each set gets 2n + 1 entries: the n base angles in their listed order, then 180, then 360
    /// minus each base angle taken from the end of the list backwards. The 18 EtoE angles give 37
    /// entries: index 18 is 180, index 19 is 360 − 162.6629 = 197.3371 and index 36 is 360 −
    /// 33.55737 = 326.44263. The mirrored half covers folds to the other side of the neighbour,
    /// which DihedralAngleBetweenConnectedTiles reports as 360 minus the angle.
    /// </summary>
    void InitializeAngleSets() {
        allowedAngleSetEtoE = new float[allowedAnglesEtoE.Length * 2 + 1];
        for (int i = 0; i < allowedAnglesEtoE.Length; i++) {
            allowedAngleSetEtoE[i] = allowedAnglesEtoE[i];
        }
        allowedAngleSetEtoE[allowedAnglesEtoE.Length] = ang180;
        for (int i = 0; i < allowedAnglesEtoE.Length; i++) {
            allowedAngleSetEtoE[allowedAnglesEtoE.Length + 1 + i] = 360 - allowedAnglesEtoE[allowedAnglesEtoE.Length - 1 - i];
        }
        allowedAngleSetStoS = new float[allowedAnglesStoS.Length * 2 + 1];
        for (int i = 0; i < allowedAnglesStoS.Length; i++) {
            allowedAngleSetStoS[i] = allowedAnglesStoS[i];
        }
        allowedAngleSetStoS[allowedAnglesStoS.Length] = ang180;
        for (int i = 0; i < allowedAnglesStoS.Length; i++) {
            allowedAngleSetStoS[allowedAnglesStoS.Length + 1 + i] = 360 - allowedAnglesStoS[allowedAnglesStoS.Length - 1 - i];
        }
        allowedAngleSetEtoS = new float[allowedAnglesEtoS.Length * 2 + 1];
        for (int i = 0; i < allowedAnglesEtoS.Length; i++) {
            allowedAngleSetEtoS[i] = allowedAnglesEtoS[i];
        }
        allowedAngleSetEtoS[allowedAnglesEtoS.Length] = ang180;
        for (int i = 0; i < allowedAnglesEtoS.Length; i++) {
            allowedAngleSetEtoS[allowedAnglesEtoS.Length + 1 + i] = 360 - allowedAnglesEtoS[allowedAnglesEtoS.Length - 1 - i];
        }
        allowedAngleSetEtoI = new float[allowedAnglesEtoI.Length * 2 + 1];
        for (int i = 0; i < allowedAnglesEtoI.Length; i++) {
            allowedAngleSetEtoI[i] = allowedAnglesEtoI[i];
        }
        allowedAngleSetEtoI[allowedAnglesEtoI.Length] = ang180;
        for (int i = 0; i < allowedAnglesEtoI.Length; i++) {
            allowedAngleSetEtoI[allowedAnglesEtoI.Length + 1 + i] = 360 - allowedAnglesEtoI[allowedAnglesEtoI.Length - 1 - i];
        }
        allowedAngleSetStoI = new float[allowedAnglesStoI.Length * 2 + 1];
        for (int i = 0; i < allowedAnglesStoI.Length; i++) {
            allowedAngleSetStoI[i] = allowedAnglesStoI[i];
        }
        allowedAngleSetStoI[allowedAnglesStoI.Length] = ang180;
        for (int i = 0; i < allowedAnglesStoI.Length; i++) {
            allowedAngleSetStoI[allowedAnglesStoI.Length + 1 + i] = 360 - allowedAnglesStoI[allowedAnglesStoI.Length - 1 - i];
        }
        allowedAngleSetItoISides = new float[allowedAnglesItoISides.Length * 2 + 1];
        for (int i = 0; i < allowedAnglesItoISides.Length; i++) {
            allowedAngleSetItoISides[i] = allowedAnglesItoISides[i];
        }
        allowedAngleSetItoISides[allowedAnglesItoISides.Length] = ang180;
        for (int i = 0; i < allowedAnglesItoISides.Length; i++) {
            allowedAngleSetItoISides[allowedAnglesItoISides.Length + 1 + i] = 360 - allowedAnglesItoISides[allowedAnglesItoISides.Length - 1 - i];
        }
        allowedAngleSetItoIBase = new float[allowedAnglesItoIBase.Length * 2 + 1];
        for (int i = 0; i < allowedAnglesItoIBase.Length; i++) {
            allowedAngleSetItoIBase[i] = allowedAnglesItoIBase[i];
        }
        allowedAngleSetItoIBase[allowedAnglesItoIBase.Length] = ang180;
        for (int i = 0; i < allowedAnglesItoIBase.Length; i++) {
            allowedAngleSetItoIBase[allowedAnglesItoIBase.Length + 1 + i] = 360 - allowedAnglesItoIBase[allowedAnglesItoIBase.Length - 1 - i];
        }
        // Set only after every array exists, because GetAngleSet tests this flag before indexing
        // any set.
        angleSetsInitialized = true;
    }

    void CompleteAngleSet(float[] angleSet) {
        float[] tempAngleSet = new float[angleSet.Length];
        angleSet.CopyTo(tempAngleSet, 0);
    }

    /// <summary>
    /// Marks each connected edge that is not yet welded as welded, both on this tile and on the
    /// neighbour's back edge, and plays the drop effect once per newly welded edge. Edges already
    /// welded are skipped, so repeated calls only affect new links.
    /// </summary>
    public void WeldEdges() {
        for (int i = 0; i < numEdges; i++) {
            if (IsEdgeConnected(i) && !weldedEdges.Get(i)) {
                connectedTiles[i].SetWelded(connectedBackToMeEdges[i], true);
                SetWelded(i, true);
                UIWorkBench.instance.workBench.PlayDropTileEffect(this, i);
            }
        }
    }
    public void SetWelded(int edge, bool w) {
        weldedEdges.Set(edge, w);
    }
    /// <summary>
    /// The per-edge arrays are sized here from tileType, so the type has to be correct before Awake
    /// runs.
    /// </summary>
    public override void Awake() {
        base.Awake();
        numEdges = GetNumEdges(tileType);
        connectedTiles = new Tile[numEdges];
        dihedralAngles = new float[numEdges];
        connectedBackToMeEdges = new int[numEdges];
        balls = new MagnetBall[numEdges];
        weldedEdges = new BitArray(numEdges,false);
        // Defaults for an open edge (angle 0, no tile, back edge -1), the same values that Launder
        // and BreakEdge restore.
        for (int i = 0; i < numEdges; i++)
        {
            dihedralAngles[i] = 0;
        }
        for (int i = 0; i < numEdges; i++)
        {
            connectedTiles[i] = null;
        }
        for (int i = 0; i < numEdges; i++)
        {
            connectedBackToMeEdges[i] = -1;
        }
        // The renderer is taken from the child that carries the MeshCollider, falling back to one
        // on this object; ConvertToCoverTile later replaces both with components on this object.
        meshCollider = (MeshCollider) GetComponentInChildren(typeof(MeshCollider));
        if (meshCollider != null) {
            tileMesh = (MeshRenderer) meshCollider.GetComponent(typeof(MeshRenderer));
        }
        if (tileMesh == null) {
            tileMesh = gameObject.GetComponent<MeshRenderer>();
        }
        // Balls are placed only when the number of child MagnetBalls equals numEdges. Each goes to
        // the slot named by its order, and any slot left empty, as when two balls share an order,
        // is logged.
        MagnetBall[] childBalls = GetComponentsInChildren<MagnetBall>();
        if (childBalls.Length == numEdges) {
            for (int i = 0; i < numEdges; i++)
            {    balls[childBalls[i].order] = childBalls[i];

            }
            for (int i = 0; i < numEdges; i++) {
                if (balls[i] == null) {
                    Debug.LogError("Missing Ball: " +i);
                }
            }
        }

        TTD = new List<TileToTileDist>();
    }

    /// <summary>
    /// Returns the tile to a free, unplaced state: clears selection and material, every per-edge
    /// link and weld bit, and destroys any Rigidbody immediately. Only this tile's arrays are
    /// cleared; neighbours that still point here keep their entries, unlike BreakEdge, which clears
    /// both sides.
    /// </summary>
    public void Launder() {
        indexInConstruct = -1;
        free = true;
        lastPrim = false;
        ResetSelected();
        ResetMaterial();
        for (int i = 0; i < numEdges; i++) {
            dihedralAngles[i] = 0;
            connectedTiles[i] = null;
            connectedBackToMeEdges[i] = -1;
            SetWelded(i, false);
        }
        if (rigidbody != null) {
            DestroyImmediate(rigidbody);
        }
    }
    /// <summary>
    /// Takes a fresh tile of the same type from PrimManager and copies this tile's link arrays into
    /// it. The neighbours are not updated, so their back-links still name this tile. Pose and weld
    /// bits are not copied.
    /// </summary>
    public Tile Clone() {
        Tile newTile = PrimManager.instance.GetTileOfType(tileType, true);
        newTile.isCover = isCover;
        newTile.indexInConstruct = indexInConstruct;
        newTile.parentShapeDetail = parentShapeDetail;
        connectedTiles.CopyTo(newTile.connectedTiles, 0);
        connectedBackToMeEdges.CopyTo(newTile.connectedBackToMeEdges, 0);
        dihedralAngles.CopyTo(newTile.dihedralAngles, 0);
        return newTile;
    }

    /// <summary>
    /// Builds a new Mesh from PrimManager's data for this type and makes it the filter's
    /// sharedMesh, so the uv writes in SetUVsForMasterMaterial go to this tile's own instance.
    /// Requires tileMesh from Awake.
    /// </summary>
    public void CorrectUVsForSubstance() {
        meshFilter = tileMesh.gameObject.GetComponent<MeshFilter>();
        mesh = new Mesh();
        mesh.name = "Corrected tile mesh";
        PrimManager.MeshInfo meshInfo = PrimManager.instance.GetTileMeshInfo(tileType);

        mesh.vertices = meshInfo.vertices;
        mesh.normals = meshInfo.normals;
        mesh.tangents = meshInfo.tangents;
        mesh.uv = meshInfo.uvs;
        mesh.triangles = meshInfo.indices;

        mesh.RecalculateBounds();

        meshFilter.sharedMesh = mesh;
        UpdateUVsForMaterialAndState();
    }

    /// <summary>
    /// Assigns the type and the world pose from raw components; numEdges and the per-edge arrays
    /// keep the sizes chosen in Awake.
    /// </summary>
    public void Set(TYPE t, float posx, float posy, float posz, float rotx, float roty, float rotz, float rotw) {
        tileType = t;
        Vector3 pos;
        pos.x = posx;
        pos.y = posy;
        pos.z = posz;
        Quaternion rot;
        rot.x = rotx;
        rot.y = roty;
        rot.z = rotz;
        rot.w = rotw;
        transform.position = pos;
        transform.rotation = rot;
    }

    /// <summary>
    /// Counts visual corners, 3 for ISOSCELES, unlike GetNumEdges, which counts magnet corners and
    /// returns 5 for the same type.
    /// </summary>
    public static int GetNumVerts(TYPE type) {
        switch (type) {
            case TYPE.EQUILATERAL:
                return 3;
            case TYPE.ISOSCELES:
                return 3;
            case TYPE.SQUARE:
                return 4;
            case TYPE.PENTAGON:
                return 5;
            default:
                return 3;
        }
    }

    public static int GetNumEdges(TYPE type) {
        switch (type) {
            case TYPE.EQUILATERAL:
                return 3;
            case TYPE.SQUARE:
                return 4;
            case TYPE.ISOSCELES:
                return 5;//two tiles actually but counted as one
            case TYPE.PENTAGON:
                return 5;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Triangle index counts: 3 per triangle, so one triangle for EQUILATERAL, two for SQUARE and
    /// ISOSCELES, and three for PENTAGON.
    /// </summary>
    public static int GetNumIndices(TYPE type) {
        switch (type) {
            case TYPE.EQUILATERAL: 
                return 3;
            case TYPE.SQUARE:
                return 6;
            case TYPE.PENTAGON:
                return 9;
            case TYPE.ISOSCELES:
                return 6;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Counts connected edges, not distinct tiles: an isosceles tile linked on edges 1 and 2 to the
    /// same neighbour counts 2.
    /// </summary>
    public int GetNumConnectedTiles() {
        int numConnected = 0;
        for (int i = 0; i < numEdges; i++) {
            if (IsEdgeConnected(i)) {
                numConnected++;
            }
        }
        return numConnected;
    }

    /// <summary>
    /// True only for an ISOSCELES tile with exactly two connected edges that form the 1–2 or 3–4
    /// pair. The two edges need only be connected; they are not compared for pointing to the same
    /// tile.
    /// </summary>
    public bool IsIsocDoubleEdgeConnected()
    {
        if(tileType != TYPE.ISOSCELES)
            return false;
        if(GetNumConnectedTiles() != 2)
            return false;
        if(connectedTiles[1] != null && connectedTiles[2] != null)
            return true;
        if(connectedTiles[3] != null && connectedTiles[4] != null)
            return true;
        return false;
    }

    public override int GetNumConnections() {
        return GetNumConnectedTiles();
    }

    /// <summary>
    /// Construct of the neighbour on the lowest-numbered connected edge, or null when no edge is
    /// connected.
    /// </summary>
    public override Construct GetFirstConnectionConstruct() {
        for (int i = 0; i < numEdges; i++) {
            if (IsEdgeConnected(i)) {
                return connectedTiles[i].GetConstruct();
            }
        }
        return null;
    }

    /// <summary>
    /// Adds half the edge count, rounded up. For a triangle (3 + 1) / 2 = 2, so edge 0 (corners 0
    /// and 1) gives corner 2, the one not on it. For a square, edge 0 gives corner 2, one of the
    /// two corners across. LookForSnapOnThisCorner uses it for equilateral tiles.
    /// </summary>
    public int GetCornerOppositeEdge(int edge) {
        return (edge + (numEdges + 1) / 2) % numEdges;
    }

    /// <summary>
    /// Assumes the two corners are adjacent. After ordering them, the edge takes the lower corner's
    /// number, except the wrap-around pair (0, numEdges − 1), which is edge numEdges − 1. On a
    /// square, (2, 1) gives edge 1 and (3, 0) gives edge 3.
    /// </summary>
    public int GetEdgeFromCorners(int x0, int x1) {
        if (x0 > x1) {
            int temp = x0;
            x0 = x1;
            x1 = temp;
        }
        int edge = x0;
        if ((x0 == 0) && (x1 == numEdges - 1)) {
            edge = x1;
        }
        return edge;
    }

    /// <summary>
    /// Forward corners of an edge: edge 3 of a square gives corners 3 and 0.
    /// </summary>
    public void GetCornersFromEdge(int edge, out int x0, out int x1) {
        x0 = edge;
        x1 = (edge + 1) % numEdges;
    }

    /// <summary>
    /// Gives a point across the tile from an edge, used as the tip of GetDihedralVector: the
    /// opposite corner of a triangle, the midpoint of a square's opposite edge, or corner (edge +
    /// 3) % 5 for any other type. For ISOSCELES, edge 0 maps to corner 3. The side edges map to a
    /// corner shifted by twice the vector from corner 1 to corner 0, a combination of corners that
    /// stays in the tile's plane.
    /// </summary>
    private Vector3 GetFarSide(int edge) {

        switch (tileType) {
            case TYPE.EQUILATERAL:
                return GetVert((edge + 2) % 3);
            case TYPE.SQUARE:
                return (GetVert((edge + 2) % 4) + GetVert((edge + 3) % 4)) / 2;
            case TYPE.ISOSCELES:
                //very specific cases here
                if (edge == 0) return GetVert(3);//apex
                if (edge == 1)
                    return GetVert(1) + 2 * (GetVert(0) - GetVert(1));
                if (edge == 2)
                    return GetVert(2) + 2 * (GetVert(0) - GetVert(1));
                if (edge == 3)
                    return GetVert(4) - 2 * (GetVert(0) - GetVert(1));
                if (edge == 4)
                    return GetVert(0) - 2 * (GetVert(0) - GetVert(1));
                int VirtualEdge = (5 - edge);
                return (GetVert(VirtualEdge) + GetVert((VirtualEdge + 1) % numEdges)) / 2;
            default:
                return GetVert((edge + 3) % 5);
        }
    }
    /// <summary>
    /// Compares squared distances from point to edge midpoints. Only open edges and edges linked to
    /// ignore are considered; with a null ignore every connected edge is skipped. Returns -1 when
    /// no edge qualifies.
    /// </summary>
    public int GetNearestEdge(Vector3 point, Tile ignore)
    {
        float min = float.MaxValue;
        int minedge = -1;
        for (int i = 0; i < numEdges; i++)
        {
            if (IsEdgeConnected(i) && !IsEdgeConnectedToTile(i, ignore))
                continue;
            float curdist = (GetMidPoint(i) - point).sqrMagnitude;
            if (curdist < min)
            {
                min = curdist;
                minedge = i;
            }
        }
        return minedge;
    }
    /// <summary>
    /// With no tile it picks the highest-numbered connected edge; with a tile it picks the
    /// highest-numbered edge linked to that tile. When nothing matches it logs and returns -1,
    /// except when the tile's construct holds exactly one tile, where it continues with -1. For an
    /// ISOSCELES tile it then picks, of the first two matching edges, the one whose midpoint is
    /// nearer the point where the mouse ray meets the tile's plane.
    /// </summary>
    public int GetClosestEdgeForTile(Tile tile)
    {
        int bestEdge = -1;
        if (tile == null)
        {
            for (int i = 0; i < numEdges; i++)
            {
                if (connectedTiles[i] != null)
                    bestEdge = i;
            }
            
        }
        else
        {
            for (int i = 0; i < numEdges; i++)
            {
                if (connectedTiles[i] == tile)
                    bestEdge = i;
            }
        }
        if (bestEdge == -1)
        {
            if (tile==null || tile.GetConstruct() == null || tile.GetConstruct().GetNumTiles() != 1)
            {
                Debug.Log("no closest edge for " + name + " with " + tile);
                return -1;
            }
        }
        if (tileType == TYPE.ISOSCELES)
        {//find center vert
            Ray myRay = Camera.main.ScreenPointToRay(InputEx.mousePosition);
            Vector3 localUp = GetNormalForBase();
            if (Vector3.Dot(localUp, Camera.main.transform.forward) > 0)
                localUp=localUp*-1f;
            Plane thisPlane = new Plane(localUp, transform.position);
            float enter;
            if (thisPlane.Raycast(myRay, out enter))
            {
                Vector3 rayHit = myRay.GetPoint(enter);
                int firstEdge=-1;
                int secondEdge=-1;
                // firstEdge is the lowest matching edge and secondEdge the highest above it; with
                // only one match secondEdge stays -1 and the earlier choice stands.
                for (int i = 0; i < numEdges; i++) {
                    if ((tile == null && connectedTiles[i] != null) || (tile != null && connectedTiles[i]==tile))
                    {
                        firstEdge = i;
                        for (int j = i + 1; j < numEdges; j++)
                        {
                            if ((tile == null && connectedTiles[j] != null) || (tile != null && connectedTiles[j] == tile))
                            {
                                secondEdge = j;
                            }
                        }
                        break;
                    }
                }
                if (secondEdge != -1)
                {
                    float f = (GetMidPoint(firstEdge) - rayHit).sqrMagnitude;
                    float s = (GetMidPoint(secondEdge) - rayHit).sqrMagnitude;
                    if (s < f)
                        bestEdge = secondEdge;
                    else bestEdge = firstEdge;
                }
            }
        }
        return bestEdge;
    }
    // Retrieves two edges for the tiles that participate in a snap
    public bool GetEdgesOfOneConnectedAndOppositePoints(out Vector3 x0, out Vector3 x1, out Vector3 farSideThis, out Vector3 y0, out Vector3 y1, out Vector3 farSideThat, int selectedEdge) {
        // Every output is zeroed first, so each false return leaves them all at Vector3.zero.
        x0 = Vector3.zero;
        x1 = Vector3.zero;
        farSideThis = Vector3.zero;
        y0 = Vector3.zero;
        y1 = Vector3.zero;
        farSideThat = Vector3.zero;


        // With no selected edge, this uses the last connected edge. With no connection at all, or
        // none on the selected edge, it returns false.
        int edgeTIH = GetClosestEdgeForTile(null);
        if (selectedEdge > -1)
            edgeTIH = selectedEdge;
        if (edgeTIH < 0) return false;
        if (edgeTIH >= numEdges) {
            Debug.Log("we can't get edge " + edgeTIH + " of a " + tileType);
        }
        // x0 and x1 run forward along this tile's edge, while y1 and y0 take the neighbour's back
        // edge in reverse order. This is the same reversed pairing that GetEndVerts and
        // SnapToSingleEdge use.
        x0 = GetVert(edgeTIH % numEdges);
        x1 = GetVert((edgeTIH + 1) % numEdges);

        farSideThis = GetFarSide(edgeTIH);
        Tile constructTile = connectedTiles[edgeTIH];
        int edgeTC = connectedBackToMeEdges[edgeTIH];

        if (constructTile == null) {
            Debug.Log(this + " tile missing connection? edge " + edgeTIH + " but nothing connected there");
            return false;
        }
        y1 = constructTile.GetVert(edgeTC);
        y0 = constructTile.GetVert((edgeTC + 1) % constructTile.numEdges);


        if (tileType == TYPE.ISOSCELES && constructTile.tileType == TYPE.ISOSCELES && edgeTIH != 0) {//am i a double-attachment, if so it may be backwards
            // For two isosceles tiles joined on side edges, the stored back edge may name the
            // other edge of the pair. If the corners do not coincide in either pairing within
            // 0.004 squared (about 0.063 units), the neighbour's first edge pointing to this tile
            // is used instead.
            float s0s0 = (x0 - y0).sqrMagnitude;
            float s0s1 = (x1 - y0).sqrMagnitude;
            float s1s0 = (x0 - y1).sqrMagnitude;
            float s1s1 = (x1 - y1).sqrMagnitude;
            if (!((s0s0 < 0.004f && s1s1 < 0.004f) ||
                (s1s0 < 0.004f && s0s1 < 0.004f))) {
                edgeTC = constructTile.GetEdgeForTileFirst(this);
                y1 = constructTile.GetVert(edgeTC);
                y0 = constructTile.GetVert((edgeTC + 1) % constructTile.numEdges);
            }
        }
        farSideThat = constructTile.GetFarSide(edgeTC);

        return true;
    }

    /// <summary>
    /// Corner-pair form; the edge comes from GetEdgeFromCorners, so the corners must be adjacent.
    /// </summary>
    public bool IsEdgeConnected(int x0, int x1) {
        int edge = GetEdgeFromCorners(x0, x1);
        return (connectedTiles[edge] != null);
    }
    public bool IsEdgeConnected(int edge) {
        return (connectedTiles[edge] != null);
    }

    /// <summary>
    /// checks if clicked edge is connected to the given tile
    /// </summary>
    /// <param name="edge">clicked edge</param>
    /// <param name="tile">tile to check connectivity to</param>
    /// <returns>connectivity true/false</returns>
    public bool IsEdgeConnectedToTile(int edge, Tile tile) {
        return (connectedTiles[edge] == tile);
    }

    /// <summary>
    /// Midpoint i lies on edge i; the last one is computed separately to close the loop back to
    /// corner 0.
    /// </summary>
    public Vector3[] GetEdgeMidPoints() {
        Vector3[] points = new Vector3[numEdges];
        for (int i = 0; i < (numEdges - 1); i++) {
            points[i] = (GetVert(i) + GetVert(i + 1)) / 2;
        }
        points[numEdges - 1] = (GetVert(numEdges - 1) + GetVert(0)) / 2;
        return points;
    }
    public Vector3 GetMidPoint(int edge) {
            return (GetVert(edge) + GetVert((edge + 1) % numEdges))/2;
    }

    /// <summary>
    /// An out-of-range index is logged, and the array access that follows still throws.
    /// </summary>
    public Vector3 GetVert(int i) {
        if (i < 0 || numEdges <=i  ) Debug.Log("out of rangein getvert " + name + "  " + i + " " + numEdges);
        return balls[i].transform.position;
    }
    public Vector3[] GetVerts() {
        Vector3[] verts = new Vector3[numEdges];
        for (int i = 0; i < numEdges; i++) {
            verts[i] = balls[i].transform.position;
        }
        return verts;
    }
    // Returns the point itself wrt. the local origin
    public static Vector3[] GetVisualVertsInLocalSpace(TYPE tileType) {
        Vector3[] verts;
        if (tileType == TYPE.SQUARE) {
            verts = new Vector3[4];
            verts[0] = new Vector3(-0.5f, -0.5f, 0f);
            verts[1] = new Vector3(-0.5f, 0.5f, 0f);
            verts[2] = new Vector3(.5f, 0.5f, 0f);
            verts[3] = new Vector3(.5f, -.5f, 0f);
        } else if (tileType == TYPE.EQUILATERAL) {
            verts = new Vector3[3];
            verts[0] = equilateralPoint0;
            verts[1] = equilateralPoint1;
            verts[2] = equilateralPoint2;
        } else {
            verts = new Vector3[3];
            verts[0] = isoscelesPoint0;
            verts[1] = isoscelesPoint1;
            verts[2] = isoscelesPoint2;
        }
        return verts;
    }

    public Vector3[] GetVisualVertsInLocalSpace() {
        return GetVisualVertsInLocalSpace(tileType);
    }

    /// <summary>
    /// localToWorldMatrix applies scale, rotation and position. These are the three or four visual
    /// corners, not the magnet corners returned by GetVerts.
    /// </summary>
    public Vector3[] GetVisualVerts() {
        Vector3[] verts = GetVisualVertsInLocalSpace();
        for (int i = 0; i < verts.Length; ++i) {
            verts[i] = transform.localToWorldMatrix.MultiplyPoint3x4(verts[i]);
        }
        return verts;
    }
    //Inaccurate! we dont really want the center since corner to corner is always overlapping
    public Vector3 GetCenterInLocalSpace() {
        // Returns the local centroid from the constants above; SQUARE and any unlisted type get
        // the origin.
        Vector3 center = squareCenter;
        if (tileType == TYPE.EQUILATERAL)
        {
            center = equilateralCenter;
        }
        else if (tileType == TYPE.ISOSCELES)
        {
            center = isoscelesCenter;
        }
        return center;
    }

    //Inaccurate! we dont really want the center since corner to corner is always overlapping
    public Vector3 GetCenterInWorldSpace() {
        Vector3 center = GetCenterInLocalSpace();
        return transform.localToWorldMatrix.MultiplyPoint3x4(center);
    }
    public override Vector3 GetCenter()
    {
        return GetCenterInWorldSpace();
    }
    /// <summary>
    /// Lowest edge linked to tile, or -1; GetEdgeForTileLast finds the highest. The two differ only
    /// when one neighbour holds more than one edge, as with an isosceles double attachment. A null
    /// tile makes this return the first open edge.
    /// </summary>
    public int GetEdgeForTileFirst(Tile tile) {
        for (int i = 0; i < numEdges; i++) {
            if (IsEdgeConnectedToTile(i, tile )) {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// gets the last edge connected to the given tile
    /// </summary>
    /// <param name="tile"></param>
    /// <returns></returns>
    public int GetEdgeForTileLast(Tile tile) {
        int edge = -1;
        for (int i = 0; i < numEdges; i++) {
            if (IsEdgeConnectedToTile(i, tile)) {
                edge = i;
            }
        }
        return edge;
    }

    public int GetFirstConnected() {
        for (int i = 0; i < numEdges; i++) {
            if (IsEdgeConnected(i)) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// With one linked edge, or none (returning -1), that result stands. Otherwise the first or
    /// last linked edge is returned if its corners match x0 and x1 in either order within 0.0004
    /// squared (0.02 units), with the first edge checked first. If neither matches, it logs and
    /// returns -1.
    /// </summary>
    public int GetEdgeForTileThatMatches(Tile tile, Vector3 x0, Vector3 x1) {
        int e1 = GetEdgeForTileFirst(tile);
        int e2 = GetEdgeForTileLast(tile);
        if (e1 == e2 || e2 == -1) {
            return e1;
        }
        Vector3 e1x0 = GetVert(e1);
        Vector3 e1x1 = GetVert((e1 + 1) % numEdges);
        Vector3 e2x0 = GetVert(e2);
        Vector3 e2x1 = GetVert((e2 + 1) % numEdges);
        if ((e1x0 - x0).sqrMagnitude < 0.0004f) {
            if ((e1x1 - x1).sqrMagnitude < 0.0004f) {
                return e1;
            }
        }
        if ((e1x1 - x0).sqrMagnitude < 0.0004f) {
            if ((e1x0 - x1).sqrMagnitude < 0.0004f) {
                return e1;
            }
        }
        if ((e2x0 - x0).sqrMagnitude < 0.0004f) {
            if ((e2x1 - x1).sqrMagnitude < 0.0004f) {
                return e2;
            }
        }
        if ((e2x1 - x0).sqrMagnitude < 0.0004f) {
            if ((e2x0 - x1).sqrMagnitude < 0.0004f) {
                return e2;
            }
        }
        Debug.Log("GetEdgeForTileThatMatches nothing really matches ");
        return -1;
    }

    /// <summary>
    /// Open edges, and edges whose neighbour is still in placement state, are candidates. The
    /// winner has the smallest signed depth along cam.forward, a projection rather than a
    /// straight-line distance. Returns -1 when every edge is held by a placed tile.
    /// </summary>
    public int GetOpenEdgeNearestTransformOrReturnDefault(Transform cam)
    {
        Vector3[] edges = GetEdgeMidPoints();
        float mindist = float.MaxValue;
        int edge = -1;
        for (int i = 0; i < edges.Length; ++i)
        {
            if (!IsEdgeConnected(i) || connectedTiles[i].IsPlacementState())
            {
                Vector3 camToEdge = edges[i] - cam.position;
                float dist = Vector3.Dot(camToEdge, cam.forward);
                if (dist < mindist)
                {
                    mindist = dist;
                    edge = i;
                }
            }
        }
        return edge;
    }

    /// <summary>
    /// Of the chosen edge's two corners, returns the one with the smaller depth along cam.forward.
    /// With no edge available it outputs the tile's position and returns false.
    /// </summary>
    public bool GetNearestCornerOfNearestAvailableEdge(Transform cam, out Vector3 nearest) {
        int edge = GetOpenEdgeNearestTransformOrReturnDefault(cam);
        if (edge == -1) {
            nearest = transform.position;
            return false;
        }

        Vector3 v0 = GetVert(edge);
        Vector3 v1 = GetVert((edge + 1) % numEdges);
        Vector3 v0cam = v0 - cam.position;
        Vector3 v1cam = v1 - cam.position;
        float v0d = Vector3.Dot(v0cam, cam.forward);
        float v1d = Vector3.Dot(v1cam, cam.forward);
        if (v0d < v1d) {
            nearest = v0;
        } else {
            nearest = v1;
        }
        return true;
    }

    public bool GetNearestMidEdgeOfNearestAvailableEdge(Transform cam, out Vector3 nearest) {
        int edge = GetOpenEdgeNearestTransformOrReturnDefault(cam);
        if (edge == -1) {
            nearest = transform.position;
            return false;
        }

        nearest = GetMidPoint(edge);
        return true;
    }

    /// <summary>
    /// A tile offers the midpoint of its nearest available edge as the connection point.
    /// </summary>
    public override bool GetBestConnectionPoint(Transform cam, int face, out Vector3 p) {
        p = Vector3.zero;
        return GetNearestMidEdgeOfNearestAvailableEdge(cam, out p);
    }

    /// <summary>
    /// Transforms the world-space magnet corners by tfrm and starts min and max from the first
    /// transformed point. If numFaces is zero, the box stays at the single point
    /// transform.position, which is not passed through tfrm.
    /// </summary>
    public override void GetBoundingBox(Matrix4x4 tfrm, out Vector3 min, out Vector3 max) {

        min = transform.position;
        max = min;
        bool boundsInitialized=false;
        for (int i = 0; i < numFaces; i++) {
            Vector3[] pts = GetVerts();
            if (pts.Length == 0) {
                continue;
            }
            int startIndex = 0;
            if (!boundsInitialized) {
                min = tfrm.MultiplyPoint(pts[0]);
                max = min;
                boundsInitialized = true;
                startIndex = 1;
            }
            for (int j = startIndex; j < pts.Length; j++) {
                Vector3 p = tfrm.MultiplyPoint(pts[j]);
                min = Vector3.Min(p, min);
                max = Vector3.Max(p, max);
            }
        }
    }

    /// <summary>
    /// True when at least one edge links to tile with a matching back-link. Each one-sided link it
    /// meets is logged as an error and does not count.
    /// </summary>
    public bool IsConnectedToTile(Tile tile) {
        bool connected = false;
        for (int j = 0; j < numEdges; j++) {
            if (connectedTiles[j] == tile) {
                int backEdge = connectedBackToMeEdges[j];
                if (tile.connectedTiles[backEdge] == this && tile.connectedBackToMeEdges[backEdge] == j) {
                    connected = true;
                } else {
                    Debug.LogError("half a connection " + name + "  " + j + " " + tile.name + " " + tile.connectedBackToMeEdges[backEdge]);
                }
            }
        }
        return connected;
    }

    /// <summary>
    /// y1 is the neighbour's edge start and y0 its end, the reverse of x0 and x1, so
    /// SnapToSingleEdge sends x0 to the neighbour's end corner. Example: square edge 0 against
    /// triangle edge 2 gives x0 = 0, x1 = 1, y1 = 2, y0 = 0.
    /// </summary>
    public void GetEndVerts(int edgeTIH, Tile constructTile, int edgeTC, out int x0, out int x1, out int y0, out int y1) {
        x0 = edgeTIH;
        x1 = (edgeTIH + 1) % numEdges;
        y1 = edgeTC;
        y0 = (edgeTC + 1) % constructTile.numEdges;
    }

    /// <summary>
    /// Cross product of (corner 2 − corner 0) and (corner 1 − corner 0), not normalised, so its
    /// length grows with tile size. Unity's Plane normalises its normal, so the use in
    /// GetClosestEdgeForTile depends only on the direction.
    /// </summary>
    public override Vector3 GetNormalForBase() {
        return Vector3.Cross(GetVert(2) - GetVert(0), GetVert(1) - GetVert(0));
    }
    /// <summary>
    /// dist is compared with a squared distance, so callers pass a squared threshold, as
    /// LookForSnapOnThisCorner does with sqrVertCoincide.
    /// </summary>
    internal bool HasVerySimilarVert(Vector3 vert, float dist) {
        for (int i = 0; i < numEdges; i++) {
            if ((GetVert(i) - vert).sqrMagnitude < dist) {
                return true;
            }
        }
        return false;
    }

    //vector that sticks straight out from the edge
    private Vector3 GetDihedralVector(int edge) {
        // Unit vector from the edge midpoint toward GetFarSide, lying in the tile's plane;
        // DihedralAngleBetweenConnectedTiles compares two of these.
        Vector3 midEdge = (GetVert(edge)+GetVert((edge+1)%numEdges))/2;
        Vector3 outPoint = GetFarSide(edge);
        return (outPoint - midEdge).normalized;
    }

    /// <summary>
    /// Vector3.Angle of the two in-plane vectors gives 0–180. The sign test crosses A's edge
    /// direction with B's vector and switches to 360 − angle when A's vector falls on the negative
    /// side, so the result spans 0–360. Tiles lying flat side by side point away from each other
    /// and measure 180; a tile folded fully back onto its neighbour measures 0. Passing the same
    /// tile twice is only logged.
    /// </summary>
    public float DihedralAngleBetweenConnectedTiles(Tile ATile, Tile BTile, int edgeA, int edgeB) {
        if (ATile == BTile) {
            Debug.Log(ATile.name + " and " + BTile.name + " are the same " + Time.frameCount + " layer " + UnityEngine.LayerMask.LayerToName(ATile.gameObject.layer));
        }
        Vector3 normalA = ATile.GetDihedralVector(edgeA);
        Vector3 normalB = BTile.GetDihedralVector(edgeB);
        float angle = Vector3.Angle(normalA, normalB);
        Vector3 edgingVector = (ATile.GetVert((edgeA + 1) % ATile.numEdges) - ATile.GetVert(edgeA)).normalized;
        Vector3 otherEdgingVector = Vector3.Cross(edgingVector,normalB);
        if (Vector3.Dot(normalA, otherEdgingVector) < 0) {
            angle = 360 - angle;
        }
        return angle;
    }

    /// <summary>
    /// Returns NaN, with an error, when the tiles are not linked or an edge can't be found.
    /// Otherwise it measures from this tile's lowest edge linked to tile and tile's highest edge
    /// linked back.
    /// </summary>
    public float AngleBetweenConnectedTiles(Tile tile) {
        if (!IsConnectedToTile(tile)) {
            Debug.LogError(name + " and " + tile.name + " are not connected");
            return float.NaN;
        }
        int edgeA = GetEdgeForTileFirst(tile);
        int edgeB = tile.GetEdgeForTileLast(this);
        if( edgeA == -1 || edgeB == -1) {
            Debug.LogError("Bad edge number  " + edgeA + " " + edgeB);
            return float.NaN;
        }
        if ((this == tile)) {
            Debug.LogError("this==tile " + this.name + " " + tile.name); 
        }
        return DihedralAngleBetweenConnectedTiles(this, tile, edgeA, edgeB);
    }

    /// <summary>
    /// Explicit-edge form; it still requires a two-sided link between the tiles and valid edge
    /// numbers.
    /// </summary>
    public float AngleBetweenConnectedTiles(Tile tile, int edgeA, int edgeB) {
        if (!IsConnectedToTile(tile)) {
            Debug.LogError(name + " and " + tile.name + " are not connected");
            return float.NaN;
        }
        if( edgeA == -1 || edgeB == -1) {
            Debug.LogError("Bad edge number  " + edgeA + " " + edgeB);
            return float.NaN;
        }
        if ((this == tile)) {
            Debug.LogError("this==tile " + this.name + " " + tile.name);
        }
        return DihedralAngleBetweenConnectedTiles(this, tile, edgeA, edgeB);
    }

    /// <summary>
    /// A negative edge measures against the neighbour on the lowest connected edge. A given edge
    /// measures against that edge's neighbour, using the stored back edge. Returns 0, with a log,
    /// when there is no link.
    /// </summary>
    public float AngleOfOneConnected(int edge) {
        if (edge < 0)
        {
            for (int i = 0; i < numEdges; i++)
            {
                if (connectedTiles[i] != null)
                {
                    return AngleBetweenConnectedTiles(connectedTiles[i]);
                }
            }
        }
        else
        {
            if(connectedTiles[edge] != null)
                return AngleBetweenConnectedTiles(connectedTiles[edge], edge, connectedBackToMeEdges[edge]);
        }
        Debug.Log("there is no connection!");
        return 0f;
    }

    /// <summary>
    /// Recomputes the stored angle on both ends of every link from the current poses, so both
    /// tiles' dihedralAngles reflect the latest movement.
    /// </summary>
    public void CalculateDihedralsOfConnected() {
        for (int i = 0; i < connectedTiles.Length; ++i) {
            if (IsEdgeConnected(i)) {
                Tile tileCT = connectedTiles[i];
                int edgeCT = connectedBackToMeEdges[i];
                if (this == tileCT) {
                    Debug.LogError("this==tileCT " + name + " " + tileCT.name);
                }
                dihedralAngles[i] = AngleBetweenConnectedTiles(tileCT, i, edgeCT);
                if (edgeCT < 0 || edgeCT >= GetNumEdges(tileCT.tileType)) {
                    Debug.LogError("bad index edgeCT: " + edgeCT);
                }
                if (edgeCT == -1 || i == -1) {
                    Debug.LogError("Bad edge number  " + edgeCT + " " + i);
                }
                tileCT.dihedralAngles[edgeCT] = tileCT.AngleBetweenConnectedTiles(this, edgeCT, i);
            }
        }     
    }


    /// <summary>
    /// Turns this tile about edgeA by the difference between the target and the current angle, then
    /// measures again. If it is still more than 0.5 degrees off, it turns by −2·delta, a net −delta
    /// from the start. Example: target 90, current 60, delta 30; if the first turn reads 30 instead
    /// of 90, the second turn of −60 lands on 90. A miss after both tries is only logged, and the
    /// tile stays where the last turn left it.
    /// </summary>
    public void RotateTileAroundAxisToAngle(Tile tile, int edgeA, int edgeB, float angle) {
        float dihedral = DihedralAngleBetweenConnectedTiles(this, tile, edgeA, edgeB);
        float delta = angle - dihedral;
        int x0 = edgeA;
        int x1 = (edgeA + 1) % numEdges;
        Vector3 axis = GetVert(x1) - GetVert(x0);
        Vector3 midpoint = (GetVert(x1) + GetVert(x0)) / 2;
        RotateTileAroundAxisByAngle(axis, midpoint, delta,x0,x1);

        // Make sure if we ended up going across a div by zero singularity
        // that we go in the opposite direction and fix it
        float error = Mathf.Abs(DihedralAngleBetweenConnectedTiles(this, tile, edgeA, edgeB) - angle);
        if (error > .5f) {
            RotateTileAroundAxisByAngle(axis, midpoint, -2 * delta,x0,x1);
        }

        // Then verify one more time that it actually hit the target and log if it didn't
        error = Mathf.Abs(DihedralAngleBetweenConnectedTiles(this, tile, edgeA, edgeB) - angle);
        if (error > .5f) {
            Debug.Log("RotateTileAroundAxisToAngle failed on " + name + " to " + tile);
        }
    }

    //x0 and x1 are the vertices of the hinge edge; the tile is rotated about the axis through midpoint
    //and then translated so the midpoint of x0 and x1 stays where it was.
    public void RotateTileAroundAxisByAngle(Vector3 axis, Vector3 midpoint, float angleAB, int x0,int x1) {
        // Translate to the center, then rotate around that center
        Vector3 offsetPos = midpoint - transform.position;
        transform.position += offsetPos;
        Quaternion rot = Quaternion.AngleAxis(angleAB, axis.normalized);
        transform.rotation = rot * transform.rotation;
        // return to where it was, this time translating by the newly transformed object so we stay on the
        // the two edges as if they were a hinge
        Vector3 newMid= (GetVert(x0) + GetVert(x1)) / 2;
        offsetPos = midpoint - newMid;
        transform.position += offsetPos;
    }

    /// <summary>
    /// Snaps the tile around another tile connected by one edge. This assumes they are connected already
    /// </summary>
    /// <param name="otherTile"></param>
    /// <param name="delta"></param>
    /// <returns></returns>
    public bool RotateTileAroundConnectedTile(Tile otherTile, float delta, float boxy) {
        int edge = -1;
        int otherEdge = -1;
        for (int i = 0; i < numEdges; i++) {
            if (IsEdgeConnectedToTile(i, otherTile)) {
                edge = i;
            }
        }
        for (int j = 0; j < otherTile.numEdges; j++) {
            if (otherTile.IsEdgeConnectedToTile(j, this)) {
                otherEdge = j;
            }
        }
        if (edge == -1 || otherEdge == -1) {
            Debug.Log("badedge " + edge + otherEdge);
            return false;
        }
        return RotateAroundTile(otherTile, edge, otherEdge, delta, boxy);
    }
    /// <summary>
    /// A given edgeOfRotationOfSelectedTile overrides the default, which is the highest connected
    /// edge; the neighbour and its edge come from this tile's link arrays.
    /// </summary>
    public bool RotateTileAroundSingleConnected(float delta, float boxy, int edgeOfRotationOfSelectedTile) {
        int edge = GetClosestEdgeForTile(null);

        if (edgeOfRotationOfSelectedTile != -1)
            edge = edgeOfRotationOfSelectedTile;
        if (edge == -1) {
            Debug.Log("badedge edge not connected to  " + edge + " 0f " + name);
            return false;
        }
        Tile connectedTile = connectedTiles[edge];
        int connectedEdge = connectedBackToMeEdges[edge];
        if (connectedEdge == -1) {
            Debug.Log("badedge not connected to  " + connectedTile.name + "  " + connectedEdge);
            return false;
        }

        return RotateAroundTile(connectedTile, edge, connectedEdge, delta, boxy);
    }

    public bool RotateAroundTile(Tile otherTile, int edge, int otherEdge, float delta, float boxy) {
        // Util.ClampAngle180 wraps the requested delta. desiredAngle is the hinge angle expected
        // after the turn, brought once into 0–360.
        delta = Util.ClampAngle180(delta);
        int x0 = edge;
        int x1 = (edge + 1) % numEdges;

        //for rotate back when below snappoint
        Vector3 pos = transform.position;
        Quaternion rot = transform.rotation;

        Vector3 midEdge = GetMidPoint(edge);
        Vector3 axis = (GetVert(x1) - GetVert(x0)).normalized;

        if (edge == -1 || otherEdge == -1) {
            Debug.LogError("Bad edge number  " + edge + " " + otherEdge);
        }
        if ((this == otherTile)) {
            Debug.LogError("this==otherTile " + name + " " + otherTile.name);
        }
        float angleAB = AngleBetweenConnectedTiles(otherTile, edge, otherEdge);
        float desiredAngle = angleAB + delta;  // desiredAngle should be the angle AB will be after rotate
        if (desiredAngle > 360) {
            desiredAngle -= 360;
        }
        if (desiredAngle < 0) {
            desiredAngle += 360;
        }
        if ((desiredAngle < 0) || (desiredAngle > 360)) {
            Debug.Log(Time.frameCount + " failed in RotateTileAroundSingleConnected " + desiredAngle + " attempted delta " + delta);
            delta = 0;
            desiredAngle = angleAB;
        }
        RotateTileAroundAxisByAngle(axis, midEdge, delta, x0,x1);

        if ((this == otherTile)) {
            Debug.LogError("this== otherTile" + name + " " + otherTile.name);
        }
        float angleAB2 = AngleBetweenConnectedTiles(otherTile, edge, otherEdge);
        if (angleAB2 < 0) {
            angleAB2 += 360;
        }
        // A mismatch above one degree, other than readings near 0/360 that differ by almost a full
        // turn, is treated as a turn the wrong way around the hinge. Turning by twice the negated
        // delta reaches the target. Example: angle 100, delta 20, desired 120; a reading of 80
        // triggers a turn of −40, giving 120.
        if (Mathf.Abs(angleAB2 - desiredAngle) > 1 && (Mathf.Abs(angleAB2 - desiredAngle)) < 359) {
            delta *= -1;
            RotateTileAroundAxisByAngle(axis, midEdge, 2 * delta,x0,x1);
            if ((this == otherTile)) {
                Debug.LogError("this== otherTile" + name + " " + otherTile.name);
            }
            angleAB2 = AngleBetweenConnectedTiles(otherTile, edge, otherEdge); // new angle
        }

        // The non-preferred set for this type pair and these edges.
        float[] angleSet = GetAngleSet(tileType, otherTile.tileType, edge, otherEdge, false);
        if (angleAB2 < 0)
            angleAB2 += 360;
        // Only the set's first and last entries are used here, as limits. An angle outside them is
        // moved to the first entry if the turn started below 180, or to the last entry otherwise.
        // The two later branches catch a turn that crossed 180 from a start below 90 or above 270,
        // and pull it back to the same limits.
        if (angleAB2 < angleSet[0] || angleAB2 > (angleSet[angleSet.Length - 1]))
        {
            // we are rotated too far in one direction, so set us to the closest allowed angle
            if (angleAB < 180)
            {
                delta = angleSet[0] - angleAB2;
                RotateTileAroundAxisByAngle(axis, midEdge, delta, x0,x1);
                angleAB2 = AngleBetweenConnectedTiles(otherTile, edge, otherEdge);
            } else
            {
                delta = angleSet[angleSet.Length - 1] - angleAB2;
                RotateTileAroundAxisByAngle(axis, midEdge, delta, x0,x1);
                angleAB2 = AngleBetweenConnectedTiles(otherTile, edge, otherEdge);
            }            
        } else if (angleAB < 90 && angleAB2 > 180)
        {
            delta = angleSet[0] - angleAB2;
            RotateTileAroundAxisByAngle(axis, midEdge, delta, x0,x1);
            angleAB2 = AngleBetweenConnectedTiles(otherTile, edge, otherEdge);
        } else if (angleAB > 270 && angleAB2 < 180)
        {
            delta = angleSet[angleSet.Length - 1] - angleAB2;
            RotateTileAroundAxisByAngle(axis, midEdge, delta, x0,x1);
            angleAB2 = AngleBetweenConnectedTiles(otherTile, edge, otherEdge);
        }
        // The floor test uses magnet corners; passing float.MinValue as boxy, as
        // RotateEdgesToWithinDistance does, means no corner can fail it.
        bool rotateBack = AnyVertsBelow(boxy);
        if (rotateBack)
        {
            //pseudo binary search going back
            int cycles = 0;
            // Starting with half of the last delta, reversed, each of 10 steps turns the tile,
            // tests the floor again, reverses direction whenever the state flips between below and
            // above, and halves the step. Example with delta 40: −20, then ±10, ±5 and so on down
            // to about 0.04 degrees, ending near the angle where the lowest corner meets boxy.
            bool lastWasBelow = true;
            delta /= -2;
            while (cycles < 10)
            {
                cycles++;
                RotateTileAroundAxisByAngle(axis, midEdge, delta, x0,x1);

                rotateBack = AnyVertsBelow(boxy);

                if (rotateBack && !lastWasBelow) delta *= -1;
                if (!rotateBack && lastWasBelow) delta *= -1;
                lastWasBelow = rotateBack;
                delta /= 2;
            }
            //only revert back to end if WAS BELOW because otherwise it'll be higher than the min boxy
            if (lastWasBelow)
            {
                transform.position = pos;
                transform.rotation = rot;
            }
        }
        if ((this == otherTile)) {
            Debug.LogError("this== otherTile" + name + " " + otherTile.name);
        }
        // Measured once more and stored on both tiles, so both ends of the link hold the same
        // final angle.
        angleAB2 = AngleBetweenConnectedTiles(otherTile, edge, otherEdge);
        dihedralAngles[edge] = angleAB2;
        otherTile.dihedralAngles[otherEdge] = angleAB2;
        return true;
    }

    /// <summary>
    /// Builds the sets on first use. Each set serves both orders of its pair, so SQUARE–EQUILATERAL
    /// and EQUILATERAL–SQUARE share EtoS. Two ISOSCELES tiles use the Sides set only when neither
    /// edge is 0. Any pair involving PENTAGON logs a warning and returns allowedAnglesEmpty.
    /// </summary>
    private float[] GetAngleSet(TYPE a, TYPE b, int edge, int otherEdge, bool preferred) {
        if (!angleSetsInitialized) {
            InitializeAngleSets();
        }
        switch (a) {
            case TYPE.EQUILATERAL:
                switch (b) {
                    case TYPE.EQUILATERAL: return preferred ? allowedAngleSetEtoE : allowedAngleSetEtoE;
                    case TYPE.SQUARE: return preferred ? allowedAngleSetEtoS : allowedAngleSetEtoS;
                    case TYPE.ISOSCELES: return preferred ? allowedAngleSetEtoI : allowedAngleSetEtoI;
                    default: break;
                }
                break;
            case TYPE.SQUARE:
                switch (b) {
                    case TYPE.EQUILATERAL: return preferred ? allowedAngleSetEtoS : allowedAngleSetEtoS;
                    case TYPE.SQUARE: return preferred ? allowedAngleSetStoS : allowedAngleSetStoS;
                    case TYPE.ISOSCELES: return preferred ? allowedAngleSetStoI : allowedAngleSetStoI;
                    default: break;
                }
                break;
            case TYPE.ISOSCELES:
                switch (b) {
                    case TYPE.EQUILATERAL: return preferred ? allowedAngleSetEtoI : allowedAngleSetEtoI;
                    case TYPE.SQUARE: return preferred ? allowedAngleSetStoI : allowedAngleSetStoI;
                    case TYPE.ISOSCELES:
                        if (edge != 0 && otherEdge != 0) {
                            return allowedAngleSetItoISides;
                        } else {
                            return allowedAngleSetItoIBase;
                        }
                    default: break;
                }
                break;
        }
        Debug.Log("WARNING -- Tile combination not supported");
        return allowedAnglesEmpty;
    }

    /// <summary>
    /// A negative input is raised by 360, then the entry with the smallest absolute difference
    /// wins, with ties keeping the earlier entry. Example for two squares: 88 is 2 from 90 and
    /// 12.48 from 75.52249, so 90 is returned. A winner of 360 or 0 is replaced by set[1].
    /// </summary>
    private float ClosestFixedAngleToCurrent(float angleAB, TYPE typeA, TYPE typeB, int edge, int otherEdge, bool preferred) {
        float[] set = GetAngleSet(typeA, typeB, edge, otherEdge, preferred);
        if (angleAB < 0) {
            angleAB += 360;
        }
        float min = 9999;
        float newAngle = 0;
        foreach (float f in set) {
            if (Mathf.Abs(min) > Mathf.Abs(f - angleAB)) {
                min = f - angleAB;
                newAngle = f;
            }
        }
        if (newAngle == 360) {
            newAngle = 0;
        }
        if (newAngle == 0) {//this shouldnt really happen
            newAngle = set[1];
        }
        return newAngle;
    }

    //this checks to make sure each tile of this new "strip" is only connected to one other, so there are no kinks.
    //assumption is that we are passed a proper strip that has a clear beginning and clear end.
    private bool ConstructIsSimpleStripFromTileToTile(Tile first, Tile last, out int numTilesInStrip) {
        // tileA and tileB both start at first, so first must have exactly one placed neighbour. At
        // each later step the previous tile is excluded and exactly one other placed neighbour
        // must remain, which becomes the next step. Neighbours in placement state are ignored. The
        // walk ends on reaching last or null, and numTilesInStrip starts at 2 and grows by one per
        // step.
        Tile tileA = first;
        Tile tileB = first;
        numTilesInStrip = 2;
        Debug.Log("=-=-= Simple Strip " +first+" to "+last);
        while (tileB != null && tileB != last) {//iterate down our path of prims connected to only one prim not including ourselves
            int numPrimsConnected = 0;
            Tile tileToAddToStrip = null;
            for (int i = 0; i < tileB.connectedTiles.Length; ++i) {
                if (tileB.IsEdgeConnected(i)) {
                    if(!tileB.connectedTiles[i].IsPlacementState()) {
                        if (!tileB.IsEdgeConnectedToTile(i, tileA)) {
                            tileToAddToStrip = tileB.connectedTiles[i];
                            ++numPrimsConnected;
                        }
                    }
                }
            }
            if (numPrimsConnected != 1) {//this isn't strip then
                Debug.Log("snap failed because we aren't single strip " + tileB.name + " has " + numPrimsConnected + " connections; including " +
                    tileB.connectedTiles[0] + " " + tileB.connectedTiles[1] + " " + tileB.connectedTiles[2] + " excluding previous " + tileA);
                return false;
            }
            tileA = tileB;
            tileB = tileToAddToStrip;
            ++numTilesInStrip;
        }
        return true;
    }


    /// <summary>
    /// Walks the same chain as ConstructIsSimpleStripFromTileToTile. Each tile past first's direct
    /// neighbour is first resnapped onto the previous tile, and any tile is then turned about that
    /// hinge toward idealAngle when it differs by more than VectorEpsilon degrees, with a floor of
    /// 0. If a tile has several qualifying neighbours, each is processed and the walk continues
    /// from the last one.
    /// </summary>
    private void FlexStripFromTileToTileByAngle(Tile first, Tile last, float idealAngle, float boxy) {
        Tile tileA = first;
        Tile tileB = first;
        Debug.Log(first.name+" is first tile ");
        while (tileB != null && tileB != last) {//iterate down our path of prims connected to only one prim not including ourselves
            Tile curConnection = null;
            for (int i = 0; i < tileB.connectedTiles.Length; ++i) {
                if (tileB.IsEdgeConnected(i)) {
                    if (!tileB.connectedTiles[i].IsPlacementState()) {
                        if (tileB.connectedTiles[i] != tileA) {
                            curConnection = tileB.connectedTiles[i];
                            Debug.Log(curConnection.name + " is snapped to " + tileB.name + " at " + 
                                curConnection.dihedralAngles[curConnection.GetEdgeForTileFirst(tileB)]);
                            if (tileB != first) {
                                curConnection.ResnapToSingleConnectedEdge(tileB, boxy);
                            }
                            if (tileB == curConnection) {
                                Debug.LogError("this==current " + curConnection.name + " " + tileB.name);
                            }
                            float angle = curConnection.AngleBetweenConnectedTiles(tileB);
                            float delta = idealAngle - angle;
                            Debug.Log(curConnection.name + " is now snapped to " + tileB.name + " at " + angle + " while ideal is " +
                                idealAngle);
                            if (Mathf.Abs(delta) > VectorEpsilon) {
                                curConnection.RotateTileAroundConnectedTile(tileB, delta, 0);
                                Debug.Log(curConnection.name + " is post snapped to " + tileB.name + " at " +
                                    curConnection.AngleBetweenConnectedTiles(tileB));
                            }
                        }
                    }
                }
            }
            tileA = tileB;
            tileB = curConnection;
        }
    }

    /// <summary>
    /// Restores baseMat and clears any texture offset left by a highlight.
    /// </summary>
    public override void ResetMaterial() {
        if (tileMesh != null) {
            tileMesh.sharedMaterial = baseMat;
        }
        UnHighLightFaces();
    }
    /// <summary>
    /// A normal tile shows the highlight by shifting its main texture offset to −2, the same offset
    /// SetGhostRed uses for ghost. A cover tile resets the offset and lets SetUVsForMasterMaterial
    /// choose material and UVs from its state flags.
    /// </summary>
    public override void HighLightFace(int face) {
        if (!isCover) {
            Substance.SetMainTexUVsOffset(tileMesh.sharedMaterial, -2, 0); 
        } else {
            Substance.SetMainTexUVsOffset(tileMesh.sharedMaterial, 0, 0);
            UpdateUVsForMaterialAndState();
        }
    }
    public override void UnHighLightFaces() {
        if (!isCover) {
            Substance.SetMainTexUVsOffset(tileMesh.sharedMaterial, 0, 0);
        } else {
            Substance.SetMainTexUVsOffset(tileMesh.sharedMaterial, 0, 0);
            UpdateUVsForMaterialAndState();
        }
    }
    public override void SetMaterial(int index) {
        base.SetMaterial(index);
    }

    public override void RestoreMaterial() {
        if (!isCover) {
            Substance.SetMainTexUVsOffset(tileMesh.sharedMaterial, 0, 0);
        } else {
            Substance.SetMainTexUVsOffset(tileMesh.sharedMaterial, 0, 0);
            UpdateUVsForMaterialAndState();
        }
        base.RestoreMaterial();
    }

    
    /// <summary>
    /// Normal tiles show state by texture offset: −1 for red, −2 for ghost, 0 otherwise, with red
    /// taking priority. Cover tiles compare the requested flags with the current red and ghost
    /// values before the base call, and rebuild material and UVs only when they differ.
    /// </summary>
    public override void SetGhostRed(bool g, bool r) {
        if (!isCover) {
            if (r) {
                Substance.SetMainTexUVsOffset(tileMesh.sharedMaterial, -1, 0);
            } else if (g) {
                Substance.SetMainTexUVsOffset(tileMesh.sharedMaterial, -2, 0);
            } else {
                Substance.SetMainTexUVsOffset(tileMesh.sharedMaterial, 0, 0);
            }
            base.SetGhostRed(g, r);
        } else {
            bool update = (red != r || ghost != g);
            base.SetGhostRed(g, r);
            if (update) {
                UpdateUVsForMaterialAndState();
            }
        }
    }

    public bool CompareTIHEdgesToConstructEdges(Construct construct, float snappingDist) {
        return CompareTIHEdgesToConstructEdges(construct, null,snappingDist);
    }

    /// <summary>
    /// Collects into TTD every pair of edge midpoints, one on this tile and one on a construct
    /// tile, closer than snappingDist scaled by this tile's x scale, then sorts TTD by ascending
    /// squared distance. Returns whether any pair was found. Example: snappingDist 0.3 at scale 1
    /// gives radiusSqr 0.09, so midpoints up to 0.3 apart qualify. One construct tile may add
    /// several entries.
    /// </summary>
    public bool CompareTIHEdgesToConstructEdges(Construct construct,Tile ignoreTile, float snappingDist) {
        Tile tileInHand = this;
        int numEdgesInHand = GetNumEdges(tileInHand.tileType);
        Vector3[] edgesInHandVerts = GetEdgeMidPoints();

        TTD.Clear();// stores all possible snapping points and the corresponding squared distance
        for (int i = 0; i < construct.GetNumTiles(); i++) {
            Tile curConstructTile = construct.GetTileFromIndex(i);
            if (curConstructTile == null) {
                continue;
            }
            if (curConstructTile == this) {
                continue;
            }
            // Construct tiles whose centres lie more than four times the construct's x scale away
            // are skipped before any per-edge work.
            if (((curConstructTile.transform.position - tileInHand.transform.position).magnitude) > 4 * construct.transform.localScale.x) {
                continue;
            }
            int numEdgesCurrent = GetNumEdges(curConstructTile.tileType);
            Vector3[] edgesCurrent = curConstructTile.GetEdgeMidPoints();
            //can get towers and sideways doorstops if we try to weld the now connected walls too
            for (int j = 0; j < numEdgesCurrent; ++j) {
                // An already-linked edge on the construct tile has its midpoint moved to
                // float.MaxValue. The squared distance then becomes infinite and never passes the
                // radius test, so only open construct edges are offered, while this tile's own
                // edges are all considered.
                if (curConstructTile.connectedTiles[j] != null) {
                    edgesCurrent[j] = Vector3.one * float.MaxValue;
                }
            }
            float mySqrScale = tileInHand.transform.localScale.x * tileInHand.transform.localScale.x;
            float radiusSqr = snappingDist * snappingDist * mySqrScale;//snappingDistance

            int minEdgeHands = -1;
            int minEdgeCurrent = -1;
            for (int j = 0; j < numEdgesInHand; j++) {
                for (int k = 0; k < numEdgesCurrent; k++) {
                    float dist = (edgesInHandVerts[j] - edgesCurrent[k]).sqrMagnitude;
                    if (dist < radiusSqr) {
                        minEdgeHands = j;
                        minEdgeCurrent = k;
                        TTD.Add(new TileToTileDist(i, curConstructTile, minEdgeHands, minEdgeCurrent, dist));
                    }
                }
            }

        }

        // Sort TTD so that all items are in numerical order of distance
        if (TTD.Count > 1) {
            for (int i = 0; i < TTD.Count - 1; i++) {
                int minIndex = i;
                float minDist = TTD[i].GetDistance();
                for (int j = i + 1; j < TTD.Count; j++) {
                    if (minDist > TTD[j].GetDistance()) {
                        minIndex = j;
                        minDist = TTD[j].GetDistance();
                    }
                }
                if (i != minIndex) {
                    TileToTileDist temp = TTD[i];
                    TTD[i] = TTD[minIndex];
                    TTD[minIndex] = temp;
                }
            }
        }
        if(TTD.Count>0) return true;
        return false;
    }


    /// <summary>
    /// Unlinks every edge on both sides before the base class runs.
    /// </summary>
    public override void BreakFree(int optionalConstructIndex) {
        for (int i = 0; i < connectedTiles.Length; i++) {
            BreakEdge(i);
        }
        base.BreakFree(optionalConstructIndex);
    }
    /// <summary>
    /// Clears the link, back edge, angle and weld bit on both this tile and the neighbour, but only
    /// when the neighbour's back edge points here; a one-sided link is left as it is.
    /// </summary>
    public void BreakEdge(int i) {
        if (IsEdgeConnected(i)) {//break free from nonhand connected tiles
            Tile connctdTl = connectedTiles[i];
            int edgeBackToMe = connectedBackToMeEdges[i];
            if (connctdTl.IsEdgeConnectedToTile(edgeBackToMe, this)) {
                connctdTl.connectedTiles[edgeBackToMe] = null;
                connctdTl.connectedBackToMeEdges[edgeBackToMe] = -1;
                connctdTl.dihedralAngles[edgeBackToMe] = 0;
                connectedBackToMeEdges[i] = -1;
                connectedTiles[i] = null;
                SetWelded(i, false);
                connctdTl.SetWelded(edgeBackToMe, false);
                dihedralAngles[i] = 0;
            }
        }
    }

    /// <summary>
    /// Writes both directions of the link and measures each side's stored angle from the tiles'
    /// current poses. Only this tile is marked as not free.
    /// </summary>
    public void ConnectToTileNew(Tile otherTile, int otherTileEdge, int thisEdge, float angle) {
        free = false;
        if (otherTile == null) {
            Debug.Log("connecting to null");
        }
        connectedTiles[thisEdge] = otherTile;
        connectedBackToMeEdges[thisEdge] = otherTileEdge;
        dihedralAngles[thisEdge] = DihedralAngleBetweenConnectedTiles(this, otherTile, thisEdge, otherTileEdge);
        otherTile.connectedTiles[otherTileEdge] = this;
        otherTile.connectedBackToMeEdges[otherTileEdge] = thisEdge;
        otherTile.dihedralAngles[otherTileEdge] = DihedralAngleBetweenConnectedTiles(otherTile, this, otherTileEdge, thisEdge);
    }

    // Makes connections to every tile whose edge corners coincide with ours
    public int ConnectTileToConstructAll(List<TileToTileDist> TTD, float sqrVerticesCoincide) {
        // For each TTD entry, that tile's corners are matched to this tile's corners within
        // sqrVerticesCoincide; when several match, the highest-numbered corner here wins. Two
        // consecutive matched corners mark a shared edge, which is linked and welded if not
        // already linked. The count includes edges already linked, and a tile listed several times
        // in TTD is counted each time.
        Tile TileInHand = this;
        Vector3[] vertsHand = GetVerts();
        int[,] bestEdge = new int[TTD.Count, maxEdges];
        int conncount = 0;
        for (int i = 0; i < TTD.Count; ++i) {
            Tile currTile = TTD[i].GetTile();
            
            if(currTile == TileInHand) {
                continue;
            }
            int numEdgesCurr = GetNumEdges(currTile.tileType);
            Vector3[] vertsCurr = currTile.GetVerts();
            for (int j = 0; j < numEdgesCurr; ++j) {
                bestEdge[i, j] = -1;
                for (int k = 0; k < numEdges; ++k) {
                    float dist = (vertsCurr[j] - vertsHand[k]).sqrMagnitude;
                    if (dist < sqrVerticesCoincide) {
                        bestEdge[i, j] = k;
                    }
                }
            }
            // Example: if triangle corners 0 and 1 match square corners 3 and 0, the square edge
            // is GetEdgeFromCorners(3, 0) = 3 and the triangle edge is 0.
            for (int k = 0; k < numEdgesCurr; ++k) {
                int k1 = (k + 1) % numEdgesCurr;
                int bstEdk = bestEdge[i, k];
                int bstEdk1 = bestEdge[i, k1];
                if (bstEdk >= 0 && bstEdk1 >= 0) {
                    int edgeTIH = GetEdgeFromCorners(bstEdk, bstEdk1);
                    int edgeTC = currTile.GetEdgeFromCorners(k, k1);

                    if (IsEdgeConnectedToTile(edgeTIH, currTile)) {
                        conncount++;
                    } else {
                        float dihedral = DihedralAngleBetweenConnectedTiles(this, currTile, edgeTIH, edgeTC);
                        ConnectToTileNew(currTile, edgeTC, edgeTIH, dihedral);
                        WeldEdges();
                        conncount++;
                    }
                }
            }
        }
        // When no edge was shared, this second pass links nothing. It repeats the corner matching
        // and, unless this is the tile in hand, draws magenta crosses and logs corner pairs within
        // 0.003 squared that missed the tolerance.
        if (conncount == 0) {
            for (int i = 0; i < TTD.Count; ++i) { //this if is for Connecting complex like isoc stuff
                Tile currTile = TTD[i].GetTile();
                int numEdgesCurr = GetNumEdges(currTile.tileType);
                Vector3[] vertsCurr = currTile.GetVerts();
                for (int j = 0; j < numEdgesCurr; ++j) {
                    bestEdge[i, j] = -1;
                    for (int k = 0; k < numEdges; ++k) {
                        float dist = (vertsCurr[j] - vertsHand[k]).sqrMagnitude;
                        if (dist < sqrVerticesCoincide) {
                            bestEdge[i, j] = k;
                        } else {
                            if (this != ShapeBench.instance.primInHand) {
                                if (dist < .003f) {
                                    Util.DrawCross(vertsCurr[j], Color.magenta);
                                    Util.DrawCross(vertsHand[k], Color.magenta);
                                    Debug.Log("very close miss of corners");
                                }
                            }
                        }
                    }
                }
            }
        }
        return conncount;
    }

    /// <summary>
    /// Discards the count that ConnectTileToConstructAll returns.
    /// </summary>
    public void FullyConnectToConstruct(List<TileToTileDist> TTD, Tile tileInHand, float sqrVerticesCoincide) {
        ConnectTileToConstructAll(TTD, sqrVerticesCoincide);
    }
    /// <summary>
    /// Aligns this tile's edge x0→x1 with BTile's y0→y1 by a shortest-arc rotation, which fixes
    /// only the edge direction and leaves the fold arbitrary. It then moves x0 onto y0 and hinges
    /// the tile to the allowed angle nearest its current one. If a corner ends below boxy, the
    /// mirrored angle 360 − a is tried. If that fails too, the original pose is restored and false
    /// returned. No link is recorded here.
    /// </summary>
    public bool SnapToSingleEdge(Tile BTile, int x0, int x1,int y0, int y1,bool preferred, float boxy) {
        if (this == BTile) {
            Debug.LogError("A and B Tiles the same");
        }
        Vector3 pos = transform.position;
        Quaternion rot = transform.rotation;
        //make the new and the old line up
        Vector3 BTile0 = BTile.GetVert(y1) - BTile.GetVert(y0);
        Vector3 this0 = GetVert(x1) - GetVert(x0);
        Quaternion rotAB = Quaternion.FromToRotation(this0, BTile0);
        transform.rotation = rotAB * transform.rotation;

        //lets connect the two
        Vector3 offsetPos = BTile.GetVert(y0) - GetVert(x0);
        transform.position += offsetPos;

        int edgeTIH = GetEdgeFromCorners(x0, x1);
        int edgeTC = BTile.GetEdgeFromCorners(y0, y1);
        float angleAB = DihedralAngleBetweenConnectedTiles(this, BTile, edgeTIH, edgeTC);

        float angleToUse = ClosestFixedAngleToCurrent(angleAB, tileType, BTile.tileType, edgeTIH, edgeTC, preferred);
        if (angleToUse == 0 || angleToUse==360) {
            angleToUse = ang180;// when we smallify things we want to end up flat rather than having inverted edges 
        }
        float delta = (angleToUse - angleAB);
        delta = Util.ClampAngle180(delta);
        RotateTileAroundAxisToAngle(BTile, edgeTIH, edgeTC, angleToUse);
        if (AnyVertsBelow(boxy)) {
            angleToUse = 360 - angleToUse;
            RotateTileAroundAxisToAngle(BTile, edgeTIH, edgeTC, angleToUse);
        }
        if (AnyVertsBelow(boxy)) {
            transform.position = pos;
            transform.rotation = rot;
            return false;
        }
        return true;
    }
    /// <summary>
    /// Edges are given by index and aligned in opposite directions: corner x0 goes to BTile's
    /// corner y1, the end of its edge. The tile is then turned to exactly the requested angle, with
    /// no floor test or allowed-set snapping, and linked on both sides.
    /// </summary>
    public bool SnapToTile(Tile BTile, int aEdge,int bEdge, float angle) {
        //the corners of the two tiles
        int x0 = aEdge;
        int x1 = (aEdge + 1) % numEdges;
        int y0 = bEdge;
        int y1 = (bEdge + 1) % BTile.numEdges;

        //make the new and the old line up
        Vector3 BTile0 = BTile.GetVert(y0) - BTile.GetVert(y1);
        Vector3 this0 = GetVert(x1) - GetVert(x0);
        Quaternion rotAB = Quaternion.FromToRotation(this0, BTile0);
        transform.rotation = rotAB * transform.rotation;

        //lets connect the two
        Vector3 offsetPos = BTile.GetVert(y1) - GetVert(x0);
        transform.position += offsetPos;

        RotateTileAroundAxisToAngle(BTile, aEdge, bEdge, angle);
        ConnectToTileNew(BTile, bEdge, aEdge, angle);
        return true;
    }
    /// <summary>
    /// Runs SnapToSingleEdge again over an existing link, passing the neighbour's corners in
    /// reversed order as GetEndVerts does, with the non-preferred set. Negative edges are logged
    /// but the call still proceeds.
    /// </summary>
    public bool ResnapToSingleConnectedEdge(Tile tile, float boxy) {
        if (this == tile) {
            Debug.Log("this==tile " + name + " " + tile.name);
        }
        int edgeTIH = GetEdgeForTileFirst(tile);
        int edgeTIHnext = (edgeTIH + 1) % numEdges;
        int edgeTC = tile.GetEdgeForTileLast(this);
        int edgeTCnext = (edgeTC + 1) % tile.numEdges;
        if (edgeTIH < 0 || edgeTC < 0) {
            Debug.Log("bad edge " + edgeTIH + edgeTC);
        }
        return SnapToSingleEdge(tile, edgeTIH, edgeTIHnext, edgeTCnext, edgeTC, false, boxy);
    }

    /// <summary>
    /// Refuses when the target edge already links to a different tile. Otherwise it snaps with the
    /// preferred set and, on success, links the two edges named in closeEdges with the angle
    /// measured after snapping.
    /// </summary>
    public bool SnapToTileInConstruct(Tile constructTile,TileToTileDist closeEdges, List<TileToTileDist> TTD, float sqrVerticesMagnet, float sqrVertCoincide, float boxy) {
        if (this == constructTile) {
            Debug.Log("dafs this==cttile " + name + " " + constructTile.name);
        }
        int x0; //tih
        int x1; 
        int y0; //tc
        int y1;

        GetEndVerts(closeEdges.GetEdgeTIH(), constructTile, closeEdges.GetEdgeTC(), out x0, out x1,out y0, out y1);

        if (constructTile.IsEdgeConnected(y0, y1)) {
            if (!constructTile.IsEdgeConnectedToTile(constructTile.GetEdgeFromCorners(y0, y1), this)) {
                return false;
            }
        }
        if (!SnapToSingleEdge(constructTile, x0,x1, y0, y1, true, boxy)) return false;
        float angleAB = DihedralAngleBetweenConnectedTiles(this, constructTile, closeEdges.GetEdgeTIH(), closeEdges.GetEdgeTC());
        ConnectToTileNew(constructTile, closeEdges.GetEdgeTC(), closeEdges.GetEdgeTIH(), angleAB);

        return true;
    }



    /// <summary>
    /// Tries corners (connectingEdge + 2 + i) % numEdges for i up to numEdges − 3, the corners not
    /// on the connecting edge. A square joined on edge 0 tries corners 2 and 3; a triangle tries
    /// only corner 2. For isosceles tiles one of the three is skipped, so a tile joined on edge 1
    /// tries corners 4 and 0. The first corner that snaps ends the search.
    /// </summary>
    public bool LookForMoreSnaps(Tile firstTile,int connectingEdge, List<TileToTileDist> TTD, float sqrVerticesMagnet, float sqrVertCoincide) {
        for (int i = 0; i < numEdges-2; ++i)
        {
            if (tileType == TYPE.ISOSCELES && connectingEdge == 1 && i==0) continue;
            if (tileType == TYPE.ISOSCELES && connectingEdge == 2 && i==2) continue;
            if (tileType == TYPE.ISOSCELES && connectingEdge == 3 && i==0) continue;
            if (tileType == TYPE.ISOSCELES && connectingEdge == 4 && i==2) continue;
            if(LookForSnapOnThisCorner(firstTile,connectingEdge, (connectingEdge + 2+i) % numEdges, TTD, sqrVerticesMagnet, sqrVertCoincide))
                return true;
        }
        return false;
    }


    /// <summary>
    /// Reads the shared TTD from the last CompareTIHEdgesToConstructEdges call. Each candidate that
    /// is neither this tile nor alreadyConnected, and whose two edges are both open, goes to
    /// AttemptToStitchEdges; the first success ends the search. The second open-edge test uses
    /// Unity's conversion of an object reference to bool.
    /// </summary>
    public bool AttemptStitching(Tile alreadyConnected) {
        Construct construct = GetConstruct();
        for (int item = 0; item < TTD.Count; item++) {//for every tile in ttd that isnt an early connected tile (ourself or our connection)
            Tile contextTile = TTD[item].GetTile();
            if(this == contextTile) {
                continue;
            }
            if(alreadyConnected == contextTile) {
                continue;
            }
            int edgeTIH = TTD[item].edgeTIH;
            int edgeTC = TTD[item].edgeTC;
            if (edgeTIH >= 0 && edgeTC >= 0) {
                if (connectedTiles[edgeTIH] != null || contextTile.connectedTiles[edgeTC]) {
                    continue;
                }

                if (AttemptToStitchEdges(this, edgeTIH, contextTile, edgeTC)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for a corner of another TTD tile near this tile's free corner and folds this tile
    /// about its connecting edge so the free corner lands there. firstTile, this tile, and any
    /// corner that firstTile also has are skipped. A corner qualifies when it is within the magnet
    /// distance and one of its neighbouring corners coincides with one of the free corner's
    /// neighbours, with the matching edge on that tile still open. Each qualifying corner tightens
    /// the threshold to its own distance, so the closest one wins.
    /// </summary>
    public bool LookForSnapOnThisCorner(Tile firstTile, int connectingEdge, int freeCornerIndex, List<TileToTileDist> TTD, float sqrVerticesMagnet, float sqrVertCoincide) {
        Vector3 vertThatCanSnap = GetVert(freeCornerIndex);
        int takenTile = -1;
        int takenEdge = -1;
        int numEdgesInHand = numEdges;
        float[,] bestEdge = new float[TTD.Count, maxEdges];
        float minVertpntsdistToShowCloseness = sqrVerticesMagnet;//min vert distance to even show the effect // squared
        Vector3 connpnt0 = GetVert((connectingEdge + 1) % numEdgesInHand);
        Vector3 connpnt1 = GetVert((connectingEdge + 0) % numEdgesInHand);
        for (int j = 0; j < TTD.Count; j++) {
            Tile contextTile = TTD[j].GetTile();
            if(firstTile == contextTile) {
                continue;
            }
            if(this == contextTile) {
                continue;
            }

            Vector3[] vertsCurr = contextTile.GetVerts();
            for (int k = 0; k < vertsCurr.Length; ++k) {
                bestEdge[j, k] = -1;
                if (firstTile.HasVerySimilarVert(vertsCurr[k], sqrVertCoincide)) {
                    continue;
                }
                float dist = (vertsCurr[k] - vertThatCanSnap).sqrMagnitude;
                if (dist < minVertpntsdistToShowCloseness) {
                    bool canSnap = false;
                    int k1 = (k + 1) % contextTile.numEdges;
                    int k2 = ((k + (contextTile.numEdges - 1)) % contextTile.numEdges); 
                    Vector3 currpnt0 = contextTile.GetVert(k1);
                    Vector3 currpnt1 = contextTile.GetVert(k2);
                    Vector3 commonToBoth0 = GetVert((freeCornerIndex+1) % numEdges);
                    int last = freeCornerIndex - 1;
                    if (last < 0)
                        last = numEdges - 1;
                    Vector3 commonToBoth1 = GetVert(last);
                    if ((currpnt0 - commonToBoth0).sqrMagnitude < sqrVertCoincide) {
                        if (!contextTile.IsConnected(k)) {
                            canSnap = true;
                        }
                    } else if ((currpnt0 - commonToBoth1).sqrMagnitude < sqrVertCoincide) {
                        if (!contextTile.IsConnected(k)) {
                            canSnap = true;
                            
                        }
                    } else if ((currpnt1 - commonToBoth0).sqrMagnitude < sqrVertCoincide) {
                        if (!contextTile.IsConnected(k2)) {
                            canSnap = true;
                        }

                    } else if ((currpnt1 - commonToBoth1).sqrMagnitude < sqrVertCoincide) {
                        if (!contextTile.IsConnected(k2)) {
                            canSnap = true;
                        }
                    }
                    if (canSnap) {
                        bestEdge[j, k] = dist;
                        minVertpntsdistToShowCloseness = dist;
                        takenTile = j;
                        takenEdge = k;
                    }
                }
            }
        }
        if (takenTile >= 0) {
            bool possible = false;
            Tile BTile = TTD[takenTile].GetTile();
            // dihedral starts as the hinge midpoint. desHeight points from the hinge toward the
            // relevant part of this tile as it is now, and seeHeight toward the target corner;
            // both are chosen per tile type, and for isosceles tiles per connecting edge and free
            // corner. For an isosceles base connection to corner 2 or 4, the hinge point moves to
            // a quarter of the base from the corner on that side.
            Vector3 dihedral = (connpnt0 + connpnt1) / 2;

            Vector3 BTilepnt;
            BTilepnt = BTile.GetVert(takenEdge);
            Vector3 desHeight = Vector3.zero;
            Vector3 seeHeight = Vector3.zero;
            switch (tileType) {
                case TYPE.EQUILATERAL:
                    desHeight = (GetVert(GetCornerOppositeEdge(connectingEdge)) - dihedral).normalized;
                    
                    seeHeight = (BTilepnt - dihedral).normalized;
                    break;
                case TYPE.SQUARE:
                    Vector3 center = (vertThatCanSnap + GetVert((1 + freeCornerIndex) % numEdges)) / 2;
                    desHeight = (center - dihedral).normalized;
                    if (Mathf.Abs(freeCornerIndex - connectingEdge) == 2) {
                        seeHeight = (BTilepnt - connpnt0).normalized;
                    } else {
                        seeHeight = (BTilepnt - connpnt1).normalized;
                    }
                    break;
                case TYPE.ISOSCELES:
                    if (connectingEdge == 0) {
                        if (freeCornerIndex == 2) {
                            dihedral = (3 * connpnt0 + connpnt1) / 4;
                            desHeight = (GetVert(2) - dihedral).normalized;
                            seeHeight = (BTilepnt - dihedral).normalized;
                        } else if (freeCornerIndex == 3) {
                            desHeight = (GetVert(3) - dihedral);
                            seeHeight = (BTilepnt - dihedral).normalized;
                        } else if (freeCornerIndex == 4) {
                            dihedral = (connpnt0 + 3 * connpnt1) / 4;
                            desHeight = (GetVert(4) - dihedral);
                            seeHeight = (BTilepnt - dihedral).normalized;
                        } else {
                            Debug.LogError("unexpected " + TTD[takenTile].edgeTIH);
                        }
                    } else if (connectingEdge == 1 || connectingEdge == 2) {
                        if (freeCornerIndex == 4) {
                            desHeight = (GetVert(4) - GetVert(2)).normalized;
                            seeHeight = (BTilepnt - GetVert(2)).normalized;
                            Debug.DrawLine(GetVert(4), GetVert(2),Color.blue);
                            Debug.DrawLine(BTilepnt, GetVert(2), Color.cyan);
                        } else if (freeCornerIndex == 0) {
                            desHeight = (GetVert(0) - GetVert(1)).normalized;
                            seeHeight = (BTilepnt - GetVert(1)).normalized;
                            Debug.DrawLine(GetVert(0), GetVert(1), Color.blue);
                            Debug.DrawLine(BTilepnt, GetVert(1), Color.cyan);
                        } else {
                            Debug.LogError("unexpected " + TTD[takenTile].edgeTIH);
                        }
                    } else if (connectingEdge == 3 || connectingEdge == 4) {
                        if (freeCornerIndex == 1) {
                            desHeight = (GetVert(1) - GetVert(0)).normalized;
                            seeHeight = (BTilepnt - GetVert(0)).normalized;
                            Debug.DrawLine(GetVert(1), GetVert(0), Color.blue);
                            Debug.DrawLine(BTilepnt, GetVert(0), Color.cyan);
                        } else if (freeCornerIndex == 2) {
                            desHeight = (GetVert(2) - GetVert(4)).normalized;
                            seeHeight = (BTilepnt - GetVert(4)).normalized;
                            Debug.DrawLine(GetVert(2), GetVert(4), Color.blue);
                            Debug.DrawLine(BTilepnt, GetVert(4), Color.cyan);
                        } else {
                            Debug.LogError("unexpected " + TTD[takenTile].edgeTIH);
                        }
                    }
                    break;
            }
            // foldAngle is the unsigned angle between desHeight and seeHeight, negated when
            // desHeight lies on the negative side of the plane through the edge and seeHeight. The
            // tile then turns by that amount about the hinge, with the reversed edge direction as
            // the axis.
            Vector3 EdgeVector = (connpnt0 - connpnt1).normalized;
            Vector3 seeNormal = Vector3.Cross(EdgeVector, seeHeight);
            float foldAngle = Vector3.Angle(desHeight, seeHeight);
            if (Vector3.Dot(desHeight, seeNormal) < 0) {
                foldAngle *= -1;
            }
            Vector3 pos = transform.position;
            Quaternion rot = transform.rotation;
            //rotate the tile to be in the intended spot, then return if it doesnt fit
            float olddihedral = AngleOfOneConnected(connectingEdge);
            RotateTileAroundAxisByAngle(-EdgeVector, dihedral, foldAngle, connectingEdge, (connectingEdge + 1) % numEdgesInHand);//actualy seek the connection
            Debug.Log("Snap Rot delta " + foldAngle + " angle " + olddihedral + " then " + AngleOfOneConnected(connectingEdge) + " height " + desHeight + " idealHeight " + seeHeight);
            possible = true;
            // Success requires the target corner to lie one edge length from both neighbours of
            // the free corner. The length is the x scale of BTile's parent, or 1 without a parent.
            // The squared distance may differ from scale² by at most (0.02·scale)², which is
            // 0.0004 at scale 1. On failure the saved pose is restored.
            int otherSide = (freeCornerIndex + 1) % numEdgesInHand;
            Vector3 otherSidePos = GetVert(otherSide);
            Vector3 scaleFactor;
            float scale = 1;
            if (BTile.transform.parent != null)
            {
                scaleFactor = BTile.transform.parent.localScale;
                scale = scaleFactor.x;
            }
            if (Mathf.Abs((BTilepnt - otherSidePos).sqrMagnitude- scale*scale) > 0.02f * scale* 0.02f *scale) {//gotta compare to the scale
                possible = false;
                Debug.Log("After rotating " + foldAngle + " we failed x3 by " + ((BTilepnt - otherSidePos).sqrMagnitude - 1)+" scale "+scale);
            }
            int behind = freeCornerIndex -1;
            if (behind < 0) {
                behind = numEdges - 1;
            }
            Vector3 otherSidePos2 = GetVert(behind);
            if (Mathf.Abs((BTilepnt - otherSidePos2).sqrMagnitude- scale *scale) > 0.02f * scale * 0.02f * scale) {
                possible = false;
                Debug.Log("After rotating " + foldAngle + " we failed x1 by " + ((BTilepnt - connpnt0).sqrMagnitude - 1) + " scale " + scale);
            }
            //return to where we were
            if (!possible) {
                transform.position = pos;
                transform.rotation = rot;
                return false;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only tiles can be snapped to. When no own edge is given, two isosceles tiles pair side edges
    /// as 5 − other (1 with 4, 2 with 3), and every other case defaults to edge 0; the other edge
    /// must be given. The move is a SnapToSingleEdge with the preferred set, and no link is
    /// recorded.
    /// </summary>
    public override bool SnapToPrim(Prim p, int bestEdgeMine, int bestEdgeOther, float boxy, int shapeInHandTwist) {
        Tile T = p.GetComponent<Tile>();
        if (T == null) {
            return false;
        }

        if (tileType == TYPE.ISOSCELES && T.tileType == TYPE.ISOSCELES && bestEdgeMine == -1 && bestEdgeOther > 0) {
            bestEdgeMine = (5 - bestEdgeOther);
        } else if (bestEdgeMine == -1) {
            bestEdgeMine = 0;
        }
        if (bestEdgeOther == -1) {
            return false;
        }
        int x0;
        int x1;
        int y0;
        int y1;
        GetEndVerts(bestEdgeMine, T, bestEdgeOther, out x0, out x1, out y0, out y1);
        if (!SnapToSingleEdge(T, x0, x1, y0, y1, true, boxy)) return false;
        return true;
    }
    /// <summary>
    /// Forwards to the five-argument form with twist 0.
    /// </summary>
    public override bool SnapToPrim(Prim p, int bestEdgeMine, int bestEdgeOther, float boxy, int shapeInHandTwist, bool formConnections, bool tryMoreSides) {
        return SnapToPrim(p, bestEdgeMine, bestEdgeOther, boxy, 0);
    }
    /// <summary>
    /// An out-of-range index is logged and read as unconnected.
    /// </summary>
    public override bool IsConnected(int index) {
        if (index >= connectedTiles.Length || index < 0) {
            Debug.Log("is connected bad index " + index);
            return false;
        }
        return connectedTiles[index] != null;
    }
    /// <summary>
    /// For two isosceles tiles joined on a side edge, true when myEdge links to otherTile but its
    /// partner in the 1–2 or 3–4 pair does not. Base edges and other types return false. A myEdge
    /// not linked to otherTile is logged, but the check still runs.
    /// </summary>
    internal bool PartialDoubleSideConnection(Tile otherTile, int myEdge, int otherEdge) {
        if (tileType != TYPE.ISOSCELES)
            return false;
        if (otherTile.tileType != TYPE.ISOSCELES)
            return false;
        if (myEdge == 0 || otherEdge == 0)
            return false;
        if (!IsEdgeConnectedToTile(myEdge, otherTile))
            Debug.LogError("ass u me");
        if (myEdge == 1 )
        {
            if (!IsEdgeConnectedToTile(2, otherTile))
                return true;
        }
        if (myEdge == 2)
        {
            if (!IsEdgeConnectedToTile(1, otherTile))
                return true;
        }
        if (myEdge == 3)
        {
            if (!IsEdgeConnectedToTile(4, otherTile))
                return true;
        }
        if (myEdge == 4)
        {
            if (!IsEdgeConnectedToTile(3, otherTile))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Moves the tile vertically so its lowest magnet corner sits on the box top, taken as half the
    /// collider height plus its centre y plus the box object's y; the tile can move down as well as
    /// up. Example: size.y 2, center.y 0 and box at y 1 give a top of 2, so a lowest corner at 2.5
    /// moves down 0.5.
    /// </summary>
    public void SnapToBoxSurface(BoxCollider box) {
        float lb = float.MaxValue;
        for (int i = 0; i < numEdges; i++) {
            float vy = GetVert(i).y;
            if (vy < lb) {
                lb = vy;
            }
        }
        float boxVal = box.size.y / 2 + box.center.y + box.transform.position.y;
        float diff = boxVal - lb;
        transform.position += diff * Vector3.up;
    }

    /// <summary>
    /// Uses the magnet corners, not the visual mesh.
    /// </summary>
    public override float LowerYBound() {
        float lb = float.MaxValue;
        for (int i = 0; i < numEdges; i++) {
            if (GetVert(i).y < lb) {
                lb = GetVert(i).y;
            }
        }
        return lb;
    }

    public override float GetMaxY() {
        float maxY = float.MinValue;
        for (int i = 0; i < numEdges; i++) {
            if (GetVert(i).y > maxY) {
                maxY = GetVert(i).y;
            }
        }
        return maxY;
    }

    /// <summary>
    /// The floor test used by snapping and rotation: any magnet corner with y below boxy fails it,
    /// so float.MinValue never fails.
    /// </summary>
    private bool AnyVertsBelow(float boxy) {
        for (int i = 0; i < numEdges; i++) {
            float val = GetVert(i).y - boxy;
            if (val < 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Largest squared distance from center to any magnet corner, i.e. the squared radius of the
    /// sphere around center that holds them all.
    /// </summary>
    public override float GetBoundingRadiusSqr(Vector3 center)
    {
        float mymax = 0;
        Vector3[] spointLocations = GetVerts();
        for (int i = 0; i < spointLocations.Length; i++) {
            mymax = Mathf.Max(mymax, (spointLocations[i] - center).sqrMagnitude);
        }
        return mymax;
    }

    /// <summary>
    /// Without a construct the index is -1 and no connections are searched. With both a construct
    /// and a parentShapeDetail, TileCoverDetail looks up the tile's connections.
    /// </summary>
    public TileCoverDetail ToCoverDetail(Construct parentConstruct) {
        int constructIndex = -1;
        if (parentConstruct != null) {
            constructIndex = parentConstruct.myIndex;
        }
        TileCoverDetail tcd = new TileCoverDetail(tileType, substance, transform.position, transform.rotation, indexInConstruct, constructIndex);
        if (parentConstruct != null && parentShapeDetail != null) {
            tcd.FindTileConnections(parentShapeDetail, parentConstruct);
        }
        return tcd;
    }
    /// <summary>
    /// The first conversion drops the mesh reference and adds a convex MeshCollider to this object;
    /// later calls keep an existing mesh and only refresh material and UVs. The new mesh copies
    /// PrimManager's data for this type, bakes per-vertex colours from Shape.getLightingColor at
    /// the current pose, and serves both rendering and collision. Without a MeshFilter it logs and
    /// stops, with isCover already set.
    /// </summary>
    public void ConvertToCoverTile()
    {
        if (!isCover)
        {
            mesh = null;
            meshCollider = gameObject.AddComponent<MeshCollider>();
            meshCollider.convex = true;
        }
        isCover = true;
        tileMesh = gameObject.GetComponent<MeshRenderer>();
        meshFilter = gameObject.GetComponent<MeshFilter>();
        if (mesh == null) {
            if (meshFilter == null) {
                Debug.Log("Tile has no mesh filter!?");
                return;
            }
            mesh = new Mesh();
            mesh.name = "TileMesh";
            PrimManager.MeshInfo info = PrimManager.instance.GetTileMeshInfo(tileType);
            mesh.vertices = info.vertices;
            mesh.normals = info.normals;
            mesh.tangents = info.tangents;
            mesh.uv = info.uvs;

            Color[] colors = new Color[info.vertices.Length];
            for(int i=0;i < info.vertices.Length; i++)
            {
                colors[i] = Shape.getLightingColor(meshFilter.transform, info.vertices[i]);
            }
            mesh.colors = colors;

            mesh.triangles = info.indices;

            mesh.RecalculateBounds();
            meshFilter.sharedMesh = mesh;
            meshCollider.sharedMesh = mesh;
        }
        UpdateUVsForMaterialAndState();
    }

    /// <summary>
    /// Reads the collider's shared mesh, which ConvertToCoverTile assigns, so it is meant for cover
    /// tiles.
    /// </summary>
    public void GetCoverMesh(out Vector3[] vertices, out Vector3[] normals, out Vector2[] uvs, out Vector4[] tangents, out int[] indices) {
        Mesh m = meshCollider.sharedMesh;

        vertices = m.vertices;
        normals = m.normals;
        uvs = m.uv;
        tangents = m.tangents;
        indices = m.triangles;
    }

    /// <summary>
    /// Returns the shared static arrays, so callers must not modify them. Unknown types get null,
    /// which makes GetNumFaces throw.
    /// </summary>
    public static Tile.TYPE[] GetTileFaces(Tile.TYPE type)
    {
        switch (type)
        {
            case Tile.TYPE.EQUILATERAL:
                return faceTypeEq;
            case Tile.TYPE.ISOSCELES:
                return faceTypeIs;
            case Tile.TYPE.SQUARE:
                return faceTypeSq;
            default:
                Debug.LogWarning("I don't have tile mesh data for specified tile type!");
                return null;
        }
    }

	/// <summary>
	/// Index into the list from GetTileFaces; unknown types log and get -1, as in GetBottomFace.
	/// </summary>
	public static int GetTopFace(Tile.TYPE type)
	{
		switch (type)
		{
			case Tile.TYPE.EQUILATERAL:
                return topFaceEq;
            case TYPE.ISOSCELES:
                return topFaceIs;
            case Tile.TYPE.SQUARE:
				return topFaceSq;
			default:
				Debug.LogWarning("I don't have tile mesh data for specified tile type!");
				return -1;
		}		
	}

	public static int GetBottomFace(Tile.TYPE type)
	{
		switch (type)
		{
			case Tile.TYPE.EQUILATERAL:
				return botFaceEq;
            case TYPE.ISOSCELES:
                return botFaceIs;
            case Tile.TYPE.SQUARE:
				return botFaceSq;
			default:
				Debug.LogWarning("I don't have tile mesh data for specified tile type!");
				return -1;
		}
    }

    public static int GetNumFaces(Tile.TYPE type)
    {
        return GetTileFaces(type).Length;
    }

    protected void UpdateUVsForMaterialAndState()
    {
        SetUVsForMasterMaterial(substance);
    }

    /// <summary>
    /// Any of red, ghost or selected switches the renderer to highlightMat. Outline width and
    /// _Center are set only at that switch; _Center is the top tile centre from a TileCoverDetail,
    /// brought into local space with w = 1 so translation applies. The outline colour is set on
    /// every call: red first, then green for ghost, then blue for selected. Otherwise baseMat is
    /// restored. Either way, a new UV array sized to the current mesh is laid out for the substance
    /// and assigned.
    /// </summary>
    internal void SetUVsForMasterMaterial(Substance.Type sub) {
        if (red || ghost || selected) {
            if (tileMesh.sharedMaterial != highlightMat) {
                tileMesh.sharedMaterial = highlightMat;
                tileMesh.sharedMaterial.SetFloat("_OutlineWidth", PrimManager.instance.highlightWidth);
                TileCoverDetail tcd = ToCoverDetail(null);
                Vector3 c = tcd.GetTopTileCenter();
                Vector4 centerInWorldSpace = new Vector4(c.x, c.y,c.z, 1);
                centerInWorldSpace = transform.worldToLocalMatrix * centerInWorldSpace;
                tileMesh.sharedMaterial.SetVector("_Center", centerInWorldSpace);
            }
            if (red)
            {
                tileMesh.sharedMaterial.SetVector("_OutlineColor", PrimManager.instance.highlightRed);

            }
            else if (ghost)
            {
                tileMesh.sharedMaterial.SetVector("_OutlineColor", PrimManager.instance.highlightGreen);

            }
            else if (selected)
            {
                tileMesh.sharedMaterial.SetVector("_OutlineColor", PrimManager.instance.highlightBlue);
            }
        } else {
            if (tileMesh.sharedMaterial != baseMat) {
                tileMesh.sharedMaterial = baseMat;
            }
        }

        Vector2[] uvs = new Vector2[meshFilter.sharedMesh.vertexCount];
        UpdateUVForSubstance(tileType, uvs, meshFilter.sharedMesh.triangles, sub);
        meshFilter.sharedMesh.uv = uvs;
    }

    /// <summary>
    /// Walks the faces in order, passing each its starting index in the triangle list: a SQUARE
    /// face covers two triangles and any other face one. For the equilateral list {E, E, S, S, S}
    /// the starts are indices 0, 3, 6, 12 and 18. The inversion flag and offset come from the
    /// substance.
    /// </summary>
    public static void UpdateUVForSubstance(TYPE type, Vector2[] uvs, int[] triangles, Substance.Type sub) {
        bool invert = Substance.IsInverted(sub);
        Vector2 offsetUV = Substance.GetUVOffset(sub);

        TYPE[] faces = GetTileFaces(type);
        int triStart = 0;
        for (int i = 0; i < faces.Length; i++) {
            TileUV.SetUV_Tile(uvs, triangles, triStart * 3, faces[i], invert, offsetUV);
            if (faces[i] == TYPE.SQUARE) {
                triStart += 2;
            } else {
                triStart += 1;
            }
        }
    }

    /// <summary>
    /// Same centroid heights as GetCenterInLocalSpace; SQUARE and any other type get 0.5.
    /// </summary>
    public static float GetCenterHeight(Tile.TYPE tileType) {

        float height = SQUARE_CENTER_HEIGHT;

        if(tileType == TYPE.EQUILATERAL) {
            height = EQUILATERAL_CENTER_HEIGHT;
        }
        else if(tileType == TYPE.ISOSCELES) {
            height = ISOSCELES_CENTER_HEIGHT;
        }
        return height;
    }
    /// <summary>
    /// Returns 0.5 for every type.
    /// </summary>
    public static float GetCenterWidth(Tile.TYPE tileType)
    {
        return SQUARE_CENTER_HEIGHT;
    }

    /// <summary>
    /// Stitching closes a gap between two tiles that each hinge on a neighbour and share one
    /// corner. Both edges must be open, and a common corner must exist within VectorEpsilon. Both
    /// tiles' poses and link arrays are saved first, because RotateEdgesToWithinDistance turns both
    /// tiles and writes angles before it can fail; on failure they are copied back.
    /// </summary>
    private bool AttemptToStitchEdges(Tile tileA, int edgeA, Tile tileB, int edgeB) {
        if (tileA == tileB) {
            return false;
        }
        if (tileA.IsEdgeConnected(edgeA) || tileB.IsEdgeConnected(edgeB)) {
            return false;
        }
        // The sentinel test uses Unity's Vector3 ==, which compares approximately.
        Vector3 commonVert = GetCommonConnectedVert(tileA, tileB);
        if (commonVert == BadVector) {
            return false;
        }

        Vector3 tileA_Pos = tileA.transform.position;
        Quaternion tileA_Rot = tileA.transform.rotation;
        Vector3 tileB_Pos = tileB.transform.position;
        Quaternion tileB_Rot = tileB.transform.rotation;

        Tile[] tileA_connectedTiles = new Tile[tileA.connectedTiles.Length];
        tileA.connectedTiles.CopyTo(tileA_connectedTiles, 0);
        int[] tileA_connectedBackToMeEdges = new int[tileA.connectedBackToMeEdges.Length];
        tileA.connectedBackToMeEdges.CopyTo(tileA_connectedBackToMeEdges, 0);
        float[] tileA_dihedralAngles = new float[tileA.dihedralAngles.Length];
        tileA.dihedralAngles.CopyTo(tileA_dihedralAngles, 0);

        Tile[] tileB_connectedTiles = new Tile[tileB.connectedTiles.Length];
        tileB.connectedTiles.CopyTo(tileB_connectedTiles, 0);
        int[] tileB_connectedBackToMeEdges = new int[tileB.connectedBackToMeEdges.Length];
        tileB.connectedBackToMeEdges.CopyTo(tileB_connectedBackToMeEdges, 0);
        float[] tileB_dihedralAngles = new float[tileB.dihedralAngles.Length];
        tileB.dihedralAngles.CopyTo(tileB_dihedralAngles, 0);

        if (!RotateEdgesToWithinDistance(tileA, edgeA, tileB, edgeB, commonVert, 0f)) {

            Debug.Log("can't stitch: rotation failed");
            tileA.transform.position = tileA_Pos;
            tileA.transform.rotation = tileA_Rot;
            tileB.transform.position = tileB_Pos;
            tileB.transform.rotation = tileB_Rot;

            tileA_connectedTiles.CopyTo(tileA.connectedTiles, 0);
            tileA_connectedBackToMeEdges.CopyTo(tileA.connectedBackToMeEdges, 0);
            tileA_dihedralAngles.CopyTo(tileA.dihedralAngles, 0);
            tileB_connectedTiles.CopyTo(tileB.connectedTiles, 0);
            tileB_connectedBackToMeEdges.CopyTo(tileB.connectedBackToMeEdges, 0);
            tileB_dihedralAngles.CopyTo(tileB.dihedralAngles, 0);
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Returns a's first corner, in corner order, that lies within VectorEpsilon (plain distance)
    /// of any corner of b, or BadVector if none does.
    /// </summary>
    public Vector3 GetCommonConnectedVert(Tile a, Tile b) {
        for (int i = 0; i < a.numEdges; ++i) {
            Vector3 aVert = a.GetVert(i);
            for (int j = 0; j < b.numEdges; ++j) {
                Vector3 bVert = b.GetVert(j);
                if ((aVert - bVert).magnitude < VectorEpsilon) {
                    return aVert;
                }
            }
        }
        return BadVector;
    }

    /// <summary>
    /// Describes the circle a corner of tile a sweeps as a turns about its hinge with commonTile.
    /// The normal is the hinge direction, the centre is headC plus the part of the tail-to-head
    /// vector along the hinge, and the radius and startDir come from the remaining part.
    /// vertToMatch names the moving corner: 4 or 2 for a double-attached isosceles tile on edges
    /// 3–4 or 1–2, edgeA's end when edgeA follows the hinge edge, and edgeA's start otherwise.
    /// </summary>
    private Circle3d GetCircleForTileRotation(Tile a, int edgeA, Tile commonTile, out int vertToMatch) {
        int commonTileConnectedEdge = a.GetEdgeForTileFirst(commonTile);
        int numEdges = a.balls.Length;
        Vector3 tailA = Vector3.zero;
        Vector3 headA = Vector3.zero;
        Vector3 headC = Vector3.zero;
        Vector3 tailC = Vector3.zero;
        vertToMatch = 0;
        if (a.tileType == TYPE.ISOSCELES && a.IsIsocDoubleEdgeConnected()) {
            if (edgeA > 2)
            {
                tailA = a.balls[3].transform.position;
                headA = a.balls[0].transform.position;
                vertToMatch = 4;
                headC = a.balls[3].transform.position;
                tailC = a.balls[1].transform.position;
            }
            else if (edgeA > 0)
            {
                tailA = a.balls[3].transform.position;
                headA = a.balls[1].transform.position;
                vertToMatch = 2;
                headC = a.balls[3].transform.position;
                tailC = a.balls[0].transform.position;
            }
        } else if (edgeA == (commonTileConnectedEdge + 1) % numEdges) { // +1 edges don't share first vertex
            tailA = a.balls[edgeA ].transform.position;
            headA = a.balls[(edgeA + 1) % a.balls.Length].transform.position;
            vertToMatch = (edgeA + 1) % a.balls.Length;
            tailC = a.balls[commonTileConnectedEdge].transform.position;
            headC = a.balls[(commonTileConnectedEdge + 1) % a.balls.Length].transform.position;
        } else {
            headC = a.balls[commonTileConnectedEdge].transform.position;
            tailC = a.balls[(commonTileConnectedEdge + 1) % a.balls.Length].transform.position;
            headA = a.balls[edgeA ].transform.position;
            tailA = a.balls[(edgeA + 1) % a.balls.Length].transform.position;
            vertToMatch = edgeA;
        }

        // comA is split into a projection on the hinge axis and a rejection perpendicular to it;
        // the rejection's length is the radius.
        Vector3 axis = (tailC - headC).normalized;
        Vector3 comA = headA - tailA;
        Vector3 comAProj = axis * Vector3.Dot(comA, axis);
        Vector3 comARej = comA - comAProj;
        comAProj += headC;

        Vector3 testLiftPos = new Vector3(0, .1f, 0);
        Debug.DrawLine(tailA + testLiftPos, tailA + comA.normalized + testLiftPos, Color.blue, 2.0f);
        Debug.DrawLine(headC + testLiftPos, tailC + testLiftPos, Color.cyan, 2.0f);
        Debug.DrawLine(headC + 1.3f * testLiftPos, headC + axis + 1.3f * testLiftPos, Color.yellow, 2.0f);
        Debug.DrawLine(comAProj + testLiftPos, comAProj + comARej + testLiftPos, Color.magenta, 2.0f);
        Circle3d c = new Circle3d();
        c.center = comAProj;
        c.normal = axis;
        c.radius = comARej.magnitude;
        c.startDir = comARej.normalized;
        return c;
    }

    /// <summary>
    /// startDir is a unit vector; rotation angles in RotateEdgesToWithinDistance are measured from
    /// it.
    /// </summary>
    private class Circle3d {
        public Vector3 center;
        public Vector3 normal;
        public float radius;
        public Vector3 startDir;
    }

    // Intersects the two rotation circles through the line where their planes meet.
    // If distance = 0, then we use the exact math.
    // Otherwise we search for the rotation that leaves the given distance between the verts.
    public bool RotateEdgesToWithinDistance(Tile a, int edgeA, Tile b, int edgeB, Vector3 commonVert, float distance) {
        // Each tile turns about its hinge with the neighbour that owns commonVert; without such a
        // neighbour on either side there is no pivot, and stitching fails.
        int vertA, vertB;
        Tile commonTileA = GetAdjacentTileContainingVert(a, commonVert);
        Tile commonTileB = GetAdjacentTileContainingVert(b, commonVert);
        if (commonTileA == null || commonTileB == null) {
            return false;
        }

        Circle3d c1 = GetCircleForTileRotation(a, edgeA, commonTileA, out vertA);
        Circle3d c2 = GetCircleForTileRotation(b, edgeB, commonTileB, out vertB);

        // freeVert is each edge's end away from the common corner; it only decides between two
        // intersection points.
        Vector3 freeVertA = a.GetVert(edgeA);
        Vector3 freeVertB = b.GetVert(edgeB);
        if ((commonVert - freeVertA).magnitude < VectorEpsilon) {
            freeVertA = a.GetVert((edgeA + 1) % a.numEdges);
        }
        if ((commonVert - freeVertB).magnitude < VectorEpsilon) {
            freeVertB = b.GetVert((edgeB + 1) % b.numEdges);
        }
        // Unity's Plane(normal, point) stores distance = −normal·point, so passing −center makes
        // distance = normal·center, and each plane satisfies normal·x = distance. The closed form
        // below relies on that: the common line runs along the cross of the normals through u1·n1
        // + u2·n2.
        Plane p1 = new Plane(c1.normal, -c1.center);
        Plane p2 = new Plane(c2.normal, -c2.center);
        Vector3 thirdDir = Vector3.Cross(p1.normal, p2.normal).normalized;
        float d1d2 = Vector3.Dot(p1.normal, p2.normal);
        float n11 = 1 - d1d2 * d1d2;
        float u1 = (p1.distance - p2.distance * d1d2) / n11;
        float u2 = (p2.distance - p1.distance * d1d2) / n11;
        Vector3 startPos = u1 * p1.normal + u2 * p2.normal;
        Debug.DrawLine(startPos - 5 * thirdDir, startPos + 5 * thirdDir, Color.white, 3);
        Vector3 startDiff = c1.center - startPos;

        // mag is the line parameter of the point nearest circle 1's centre. dsqr = mag² −
        // |startDiff|² + r² is the squared half-chord where the line meets the sphere of circle
        // 1's radius, and negative means no crossing. Only circle 1 is tested here; circle 2 is
        // covered by the corner check after rotating.
        float mag = Vector3.Dot(thirdDir,startDiff);
        float dsqr = mag * mag - startDiff.sqrMagnitude + c1.radius * c1.radius;  // hypotenuse

        if (dsqr < 0) { // no intersection points
            return false;
        }
        Vector3 intersection;
        if (dsqr == 0) {
            Debug.Log("stitching on one intersection");
            Vector3 onlyPoint = thirdDir * mag + startPos;
            Debug.DrawLine(onlyPoint - 0.3f * Vector3.left, onlyPoint + 0.3f * Vector3.left, Color.red, 2);
            Debug.DrawLine(onlyPoint - 0.3f * Vector3.up, onlyPoint + 0.3f * Vector3.up, Color.red, 2);
            intersection = onlyPoint;
        } else {
            dsqr = Mathf.Sqrt(dsqr);
            Vector3 firstPoint = thirdDir * (mag + dsqr) + startPos;
            Debug.DrawLine(firstPoint - 0.3f * Vector3.left, firstPoint + 0.3f * Vector3.left, Color.red, 2);
            Debug.DrawLine(firstPoint - 0.3f * Vector3.up, firstPoint + 0.3f * Vector3.up, Color.red, 2);
            Vector3 secondPoint = thirdDir * (mag - dsqr) + startPos;
            Debug.DrawLine(secondPoint - 0.3f * Vector3.left, secondPoint + 0.3f * Vector3.left, Color.red, 2);
            Debug.DrawLine(secondPoint - 0.3f * Vector3.up, secondPoint + 0.3f * Vector3.up, Color.red, 2);
            // Of two crossings, the one with the smaller sum of squared distances to both free
            // corners is used.
            float firstDist = (firstPoint - freeVertA).sqrMagnitude + (firstPoint - freeVertB).sqrMagnitude;
            float secondDist = (secondPoint - freeVertA).sqrMagnitude + (secondPoint - freeVertB).sqrMagnitude;
            if (secondDist < firstDist) {
                firstPoint = secondPoint;
            }
            intersection = firstPoint;
        }
        Vector3 radialDiff = intersection - c1.center;
        Vector3 radialDiffB = intersection - c2.center;
        if (distance == 0) {
            float del1 = 0;
            float del2 = 0;
            // Acos gives an unsigned angle, and |cos| ≥ 1 counts as no turn; triangle types negate
            // it. If the corners still don't meet within VectorEpsilon, the code flips b, then a,
            // then b back, covering all four sign combinations before giving up.
            float cosTheta = Vector3.Dot(radialDiff.normalized, c1.startDir);
            float cosTheta2 = Vector3.Dot(radialDiffB.normalized, c2.startDir);
            if (Mathf.Abs(cosTheta) < 1) {
                del1 = Mathf.Acos(cosTheta) * Mathf.Rad2Deg;
            }
            if (Mathf.Abs(cosTheta2) < 1) {
                del2 = Mathf.Acos(cosTheta2) * Mathf.Rad2Deg;
            }
            if (a.tileType == TYPE.EQUILATERAL || a.tileType == TYPE.ISOSCELES) {
                del1 *= -1;
            }
            if (b.tileType == TYPE.EQUILATERAL || b.tileType == TYPE.ISOSCELES) {
                del2 *= -1;
            }
            a.RotateAroundTile(commonTileA, a.GetEdgeForTileFirst(commonTileA), commonTileA.GetEdgeForTileFirst(a), del1, float.MinValue);
            b.RotateAroundTile(commonTileB, b.GetEdgeForTileFirst(commonTileB), commonTileB.GetEdgeForTileFirst(b), del2, float.MinValue);
            Vector3 va = a.GetVert(vertA);
            Vector3 vb = b.GetVert(vertB);
            bool success = true;
            if ((va - vb).sqrMagnitude > (VectorEpsilon * VectorEpsilon)) {
                b.RotateAroundTile(commonTileB, b.GetEdgeForTileFirst(commonTileB), commonTileB.GetEdgeForTileFirst(b), -2 * del2, float.MinValue);
                vb = b.GetVert(vertB);
                if ((va - vb).sqrMagnitude > (VectorEpsilon * VectorEpsilon)) {
                    a.RotateAroundTile(commonTileA, a.GetEdgeForTileFirst(commonTileA), commonTileA.GetEdgeForTileFirst(a), -2 * del1, float.MinValue);
                    va = a.GetVert(vertA);
                    if ((va - vb).sqrMagnitude > (VectorEpsilon * VectorEpsilon)) {
                        b.RotateAroundTile(commonTileB, b.GetEdgeForTileFirst(commonTileB), commonTileB.GetEdgeForTileFirst(b), 2 * del2, float.MinValue);
                        vb = b.GetVert(vertB);
                        if ((va - vb).sqrMagnitude > (VectorEpsilon * VectorEpsilon)) {
                            Debug.Log("attempt 1-4 failure");
                            success = false;
                        }
                    }
                }
            }
            if (!success) {
                return false;
            }
            Debug.Log("stitchSuccess");
            // Two isosceles tiles stitched on side edges get both edges of each pair linked: an
            // odd edge pairs with the next one and an even edge with the previous. Example: edgeA
            // 1 and edgeB 4 give a[1]→b edge 4, a[2]→b edge 3, b[4]→a edge 1 and b[3]→a edge 2. No
            // angles are written here; RotateAroundTile stored only the hinge angles.
            if (a.tileType == TYPE.ISOSCELES && b.tileType == TYPE.ISOSCELES && edgeA!=0 && edgeB!=0 && success) {
                Debug.Log("isosc success?");
                if (edgeA % 2 == 1) {
                    if (edgeB % 2 == 1) {
                        a.connectedTiles[edgeA] = b;
                        a.connectedBackToMeEdges[edgeA] = edgeB;
                        a.connectedTiles[edgeA + 1] = b;
                        a.connectedBackToMeEdges[edgeA + 1] = edgeB + 1;
                        b.connectedTiles[edgeB] = a;
                        b.connectedBackToMeEdges[edgeB] = edgeA;
                        b.connectedTiles[edgeB + 1] = a;
                        b.connectedBackToMeEdges[edgeB + 1] = edgeA + 1;
                    } else {
                        a.connectedTiles[edgeA] = b;
                        a.connectedBackToMeEdges[edgeA] = edgeB;
                        a.connectedTiles[edgeA + 1] = b;
                        a.connectedBackToMeEdges[edgeA + 1] = edgeB - 1;
                        b.connectedTiles[edgeB] = a;
                        b.connectedBackToMeEdges[edgeB] = edgeA;
                        b.connectedTiles[edgeB - 1] = a;
                        b.connectedBackToMeEdges[edgeB - 1] = edgeA + 1;
                    }
                } else if (edgeB % 2 == 1) {
                    a.connectedTiles[edgeA] = b;
                    a.connectedBackToMeEdges[edgeA] = edgeB;
                    a.connectedTiles[edgeA - 1] = b;
                    a.connectedBackToMeEdges[edgeA - 1] = edgeB + 1;
                    b.connectedTiles[edgeB] = a;
                    b.connectedBackToMeEdges[edgeB] = edgeA;
                    b.connectedTiles[edgeB + 1] = a;
                    b.connectedBackToMeEdges[edgeB + 1] = edgeA - 1;
                } else {
                    a.connectedTiles[edgeA] = b;
                    a.connectedBackToMeEdges[edgeA] = edgeB;
                    a.connectedTiles[edgeA - 1] = b;
                    a.connectedBackToMeEdges[edgeA - 1] = edgeB - 1;
                    b.connectedTiles[edgeB] = a;
                    b.connectedBackToMeEdges[edgeB] = edgeA;
                    b.connectedTiles[edgeB - 1] = a;
                    b.connectedBackToMeEdges[edgeB - 1] = edgeA - 1;
                }
            } else {
                a.connectedTiles[edgeA] = b;
                a.connectedBackToMeEdges[edgeA] = edgeB;
                b.connectedTiles[edgeB] = a;
                b.connectedBackToMeEdges[edgeB] = edgeA;
            }
        } else {
            // Use the magnitude as a distance metric instead of true coincidence
            float backDistance = (a.GetVert(vertA) - b.GetVert(vertB)).magnitude;
            Debug.Log("curDistance = " + backDistance);
            // angleA and angleB first serve as the bisection bracket [0, 1] on the slerp fraction,
            // then hold the final rotation angles in degrees. Each step slerps both radial vectors
            // from their start direction toward the intersection and measures the gap between the
            // moved corners; a gap above distance raises the lower bound. The loop stops within
            // VectorEpsilon or after 100 iterations. Example: distance 0.5 with a current gap of 2
            // starts the fraction at 1 − 0.25 = 0.75.
            float angleA = 0;
            float angleB = 1;

            float slerpFraction = 1-distance / backDistance;

            Vector3 diff1 = radialDiff;
            Vector3 diff2 = radialDiffB;

            int osilationScrewLimit = 0;
            while (Mathf.Abs(backDistance - distance) >= VectorEpsilon) {
                diff1 = Vector3.Slerp(c1.startDir * c1.radius, radialDiff, slerpFraction);
                diff2 = Vector3.Slerp(c2.startDir * c2.radius, radialDiffB, slerpFraction);

                backDistance = ((c2.center + diff2) - (c1.center + diff1)).magnitude ;

                if (backDistance > distance) {
                    angleA = slerpFraction;
                    slerpFraction = (angleA + angleB) / 2;
                } else {
                    angleB = slerpFraction;
                    slerpFraction = (angleA + angleB) / 2;
                }
                osilationScrewLimit++;
                if (osilationScrewLimit > 100) {
                    Debug.LogError("too many attempts!");
                    break;
                }
            }
            Debug.Log("curdistance = " + backDistance);
            angleA = (Mathf.Acos(Vector3.Dot(diff1.normalized, c1.startDir))) * Mathf.Rad2Deg;
            angleB = (Mathf.Acos(Vector3.Dot(diff2.normalized, c2.startDir))) * Mathf.Rad2Deg;

            // Unlike the exact branch, these turns use a floor of 0.
            a.RotateAroundTile(commonTileA, a.GetEdgeForTileFirst(commonTileA), commonTileA.GetEdgeForTileFirst(a), angleA, 0);
            b.RotateAroundTile(commonTileB, b.GetEdgeForTileFirst(commonTileB), commonTileB.GetEdgeForTileFirst(b), angleB, 0);
        }
        return true;
    }


    /// <summary>
    /// Returns the first neighbour of t, in edge order, that has a corner within VectorEpsilon of
    /// v; the inner bound is the neighbour's edge count, read from its back-edge array length.
    /// Returns null if none does.
    /// </summary>
    public Tile GetAdjacentTileContainingVert(Tile t, Vector3 v) {
        for  (int i = 0; i < t.connectedTiles.Length; ++i) {
            Tile adj = t.connectedTiles[i];
            if (adj != null) {
                for (int j = 0; j < adj.connectedBackToMeEdges.Length; ++j) {
                    if ((adj.GetVert(j) - v).magnitude < VectorEpsilon) {
                        return adj;
                    }
                }
            }
        }
        return null;
    }
}
