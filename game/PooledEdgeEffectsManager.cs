using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Effects along the edges of a shape, one prefab per strain level. A prefab is one unit long
/// along its forward axis and is stretched to each edge. Effects are kept by construct and shape: a
/// shape shows one level at a time, and a construct's effects are stopped together.
/// </summary>
public class PooledEdgeEffectsManager : PooledEffectsManager
{
    public PooledEdgeEffectsManager(Transform holder, int poolSize, Transform[] levelPrefabs)
    {
        poolEffectsParent = holder;
        // The prefab index is the strain level.
        if (levelPrefabs != null)
        {
            prefabs.AddRange(levelPrefabs);
        }
        SetupPool(poolSize, true);
    }

    /// <summary>
    /// Ticks the timers, then hides the effects further than drawDistance from the main camera.
    /// </summary>
    public void UpdateTimers(float drawDistance)
    {
        UpdateTimers();
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        Vector3 eye = cam.transform.position;
        foreach (PooledEffect effect in activeEffects)
        {
            bool near = (effect.xform.position - eye).sqrMagnitude <= drawDistance * drawDistance;
            foreach (Renderer r in effect.xform.GetComponentsInChildren<Renderer>(true))
            {
                r.enabled = near;
            }
        }
    }

    /// <summary>
    /// Replaces whatever the shape showed. Each edge gets one effect, though two faces share it.
    /// </summary>
    public void StartEffect(ShapeDetail sd, float timeout, int constructId, int strainLevel)
    {
        Stop(constructId, sd.indexInConstruct);
        if (strainLevel < 0 || strainLevel >= prefabs.Count || prefabs[strainLevel] == null)
        {
            return;
        }
        List<Vector3> done = new List<Vector3>();
        for (int face = 0; face < sd.GetNumFaces(); face++)
        {
            Vector3[] verts = sd.GetVertsForFace(face);
            Vector3 normal = sd.GetNormalForFace(face);
            for (int k = 0; k < verts.Length; k++)
            {
                Vector3 a = verts[k];
                Vector3 b = verts[(k + 1) % verts.Length];
                if (Seen(done, a, b))
                {
                    continue;
                }
                done.Add(a);
                done.Add(b);
                Vector3 along = b - a;
                PooledEffect effect = Spawn(strainLevel, (a + b) * 0.5f, Quaternion.LookRotation(along, normal), timeout);
                Vector3 scale = effect.xform.localScale;
                scale.z *= along.magnitude;
                effect.xform.localScale = scale;
                effect.owner = constructId;
                effect.shape = sd.indexInConstruct;
            }
        }
    }

    public void Stop(int constructId)
    {
        for (int i = activeEffects.Count - 1; i >= 0; i--)
        {
            if (activeEffects[i].owner == constructId)
            {
                Release(activeEffects[i]);
            }
        }
    }

    void Stop(int constructId, int shapeIndex)
    {
        for (int i = activeEffects.Count - 1; i >= 0; i--)
        {
            if (activeEffects[i].owner == constructId && activeEffects[i].shape == shapeIndex)
            {
                Release(activeEffects[i]);
            }
        }
    }

    static bool Seen(List<Vector3> done, Vector3 a, Vector3 b)
    {
        float eps = Tile.VectorEpsilon * Tile.VectorEpsilon;
        for (int j = 0; j < done.Count; j += 2)
        {
            if (((done[j] - a).sqrMagnitude < eps && (done[j + 1] - b).sqrMagnitude < eps) ||
                ((done[j] - b).sqrMagnitude < eps && (done[j + 1] - a).sqrMagnitude < eps))
            {
                return true;
            }
        }
        return false;
    }
}
