using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps a pool of ready instances for each effect prefab. A spawned effect stays out for its time
/// and then goes back, hidden, under poolEffectsParent. A pool that may grow makes another instance
/// when all of its own are out; one that may not takes back its oldest effect instead.
/// </summary>
[Serializable]
public class PooledEffectsManager
{
    // How long an effect stays out when its prefab has no clip or particles to time it by.
    const float defaultEffectTime = 2.0f;

    protected class PooledEffect
    {
        public Transform xform;
        public int prefabIndex;
        public float timeLeft;
        // Who started it, for managers that stop effects by owner.
        public int owner = -1;
        public int shape = -1;
    }

    protected Transform poolEffectsParent;
    // Indexed by prefab index; an entry may be null where there is no effect.
    protected List<Transform> prefabs = new List<Transform>();
    protected List<PooledEffect> activeEffects = new List<PooledEffect>();

    List<List<Transform>> freeInstances = new List<List<Transform>>();
    List<float> effectTimes = new List<float>();
    int poolSize;
    bool canGrow = true;

    /// <summary>
    /// Asks getPrefab for the effect of every substance. Substances sharing a prefab share its
    /// index, and a substance without one gets no key in lookup.
    /// </summary>
    protected void PopulateFromSubstances(ref Dictionary<int, int> lookup, Func<Substance.Type, Transform> getPrefab)
    {
        for (int s = 0; s < (int)Substance.Type.COUNT; s++)
        {
            Transform prefab = getPrefab((Substance.Type)s);
            if (prefab == null)
            {
                continue;
            }
            int index = prefabs.IndexOf(prefab);
            if (index < 0)
            {
                index = prefabs.Count;
                prefabs.Add(prefab);
            }
            lookup[s] = index;
        }
    }

    /// <summary>
    /// Makes size hidden instances of every prefab known so far.
    /// </summary>
    protected void SetupPool(int size, bool canGrow)
    {
        poolSize = size;
        this.canGrow = canGrow;
        EnsureLists();
        for (int i = 0; i < prefabs.Count; i++)
        {
            if (prefabs[i] == null)
            {
                continue;
            }
            while (InstanceCount(i) < size)
            {
                freeInstances[i].Add(MakeInstance(i));
            }
        }
    }

    /// <summary>
    /// Places an effect at point, its up along normal and its forward along direction flattened
    /// onto the ground, with its tint's alpha set to alpha.
    /// </summary>
    protected Transform SpawnFX(int prefabIndex, Vector3 point, Vector3 direction, Vector3 normal, float alpha)
    {
        Vector3 forward = Util.ProjectOntoPlane(direction, normal);
        Quaternion rotation;
        if (forward.sqrMagnitude > 0.000001f)
        {
            rotation = Quaternion.LookRotation(forward, normal);
        }
        else
        {
            rotation = Quaternion.FromToRotation(Vector3.up, normal);
        }
        PooledEffect effect = Spawn(prefabIndex, point, rotation, EffectTime(prefabIndex));
        foreach (Renderer r in effect.xform.GetComponentsInChildren<Renderer>(true))
        {
            Material m = r.material;
            Color c = m.GetColor("_TintColor");
            c.a = alpha;
            m.SetColor("_TintColor", c);
        }
        return effect.xform;
    }

    public virtual void UpdateTimers()
    {
        for (int i = activeEffects.Count - 1; i >= 0; i--)
        {
            PooledEffect effect = activeEffects[i];
            // Left on an object that has since been destroyed with it.
            if (effect.xform == null)
            {
                activeEffects.RemoveAt(i);
                continue;
            }
            effect.timeLeft -= Time.deltaTime;
            if (effect.timeLeft <= 0)
            {
                Release(effect);
            }
        }
    }

    /// <summary>
    /// Takes an instance of the prefab out of its pool and restarts its animations. Null when the
    /// prefab index has no prefab.
    /// </summary>
    protected PooledEffect Spawn(int prefabIndex, Vector3 position, Quaternion rotation, float time)
    {
        if (prefabIndex < 0 || prefabIndex >= prefabs.Count || prefabs[prefabIndex] == null)
        {
            return null;
        }
        EnsureLists();
        Transform t = null;
        List<Transform> free = freeInstances[prefabIndex];
        while (t == null && free.Count > 0)
        {
            t = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }
        if (t == null && !canGrow && InstanceCount(prefabIndex) >= poolSize)
        {
            PooledEffect oldest = activeEffects.Find(e => e.prefabIndex == prefabIndex);
            if (oldest != null)
            {
                activeEffects.Remove(oldest);
                t = oldest.xform;
            }
        }
        if (t == null)
        {
            t = MakeInstance(prefabIndex);
        }
        t.parent = poolEffectsParent;
        t.position = position;
        t.rotation = rotation;
        t.localScale = prefabs[prefabIndex].localScale;
        t.gameObject.SetActive(true);
        foreach (Renderer r in t.GetComponentsInChildren<Renderer>(true))
        {
            r.enabled = true;
        }
        foreach (Animation a in t.GetComponentsInChildren<Animation>(true))
        {
            a.enabled = true;
            a.Stop();
            a.Play();
        }
        PooledEffect effect = new PooledEffect();
        effect.xform = t;
        effect.prefabIndex = prefabIndex;
        effect.timeLeft = time;
        activeEffects.Add(effect);
        return effect;
    }

    protected void Release(PooledEffect effect)
    {
        activeEffects.Remove(effect);
        if (effect.xform == null)
        {
            return;
        }
        effect.xform.parent = poolEffectsParent;
        effect.xform.gameObject.SetActive(false);
        freeInstances[effect.prefabIndex].Add(effect.xform);
    }

    protected void ReleaseAll()
    {
        for (int i = activeEffects.Count - 1; i >= 0; i--)
        {
            Release(activeEffects[i]);
        }
    }

    Transform MakeInstance(int prefabIndex)
    {
        Transform t = (Transform)UnityEngine.Object.Instantiate(prefabs[prefabIndex]);
        t.name = prefabs[prefabIndex].name;
        t.parent = poolEffectsParent;
        t.gameObject.SetActive(false);
        return t;
    }

    int InstanceCount(int prefabIndex)
    {
        int count = freeInstances[prefabIndex].Count;
        foreach (PooledEffect effect in activeEffects)
        {
            if (effect.prefabIndex == prefabIndex)
            {
                count++;
            }
        }
        return count;
    }

    void EnsureLists()
    {
        while (freeInstances.Count < prefabs.Count)
        {
            freeInstances.Add(new List<Transform>());
        }
    }

    /// <summary>
    /// The longest clip or particle lifetime of the prefab.
    /// </summary>
    float EffectTime(int prefabIndex)
    {
        while (effectTimes.Count < prefabs.Count)
        {
            effectTimes.Add(-1);
        }
        if (effectTimes[prefabIndex] < 0)
        {
            float time = 0;
            Transform prefab = prefabs[prefabIndex];
            foreach (Animation a in prefab.GetComponentsInChildren<Animation>(true))
            {
                foreach (AnimationState state in a)
                {
                    time = Mathf.Max(time, state.length);
                }
            }
            foreach (ParticleSystem p in prefab.GetComponentsInChildren<ParticleSystem>(true))
            {
                time = Mathf.Max(time, p.startLifetime);
            }
            effectTimes[prefabIndex] = time > 0 ? time : defaultEffectTime;
        }
        return effectTimes[prefabIndex];
    }
}
