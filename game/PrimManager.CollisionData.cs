/*
 * Builds collision data for a mesh: vertices that share a position (within 0.00001 on each axis)
 * are merged, the triangle indices are remapped onto the merged set, and each distinct undirected
 * triangle edge is recorded once. The file also declares the list of primitive shape kinds and a
 * parameterless callback type.
 */
using UnityEngine;
using System.Collections.Generic;
using MyClassLibrary;

public partial class PrimManager : MonoBehaviour
{
	struct shapeItem
	{
		Transform shapeRef;
		int defVertexOffset, defConnectionFace;
	}

	public partial class MeshInfo
	{
		/// <summary>
		/// Fills collVertices, collIndices and collEdges from the vertices and indices arrays;
		/// indices is read as consecutive triangles of three.
		/// </summary>
		private void CalcCollisionData()
		{
			List<Vector3> newVertices = new List<Vector3>();
			// Matching below reads the untouched indices array, so a slot already rewritten in
			// collIndices is never matched again.
			collIndices = new int[indices.Length];
			System.Array.Copy(indices, collIndices, indices.Length);

			// Example: with vertices (0,0,0), (1,0,0), (0,0,0), the third vertex matches merged
			// entry 0, so every index 2 becomes 0 and collVertices holds two points.
			for (int v = 0; v < vertices.Length; v++)
			{
				int foundIndex = -1;
				for (int n = 0; n < newVertices.Count; n++)
				{
					if (Mathf.Abs(vertices[v].x - newVertices[n].x) < 0.00001f &&
						Mathf.Abs(vertices[v].y - newVertices[n].y) < 0.00001f &&
						Mathf.Abs(vertices[v].z - newVertices[n].z) < 0.00001f)
					{
						foundIndex = n;
						break;
					}
				}

				// No match within tolerance, so this vertex starts a new merged entry at the end
				// of the list.
				if (foundIndex == -1)
				{
					foundIndex = newVertices.Count;
					newVertices.Add(vertices[v]);
				}

				for (int i = 0; i < collIndices.Length; i++)
				{
					if (indices[i] == v)
					{
						collIndices[i] = foundIndex;
					}
				}
			}

			collVertices = newVertices.ToArray();

			// Edges are stored flat, two ints per edge: newEdges[e] and newEdges[e + 1].
			List<int> newEdges = new List<int>();
			for (int i = 0; i < collIndices.Length; i += 3)
			{
				int edgeFrom = collIndices[i + 0];
				int edgeTo = collIndices[i + 1];
				bool duplicateFound = false;
				// An edge counts as a duplicate in either direction, so A-B and B-A are stored
				// once.
				for (int e = 0; e < newEdges.Count; e += 2)
				{
					if ((newEdges[e] == edgeFrom && newEdges[e + 1] == edgeTo) ||
						(newEdges[e] == edgeTo && newEdges[e + 1] == edgeFrom))
					{
						duplicateFound = true;
						break;
					}
				}
				if (!duplicateFound)
				{
					newEdges.Add(edgeFrom);
					newEdges.Add(edgeTo);
				}

				edgeFrom = collIndices[i + 1];
				edgeTo = collIndices[i + 2];
				duplicateFound = false;
				for (int e = 0; e < newEdges.Count; e += 2)
				{
					if ((newEdges[e] == edgeFrom && newEdges[e + 1] == edgeTo) ||
						(newEdges[e] == edgeTo && newEdges[e + 1] == edgeFrom))
					{
						duplicateFound = true;
						break;
					}
				}
				if (!duplicateFound)
				{
					newEdges.Add(edgeFrom);
					newEdges.Add(edgeTo);
				}

				// Closing edge from the third corner back to the first.
				edgeFrom = collIndices[i + 2];
				edgeTo = collIndices[i];
				duplicateFound = false;
				for (int e = 0; e < newEdges.Count; e += 2)
				{
					if ((newEdges[e] == edgeFrom && newEdges[e + 1] == edgeTo) ||
						(newEdges[e] == edgeTo && newEdges[e + 1] == edgeFrom))
					{
						duplicateFound = true;
						break;
					}
				}
				if (!duplicateFound)
				{
					newEdges.Add(edgeFrom);
					newEdges.Add(edgeTo);
				}
			}

			collEdges = newEdges.ToArray();
		}
	}

	public enum BasicPrimitive
	{
		NONE = 0,
		TETRAHEDRON,
		PRISM,
		PYRAMID,
		CUBE,
		TALL_TETRAHEDRON,
		TOMAHAWK,
		TALL_WEDGE,
		TALL_PYRAMID,
		OCTAHEDRON,
		SMALL_DRUM,
		TALL_DRUM,
		TALL_OCTOHEDRON,
		RAMP,
		THORN,
		HEX_ANTIPRISM,
		TRI_DIPYRAMID,
		TALL_TRI_DIPYRAMID,
		HYBRID_TRI_DIPYRAMID,
		CUBOCTAHEDRON,
		HYBRID_OCTAHEDRON,
		TALL_HEX_ANTIPRISM,
		PENT_BIPYRAMID,
		TALL_PENT_BIPYRAMID,
		SQUARE_BICUPOLA,
		SQUARE_BICUPOLA_PRISM,
		TALL_HEPT_BIPYRAMID,
		TALL_OCT_BIPYRAMID,
		TALL_NONA_BIPYRAMID,
		TALL_DECA_BIPYRAMID,
		TALL_HENDECA_BIPYRAMID,
		TALL_DODECA_BIPYRAMID,
		PENT_BIPYRAMID_PRISM,
		TALL_PENT_BIPYRAMID_PRISM,
		TALL_HEPT_BIPYRAMID_PRISM,
		TALL_OCT_BIPYRAMID_PRISM,
		TALL_NONA_BIPYRAMID_PRISM,
		TALL_DECA_BIPYRAMID_PRISM,
		TALL_HENDECA_BIPYRAMID_PRISM,
		TALL_DODECA_BIPYRAMID_PRISM,
		HEX_PRISM,
		PENT_BIPYRAMID_ANTIPRISM,
		TALL_PENT_BIPYRAMID_ANTIPRISM,
		TALL_HEPT_BIPYRAMID_ANTIPRISM,
		TALL_OCT_BIPYRAMID_ANTIPRISM,
		TALL_NONA_BIPYRAMID_ANTIPRISM,
		TALL_DECA_BIPYRAMID_ANTIPRISM,
		TALL_HENDECA_BIPYRAMID_ANTIPRISM,
		TALL_DODECA_BIPYRAMID_ANTIPRISM,
		TALL_DODECA_BIPYRAMID_ISOC_ANTIPRISM,
		LESLIE_HEDRON,
		BURKE_HEDRON,
		SQUARE_BICUPOLA_ANTIPRISM,
		AXEHEAD,
		TALL_HEX_BIPYRAMID,
		DOORSTOP,
		/// <summary>
		/// PRIMITIVE_COUNT is the number of entries from NONE up to DOORSTOP; the values 251 to 253
		/// sit outside that range.
		/// </summary>
		PRIMITIVE_COUNT,

		EQUILATERAL = 251,
		SQUARE = 252,
		ISOSCELES = 253
	}

	public delegate void ResetCallback();
}
