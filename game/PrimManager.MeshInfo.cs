using UnityEngine;
using System.Collections.Generic;

public partial class PrimManager : MonoBehaviour
{
	// Mesh data kept apart from any Mesh object: the render arrays, and the merged copy that
	// WorldCollisionManager tests against (collVertices, collIndices, collEdges).
	public partial class MeshInfo
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector4[] tangents;
		public Vector2[] uvs;
		public int[] indices;
		public Bounds bounds;

		public Vector3[] collVertices;
		public int[] collIndices;
		public int[] collEdges;

		// A tile is a thin slab: its corners lie on the top face, in the tile's z = 0 plane, and the
		// bottom face lies this far down -z.
		public const float tileThickness = 0.05f;

		// A tile looks as every tile of its type does.
		public MeshInfo(Tile tile) : this(tile.tileType)
		{
		}

		public MeshInfo(Mesh mesh, Bounds bounds)
		{
			vertices = mesh.vertices;
			normals = mesh.normals;
			tangents = mesh.tangents;
			uvs = mesh.uv;
			indices = mesh.triangles;
			this.bounds = bounds;
			CalcCollisionData();
		}

		/// <summary>
		/// Faces in the order of Tile.GetTileFaces: a triangle tile is bottom, top, then the sides of
		/// edges 0, 1, 2; a square is side 0, side 1, bottom, side 2, top, side 3. Each face has its
		/// own vertices, so normals are flat. A triangle face is one triangle starting at the tile's
		/// corner order; a square face is the corners p0 p1 p3 p2 with triangles (0,1,2)(2,1,3), so
		/// index offsets 0, 1, 2 and 5 are its four corners and offsets 0 to 3 run along an edge.
		/// </summary>
		internal MeshInfo(Tile.TYPE type)
		{
			Vector3[] corners;
			Tile.TYPE[] faces;
			int top, bottom;
			if (type == Tile.TYPE.PENTAGON)
			{
				corners = PentagonCorners();
				faces = new Tile.TYPE[] { Tile.TYPE.PENTAGON, Tile.TYPE.PENTAGON, Tile.TYPE.SQUARE, Tile.TYPE.SQUARE, Tile.TYPE.SQUARE, Tile.TYPE.SQUARE, Tile.TYPE.SQUARE };
				bottom = 0;
				top = 1;
			}
			else
			{
				corners = Tile.GetVisualVertsInLocalSpace(type);
				faces = Tile.GetTileFaces(type);
				bottom = Tile.GetBottomFace(type);
				top = Tile.GetTopFace(type);
			}

			int n = corners.Length;
			Vector3 down = new Vector3(0, 0, -tileThickness);
			Vector3 middle = Vector3.zero;
			for (int i = 0; i < n; i++)
				middle += corners[i];
			middle = middle / n + down * 0.5f;

			List<Vector3> verts = new List<Vector3>();
			List<Vector3> norms = new List<Vector3>();
			List<int> tris = new List<int>();
			int side = 0;
			for (int f = 0; f < faces.Length; f++)
			{
				Vector3[] poly;
				if (f == bottom)
				{
					poly = new Vector3[n];
					for (int i = 0; i < n; i++)
						poly[i] = corners[i] + down;
				}
				else if (f == top)
				{
					// Starting at corner 1 then 0 keeps the base edge first, seen from above.
					poly = new Vector3[n];
					for (int i = 0; i < n; i++)
						poly[i] = corners[(n + 1 - i) % n];
				}
				else
				{
					Vector3 p = corners[side];
					Vector3 q = corners[(side + 1) % n];
					poly = new Vector3[] { p + down, p, q, q + down };
					side++;
				}
				AddFace(poly, middle, verts, norms, tris);
			}

			vertices = verts.ToArray();
			normals = norms.ToArray();
			indices = tris.ToArray();

			uvs = new Vector2[vertices.Length];
			int start = 0;
			for (int f = 0; f < faces.Length; f++)
			{
				TileUV.SetUV_Tile(uvs, indices, start, faces[f], false, Vector2.zero);
				start += IndicesOfFace(faces[f]);
			}
			tangents = CalcTangents(vertices, normals, uvs, indices);

			Vector3 min = vertices[0];
			Vector3 max = vertices[0];
			for (int i = 1; i < vertices.Length; i++)
			{
				min = Vector3.Min(min, vertices[i]);
				max = Vector3.Max(max, vertices[i]);
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);

			CalcCollisionData();
		}

