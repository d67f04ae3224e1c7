using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tile-shaped effects laid over shape faces and cover tiles, one prefab per tile type. A prefab is
/// built in a tile's own space, so an effect takes the pose a tile would have on that face. A null
/// prefab leaves faces of that type without an effect.
/// </summary>
public class PooledTileEffectsManager : PooledEffectsManager
{
    public PooledTileEffectsManager(Transform holder, int poolSize, Transform equilateral, Transform isosceles, Transform square, bool canGrow)
    {
        poolEffectsParent = holder;
        // The prefab index is the tile type.
        prefabs.Add(equilateral);
        prefabs.Add(isosceles);
        prefabs.Add(square);
        SetupPool(poolSize, canGrow);
    }

    /// <summary>
    /// One effect on every face of the shape that has one for its type.
    /// </summary>
    public List<Transform> StartEffect(ShapeDetail sd, float timeout)
    {
        List<Transform> started = new List<Transform>();
        for (int face = 0; face < sd.GetNumFaces(); face++)
        {
            Transform t = StartEffect(sd, face, timeout);
            if (t != null)
            {
                started.Add(t);
            }
        }
        return started;
    }

    public List<Transform> StartEffect(TileCoverDetail td, float timeout)
    {
        List<Transform> started = new List<Transform>();
        PooledEffect effect = Spawn((int)td.type, td.position, td.rotation, timeout);
        if (effect != null)
        {
            started.Add(effect.xform);
        }
        return started;
    }

    /// <summary>
    /// The tile's base edge goes along the face's shortest edge, its apex side towards the face's
    /// middle, and its centre on the face's centre.
    /// </summary>
    public Transform StartEffect(ShapeDetail sd, int faceIndex, float timeout)
    {
        Tile.TYPE type = sd.GetTypeOfFace(faceIndex);
        Vector3[] verts = sd.GetVertsForFace(faceIndex);
        Vector3 center = Shape.PolygonCenter(verts);
        int baseEdge = 0;
        for (int k = 1; k < verts.Length; k++)
        {
            if ((verts[(k + 1) % verts.Length] - verts[k]).sqrMagnitude < (verts[(baseEdge + 1) % verts.Length] - verts[baseEdge]).sqrMagnitude)
            {
                baseEdge = k;
            }
        }
        Vector3 a = verts[baseEdge];
        Vector3 b = verts[(baseEdge + 1) % verts.Length];
        Vector3 right = (a - b).normalized;
        Vector3 inward = center - (a + b) * 0.5f;
        Vector3 across = (inward - right * Vector3.Dot(inward, right)).normalized;
        Quaternion rotation = Quaternion.LookRotation(Vector3.Cross(right, across), across);
        Vector3 position = center - rotation * TileCenter(type);
        PooledEffect effect = Spawn((int)type, position, rotation, timeout);
        return effect != null ? effect.xform : null;
    }

    public void StopAll()
    {
        ReleaseAll();
    }

    /// <summary>
    /// Holds every clip of the effects now out at this time.
    /// </summary>
    public void SetAnimationTime(float time)
    {
        foreach (PooledEffect effect in activeEffects)
        {
            if (effect.xform == null)
            {
                continue;
            }
            foreach (Animation a in effect.xform.GetComponentsInChildren<Animation>(true))
            {
                foreach (AnimationState state in a)
                {
                    state.time = time;
                }
            }
        }
    }

    static Vector3 TileCenter(Tile.TYPE type)
    {
        switch (type)
        {
            case Tile.TYPE.EQUILATERAL:
                return Tile.equilateralCenter;
            case Tile.TYPE.ISOSCELES:
                return Tile.isoscelesCenter;
        }
        return Tile.squareCenter;
    }
}
