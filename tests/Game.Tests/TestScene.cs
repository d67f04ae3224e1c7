using System.Reflection;
using UnityEngine;

namespace Game.Tests
{
    // Scene pieces the engine tests share.
    static class TestScene
    {
        // A tile prefab: the game's slab mesh, the material given (a new one if none), and a magnet
        // ball on each corner in Tile.Awake's order (the isosceles also half way up each long side).
        public static Transform TilePrefab(PrimManager pm, Tile.TYPE type, bool withCollider, Material mat = null)
        {
            GameObject go = new GameObject("Tile " + type);
            EngineLoop.MakePrefab(go);
            PrimManager.MeshInfo info = pm.GetTileMeshInfo(type);
            Mesh mesh = new Mesh { vertices = info.vertices, normals = info.normals, uv = info.uvs, triangles = info.indices };
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            go.AddComponent<MeshRenderer>().sharedMaterial = mat = mat ?? new Material(Shader.Find("Diffuse"));
            if (withCollider) go.AddComponent<MeshCollider>().sharedMesh = mesh;
            Tile tile = go.AddComponent<Tile>();
            tile.tileType = type;
            tile.baseMat = mat;
            Vector3 i0 = Tile.isoscelesPoint0, i1 = Tile.isoscelesPoint1, i2 = Tile.isoscelesPoint2;
            Vector3[] corners = type == Tile.TYPE.SQUARE ? new[] { Tile.squarePoint0, Tile.squarePoint1, Tile.squarePoint2, Tile.squarePoint3 }
                : type == Tile.TYPE.ISOSCELES ? new[] { i0, i1, (i1 + i2) / 2, i2, (i2 + i0) / 2 }
                : new[] { Tile.equilateralPoint0, Tile.equilateralPoint1, Tile.equilateralPoint2 };
            for (int i = 0; i < corners.Length; i++)
            {
                GameObject ball = new GameObject("Ball " + i);
                ball.transform.parent = go.transform;
                ball.transform.localPosition = corners[i];
                ball.AddComponent<MagnetBall>().order = i;
            }
            return go.transform;
        }

        // PrimManager's private prefab fields set + "Equilateral", "Isosceles", "Square" for each set
        // ("workbench", "cover", "substance1"...), each a new prefab.
        public static void SetTilePrefabs(PrimManager pm, bool withCollider, Material mat, params string[] sets)
        {
            foreach (string set in sets)
                foreach (Tile.TYPE t in new[] { Tile.TYPE.EQUILATERAL, Tile.TYPE.ISOSCELES, Tile.TYPE.SQUARE })
                    typeof(PrimManager).GetField(set + t.ToString()[0] + t.ToString().Substring(1).ToLower(), BindingFlags.NonPublic | BindingFlags.Instance)
                        .SetValue(pm, TilePrefab(pm, t, withCollider, mat));
        }

        // A blank build data, as Resources gives it to GeneratedBuildData.instance.
        public static GeneratedBuildData RegisterBuild()
        {
            GeneratedBuildData build = ScriptableObject.CreateInstance<GeneratedBuildData>();
            Resources.Register("GeneratedBuildData", build);
            return build;
        }
    }
}