		/// <summary>
		/// A regular pentagon of side 1 laid like the triangles: edge 0 from (0.5,0,0) to (-0.5,0,0),
		/// the rest above it.
		/// </summary>
		internal static Vector3[] PentagonCorners()
		{
			float radius = 0.5f / Mathf.Sin(36f * Mathf.Deg2Rad);
			float apothem = radius * Mathf.Cos(36f * Mathf.Deg2Rad);
			Vector3[] corners = new Vector3[5];
			for (int i = 0; i < 5; i++)
			{
				float a = (-54f - 72f * i) * Mathf.Deg2Rad;
				corners[i] = new Vector3(radius * Mathf.Cos(a), apothem + radius * Mathf.Sin(a), 0);
			}
			return corners;
		}

		static int IndicesOfFace(Tile.TYPE face)
		{
			if (face == Tile.TYPE.SQUARE) return 6;
			if (face == Tile.TYPE.PENTAGON) return 9;
			return 3;
		}

		// Writes one flat face, turned so its normal points away from the tile's middle.
		static void AddFace(Vector3[] poly, Vector3 middle, List<Vector3> verts, List<Vector3> norms, List<int> tris)
		{
			int n = poly.Length;
			Vector3 center = Vector3.zero;
			for (int i = 0; i < n; i++)
				center += poly[i];
			center /= n;

			Vector3 normal = Vector3.Cross(poly[1] - poly[0], poly[2] - poly[0]);
			if (Vector3.Dot(normal, center - middle) < 0)
			{
				Vector3[] reversed = new Vector3[n];
				reversed[0] = poly[0];
				for (int i = 1; i < n; i++)
					reversed[i] = poly[n - i];
				poly = reversed;
				normal = -normal;
			}
			normal = normal.normalized;

			int b = verts.Count;
			if (n == 4)
			{
				verts.Add(poly[0]);
				verts.Add(poly[1]);
				verts.Add(poly[3]);
				verts.Add(poly[2]);
				tris.Add(b); tris.Add(b + 1); tris.Add(b + 2);
				tris.Add(b + 2); tris.Add(b + 1); tris.Add(b + 3);
			}
			else
			{
				for (int i = 0; i < n; i++)
					verts.Add(poly[i]);
				for (int i = 1; i < n - 1; i++)
				{
					tris.Add(b); tris.Add(b + i); tris.Add(b + i + 1);
				}
			}
			for (int i = 0; i < n; i++)
				norms.Add(normal);
		}

