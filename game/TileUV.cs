using UnityEngine;

// Lays a tile face into its substance's cell of the texture atlas. The atlas is cellsPerRow by
// cellsPerRow cells; offset is the lower left corner of the cell in UV space (Substance.GetUVOffset).
// Each face keeps its true proportions inside the cell, its first corner on the right of the base
// edge and its second on the left, as the tile's corners lie in its own frame.
public static class TileUV {
	public const int cellsPerRow = 8;
	public const float cellSize = 1f / cellsPerRow;

	// Per index of the face, in the order the tile mesh writes them: one triangle for a triangle,
	// two (0,1,3)(3,1,2 of the corners) for a square, a fan of three for a pentagon.
	static readonly Vector2[] equilateralLayout = {
		new Vector2(1f, 0f), new Vector2(0f, 0f), new Vector2(0.5f, 0.8660254f)
	};
	static readonly Vector2[] isoscelesLayout = {
		new Vector2(0.5f + 0.5f / 1.93649167f, 0f), new Vector2(0.5f - 0.5f / 1.93649167f, 0f), new Vector2(0.5f, 1f)
	};
	static readonly Vector2[] squareLayout = {
		new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 0f),
		new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f)
	};
	static Vector2[] pentagonLayout;

	public static void SetUV_Tile(Vector2[] uvs, int[] tris, int startIndex, Tile.TYPE face, bool invert, Vector2 offset) {
		Vector2[] layout = GetLayout(face);
		for (int i = 0; i < layout.Length; i++) {
			Vector2 c = layout[i];
			// Inverted substances sit upside down in their cell.
			if (invert) {
				c.y = 1f - c.y;
			}
			uvs[tris[startIndex + i]] = offset + c * cellSize;
		}
	}

	static Vector2[] GetLayout(Tile.TYPE face) {
		switch (face) {
			case Tile.TYPE.EQUILATERAL:
				return equilateralLayout;
			case Tile.TYPE.ISOSCELES:
				return isoscelesLayout;
			case Tile.TYPE.SQUARE:
				return squareLayout;
			default:
				if (pentagonLayout == null) {
					pentagonLayout = MakePentagonLayout();
				}
				return pentagonLayout;
		}
	}

	// A regular pentagon standing on its base edge, scaled so its width (a diagonal) fills the cell.
	static Vector2[] MakePentagonLayout() {
		Vector3[] corners = PrimManager.MeshInfo.PentagonCorners();
		float width = 0f;
		for (int i = 0; i < corners.Length; i++) {
			width = Mathf.Max(width, 2f * Mathf.Abs(corners[i].x));
		}
		Vector2[] c = new Vector2[corners.Length];
		for (int i = 0; i < corners.Length; i++) {
			c[i] = new Vector2(corners[i].x / width + 0.5f, corners[i].y / width);
		}
		return new Vector2[] {
			c[0], c[1], c[2],
			c[0], c[2], c[3],
			c[0], c[3], c[4]
		};
	}
}