		// The direction of rising u on each vertex, from the triangle it was last written in.
		static Vector4[] CalcTangents(Vector3[] verts, Vector3[] norms, Vector2[] uv, int[] tris)
		{
			Vector4[] result = new Vector4[verts.Length];
			for (int t = 0; t < tris.Length; t += 3)
			{
				int i0 = tris[t], i1 = tris[t + 1], i2 = tris[t + 2];
				Vector3 e1 = verts[i1] - verts[i0];
				Vector3 e2 = verts[i2] - verts[i0];
				Vector2 d1 = uv[i1] - uv[i0];
				Vector2 d2 = uv[i2] - uv[i0];
				float det = d1.x * d2.y - d2.x * d1.y;
				if (Mathf.Abs(det) < 1e-12f)
					continue;
				float r = 1f / det;
				Vector3 tan = (e1 * d2.y - e2 * d1.y) * r;
				Vector3 bit = (e2 * d1.x - e1 * d2.x) * r;
				Vector3 nrm = norms[i0];
				tan = (tan - nrm * Vector3.Dot(nrm, tan)).normalized;
				float w = Vector3.Dot(Vector3.Cross(nrm, tan), bit) < 0 ? -1f : 1f;
				Vector4 tangent = new Vector4(tan.x, tan.y, tan.z, w);
				result[i0] = tangent;
				result[i1] = tangent;
				result[i2] = tangent;
			}
			return result;
		}
	}

	public MeshInfo GetTileMeshInfo(Tile.TYPE type)
	{
		if (tileMeshes[(int)type] == null)
			tileMeshes[(int)type] = new MeshInfo(type);
		return tileMeshes[(int)type];
	}

	/// <summary>
	/// A shape template of the master inventory: a catalogue primitive not built yet is built and
	/// stored on first asking. Null for an index nobody holds.
	/// </summary>
	public Prim GetPrimTemplate(int index)
	{
		foreach (Transform t in masterShapeInventory)
		{
			if (t == null)
				continue;
			Prim p = t.GetComponent<Prim>();
			if (p != null && p.primIndex == index)
				return p;
		}

		if (index > (int)BasicPrimitive.NONE && index < (int)BasicPrimitive.PRIMITIVE_COUNT)
		{
			Shape s = CreateShape((BasicPrimitive)index);
			if (s != null && AddShapeToMasterInventory(s) == index)
				return s;
		}
		return null;
	}

	public MeshInfo GetShapeMeshInfo(int index)
	{
		MeshInfo info;
		if (shapeMeshes.TryGetValue(index, out info))
			return info;
		if (GetPrimTemplate(index) != null && shapeMeshes.TryGetValue(index, out info))
			return info;
		return null;
	}

	public ConstructBase GetPattern(int patternIndex)
	{
		foreach (ConstructBase cb in playerPatternInventory)
		{
			if (cb != null && cb.patternIndex == patternIndex)
				return cb;
		}
		return null;
	}

	public Transform PoolInstantiateShape(Vector3 position, Quaternion rotation)
	{
		// Without a shape prefab in the scene a bare shape object stands in for it.
		if (shapePrefab == null)
		{
			GameObject go = new GameObject("Shape");
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<Shape>();
			return go.transform;
		}
		return PatternsPool.Instantiate(shapePrefab, position, rotation);
	}

	/// <summary>
	/// The catalogue index of the solid the tiles close into, 0 when they make none.
	/// </summary>
	public int DetectShape(List<Tile> tileSet)
	{
		List<TileInfo01> infos = new List<TileInfo01>(tileSet.Count);
		// A stitched link is written without its fold angle; it is measured from the poses, and
		// kept on the tiles for the shape built from them.
		foreach (Tile t in tileSet)
			for (int e = 0; e < t.numEdges; e++)
				if (t.connectedTiles[e] != null && t.dihedralAngles[e] == 0)
					t.dihedralAngles[e] = t.AngleBetweenConnectedTiles(t.connectedTiles[e], e, t.connectedBackToMeEdges[e]);
		foreach (Tile t in tileSet)
		{
			int n = t.numEdges;
			TileInfo01 info = new TileInfo01
			{
				type = (int)t.tileType,
				angles = new float[n],
				connections = new int[n],
				backEdgeToMe = new int[n]
			};
			for (int e = 0; e < n; e++)
			{
				int other = t.connectedTiles[e] == null ? -1 : tileSet.IndexOf(t.connectedTiles[e]);
				info.connections[e] = other;
				info.backEdgeToMe[e] = other < 0 ? -1 : t.connectedBackToMeEdges[e];
				// Raw fold angles: the catalogue reads a tile either way up (a or 360 - a).
				info.angles[e] = other < 0 ? 0 : t.dihedralAngles[e];
			}
			infos.Add(info);
		}
		return DetectShape(infos);
	}

	public int DetectShape(List<TileInfo01> tileInfos)
	{
		if (tileInfos == null || tileInfos.Count == 0)
			return 0;
		return (int)GetPrimitiveType(tileInfos);
	}

	/// <summary>
	/// Names a catalogue shape's mesh and turns every triangle and normal of it outwards, away
	/// from the middle of the solid, whichever way its tiles were folded. Running it again changes
	/// nothing.
	/// </summary>
	public void FixMesh(int index, Shape s)
	{
		if (s == null || s.mMeshFilter == null || s.mMeshFilter.sharedMesh == null)
			return;
		Mesh mesh = s.mMeshFilter.sharedMesh;
		Vector3[] verts = mesh.vertices;
		Vector3[] norms = mesh.normals;
		int[] tris = mesh.triangles;
		if (verts.Length == 0)
			return;

		Vector3 middle = Vector3.zero;
		for (int i = 0; i < verts.Length; i++)
			middle += verts[i];
		middle /= verts.Length;

		for (int t = 0; t + 2 < tris.Length; t += 3)
		{
			Vector3 a = verts[tris[t]], b = verts[tris[t + 1]], c = verts[tris[t + 2]];
			Vector3 faceNormal = Vector3.Cross(b - a, c - a);
			if (Vector3.Dot(faceNormal, (a + b + c) / 3f - middle) < 0)
			{
				int swap = tris[t + 1];
				tris[t + 1] = tris[t + 2];
				tris[t + 2] = swap;
			}
		}
		if (norms != null && norms.Length == verts.Length)
		{
			for (int i = 0; i < norms.Length; i++)
			{
				if (Vector3.Dot(norms[i], verts[i] - middle) < 0)
					norms[i] = -norms[i];
			}
			mesh.normals = norms;
		}
		mesh.triangles = tris;
		mesh.name = ((BasicPrimitive)index).ToString();
		mesh.RecalculateBounds();
	}
}
