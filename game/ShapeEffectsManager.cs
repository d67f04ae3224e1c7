/*
 * Owns pooled visual effects for shapes and tile covers: breaking, mining, selection and strain.
 * On Start it builds a hierarchy of holder GameObjects and creates one PooledTileEffectsManager
 * each for break, mining and selection, one per strain level, and a PooledEdgeEffectsManager for
 * strain edges. Update advances every pool's timers, and strain edges also receive a draw
 * distance. Callers reach the manager through the static instance and ask it to start, retint or
 * stop effects. Strain effects are keyed by construct id so they can be cleared per construct, and
 * the other pools are stopped as a whole.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShapeEffectsManager : MonoBehaviour
{
    public ShapeEffectsManager()
    {
    }
    /// <summary>
    /// Resolves through Singleton&lt;ShapeEffectsManager&gt; rather than a field held here.
    /// </summary>
    public static ShapeEffectsManager instance { get { return Singleton<ShapeEffectsManager>.instance; } }

    [SerializeField]
    private Transform breakEffectPrefab;

    // Shape-specific references for break effects
    [SerializeField]
    private Transform breakEffectEquilateral;
    [SerializeField]
    private Transform breakEffectIsosceles;
    [SerializeField]
    private Transform breakEffectSquare;
    /// <summary>
    /// The initial pool sizes are read only once, when Start creates the managers.
    /// </summary>
    [SerializeField]
    private int initialBreakEffectPoolSize = 10;

    // Shape-specific references for mining effects
    [SerializeField]
    private Transform miningEffectEquilateral;
    [SerializeField]
    private Transform miningEffectIsosceles;
    [SerializeField]
    private Transform miningEffectSquare;
    [SerializeField]
    private int initialMiningEffectPoolSize = 10;

    /// <summary>
    /// Has no initializer, so it is 0 unless set in the Inspector. It and brokenMiningTime are the
    /// two ends MineEffectSetPercentage blends between.
    /// </summary>
    [SerializeField]
    private float unbrokenMiningTime;
    [SerializeField]
    private float brokenMiningTime = 0.25f;

    // Shape-specific references for selection effects
    [SerializeField]
    private Transform selectionEffectEquilateral;
    [SerializeField]
    private Transform selectionEffectIsosceles;
    [SerializeField]
    private Transform selectionEffectSquare;
    [SerializeField]
    private Color selectionValidColor;
    [SerializeField]
    private Color selectionNotReadyColor;
    [SerializeField]
    private Color selectionInvalidColor;
    [SerializeField]
    private int initialSelectionEffectPoolSize = 3;

    // Shape-specific references for strain effects
    internal const int StrainTypeCount = 4;
    /// <summary>
    /// Start reads indices 0 to 3 of all three strain arrays, so Inspector-assigned arrays must
    /// keep at least four entries.
    /// </summary>
    [SerializeField]
    private Transform[] strainEffectEquilateral = new Transform[StrainTypeCount];
    [SerializeField]
    private Transform[] strainEffectIsosceles = new Transform[StrainTypeCount];
    [SerializeField]
    private Transform[] strainEffectSquare = new Transform[StrainTypeCount];
    [SerializeField]
    private Transform[] strainEffectsPrefabs;
    [SerializeField]
    private int initialStrainEffectPoolSize = 20;

    /// <summary>
    /// Passed to the strain edge manager every frame in Update.
    /// </summary>
    [SerializeField]
    private float strainDrawDistance = 25f;

    // PooledEffectsManagers for each type of effect
    private PooledTileEffectsManager breakEffects;
    private PooledTileEffectsManager miningEffects;
    private PooledTileEffectsManager selectionEffects;
    private PooledTileEffectsManager[] strainEffects;
    private PooledEdgeEffectsManager strainEdgeEffects;

    // Percent strained to switch visual state at
    internal float fractureStrainLevelLow = 0.4f;
    internal float fractureStrainLevelMedium = 0.6f;
    internal float fractureStrainLevelSevere = 0.8f;

    /// <summary>
    /// The members are in ascending severity. Their int values 0 to 3 are passed to the edge
    /// manager as the strain level.
    /// </summary>
    public enum StrainType
    {
        LOW,
        MEDIUM,
        SEVERE,
        CATASTROPHIC,
        COUNT
    };

    void Start()
    {
        // The created holder objects act as parents that group the pooled instances, so every
        // pool, strain pools included, hangs under one root.
        GameObject poolHolder = new GameObject("Shape Effects Pool");

        Transform breakEffectPoolHolder = new GameObject("Break Effects").transform;
        breakEffectPoolHolder.parent = poolHolder.transform;

        Transform miningEffectPoolHolder = new GameObject("Mining Effects").transform;
        miningEffectPoolHolder.parent = poolHolder.transform;

        Transform selectionEffectPoolHolder = new GameObject("Selection Effects").transform;
        selectionEffectPoolHolder.parent = poolHolder.transform;

        Transform strainEffectsPoolHolder = new GameObject("Strain Effects").transform;
        strainEffectsPoolHolder.parent = poolHolder.transform;

        breakEffects = new PooledTileEffectsManager(
            breakEffectPoolHolder,
            initialBreakEffectPoolSize,
            breakEffectEquilateral,
            breakEffectIsosceles,
            breakEffectSquare,
            true
        );

        miningEffects = new PooledTileEffectsManager(
            miningEffectPoolHolder,
            initialMiningEffectPoolSize,
            miningEffectEquilateral,
            miningEffectIsosceles,
            miningEffectSquare,
            true
        );

        selectionEffects = new PooledTileEffectsManager(
            selectionEffectPoolHolder,
            initialSelectionEffectPoolSize,
            selectionEffectEquilateral,
            selectionEffectIsosceles,
            selectionEffectSquare,
            true
        );

        // Creates one tile pool per strain level, using that level's three prefabs. All four share
        // strainEffectsPoolHolder, as does the edge pool below.
        strainEffects = new PooledTileEffectsManager[StrainTypeCount];
        for (int i = 0; i < StrainTypeCount; ++i)
        {
            strainEffects[i] = new PooledTileEffectsManager(
                strainEffectsPoolHolder,
                initialStrainEffectPoolSize,
                strainEffectEquilateral[i],
                strainEffectIsosceles[i],
                strainEffectSquare[i],
                false
            );
        }

        strainEdgeEffects = new PooledEdgeEffectsManager(
            strainEffectsPoolHolder,
            initialStrainEffectPoolSize,
            strainEffectsPrefabs
        );
    }

    void Update()
    {
        // Every manager is created in Start, and breakEffects is checked as the marker that Start
        // has already run.
        if (breakEffects == null)
            return;

        breakEffects.UpdateTimers();
        miningEffects.UpdateTimers();
        selectionEffects.UpdateTimers();
        for (int i = 0; i < StrainTypeCount; ++i)
            strainEffects[i].UpdateTimers();
        strainEdgeEffects.UpdateTimers(strainDrawDistance);
    }

    /// <summary>
    /// Reverse of GetStrainLevelFromPercent: returns a level's threshold. CATASTROPHIC is fixed at
    /// 1.0, and COUNT or any unlisted value gives 0.
    /// </summary>
    internal float GetStrainPercent(StrainType strainType)
    {
        float strainPercent = 0;
        switch (strainType)
        {
            case StrainType.LOW:
                strainPercent = fractureStrainLevelLow;
                break;
            case StrainType.MEDIUM:
                strainPercent = fractureStrainLevelMedium;
                break;
            case StrainType.SEVERE:
                strainPercent = fractureStrainLevelSevere;
                break;
            case StrainType.CATASTROPHIC:
                strainPercent = 1.0f;
                break;
        }

        return strainPercent;
    }

    /// <summary>
    /// Checks from the highest threshold downward, so the first match is the strongest level
    /// reached. With the defaults, 0.7 fails 1.0 and 0.8 but passes 0.6, giving MEDIUM.
    /// fractureStrainLevelLow is never compared, so any value below the medium threshold, including
    /// negatives, returns LOW.
    /// </summary>
    internal StrainType GetStrainLevelFromPercent(float percentStressed)
    {
        if (percentStressed >= 1.0f)
            return StrainType.CATASTROPHIC;
        if (percentStressed >= fractureStrainLevelSevere)
            return StrainType.SEVERE;
        if (percentStressed >= fractureStrainLevelMedium)
            return StrainType.MEDIUM;
        return StrainType.LOW;
    }

    /// <summary>
    /// Break visuals are drawn through the strain edge pool at the CATASTROPHIC level, keyed by
    /// construct id, so StrainEffectClear for that id also removes them.
    /// </summary>
    internal void BreakEffect(int constructId, ShapeDetail sd, float timeout)
    {
        strainEdgeEffects.StartEffect(sd, timeout, constructId, (int)StrainType.CATASTROPHIC);
    }

    internal void MineEffectPulse(ShapeDetail sd, float timeout)
    {
        miningEffects.StartEffect(sd, timeout);
    }

    internal void MineEffectPulse(TileCoverDetail td, float timeout)
    {
        miningEffects.StartEffect(td, timeout);
    }

    internal void MineEffectStop()
    {
        miningEffects.StopAll();
    }

    /// <summary>
    /// Mathf.Lerp clamps percent to 0 to 1. For example, with unbrokenMiningTime 1 and
    /// brokenMiningTime 0.25, a percent of 0.5 gives 0.625.
    /// </summary>
    internal void MineEffectSetPercentage(float percent)
    {
        float animationTime = Mathf.Lerp(unbrokenMiningTime, brokenMiningTime, percent);
        miningEffects.SetAnimationTime(animationTime);
    }

    /// <summary>
    /// Clears all selection effects first, so only this face highlight remains, with no timeout.
    /// </summary>
    internal void Select(ShapeDetail sd, int faceIndex, bool inRange, bool readyForBuilding)
    {
        selectionEffects.StopAll();
        Transform t = selectionEffects.StartEffect(sd, faceIndex, Mathf.Infinity);

        // If readyForBuilding is false, the invalid color is kept whatever inRange is. Only when
        // it is true does inRange choose between the valid and not-ready colors.
        Color c = selectionInvalidColor;
        if (readyForBuilding)
        {
            if (inRange)
                c = selectionValidColor;
            else
                c = selectionNotReadyColor;
        }

        // Because sharedMaterial is modified, the tint applies to every renderer using that
        // material asset, not just this instance.
        t.GetComponent<MeshRenderer>().sharedMaterial.SetColor("_TintColor", c);

        // The face highlight is held static by turning off its Animation, while the whole-shape
        // selections below turn theirs on.
        t.GetComponent<Animation>().enabled = false;
    }

    /// <summary>
    /// Selects a whole shape, which may return several effect transforms, and animates each.
    /// </summary>
    internal void Select(ShapeDetail sd)
    {
        selectionEffects.StopAll();
        List<Transform> t = selectionEffects.StartEffect(sd, Mathf.Infinity);

        for (int i = 0; i < t.Count; ++i)
        {
            t[i].GetComponent<Animation>().enabled = true;
        }
    }

    internal void Select(TileCoverDetail td)
    {
        selectionEffects.StopAll();
        List<Transform> t = selectionEffects.StartEffect(td, Mathf.Infinity);

        for (int i = 0; i < t.Count; ++i)
        {
            t[i].GetComponent<Animation>().enabled = true;
        }
    }

    /// <summary>
    /// Highlights every shape of the construct. The anchor shape, matched by indexInConstruct, is
    /// tinted magenta and left static, and all other shapes are tinted grey and animated.
    /// </summary>
    internal void Select(Construct c)
    {
        selectionEffects.StopAll();
        Dictionary<int, ShapeDetail>.Enumerator sd = c.GetShapeDetailEnumerator();
        while (sd.MoveNext())
        {
            if (sd.Current.Value.indexInConstruct == c.anchorShapeIndex)
            {
                List<Transform> t = selectionEffects.StartEffect(sd.Current.Value, Mathf.Infinity);
                foreach (Transform temp in t)
                {
                    temp.GetComponent<MeshRenderer>().sharedMaterial.SetColor("_TintColor", Color.magenta);
                    temp.GetComponent<Animation>().enabled = false;
                }
            }
            else
            {
                List<Transform> t = selectionEffects.StartEffect(sd.Current.Value, Mathf.Infinity);
                foreach (Transform temp in t)
                {
                    temp.GetComponent<MeshRenderer>().sharedMaterial.SetColor("_TintColor", Color.grey);
                    temp.GetComponent<Animation>().enabled = true;
                }
            }
        }
    }

    internal void Select(Cluster cluster)
    {
        selectionEffects.StopAll();

        for (int i = 0; i < cluster.GetNumConstructs(); ++i)
        {
            Construct c = cluster.GetConstruct(i);
            Dictionary<int, ShapeDetail>.Enumerator sd = c.GetShapeDetailEnumerator();
            while (sd.MoveNext())
            {
                // The anchor needs both the shape index and the construct index to match, since
                // shape indices repeat across the cluster's constructs.
                if (sd.Current.Value.indexInConstruct == cluster.anchorShapeIndex && c.myIndex == cluster.anchorConstructIndex)
                {
                    List<Transform> t = selectionEffects.StartEffect(sd.Current.Value, Mathf.Infinity);
                    foreach (Transform temp in t)
                    {
                        temp.GetComponent<MeshRenderer>().sharedMaterial.SetColor("_TintColor", Color.magenta);
                        temp.GetComponent<Animation>().enabled = false;
                    }
                }
                else
                {
                    List<Transform> t = selectionEffects.StartEffect(sd.Current.Value, Mathf.Infinity);
                    foreach (Transform temp in t)
                    {
                        temp.GetComponent<MeshRenderer>().sharedMaterial.SetColor("_TintColor", Color.grey);
                        temp.GetComponent<Animation>().enabled = true;
                    }
                }
            }
        }
    }

    internal void SelectOff()
    {
        selectionEffects.StopAll();
    }

    /// <summary>
    /// This overload never times out, so the effect stays until StrainEffectClear is called for the
    /// same construct id.
    /// </summary>
    internal void StrainEffect(int constructId, ShapeDetail sd, StrainType strain)
    {
        strainEdgeEffects.StartEffect(sd, Mathf.Infinity, constructId, (int)strain);
    }

    internal void StrainEffect(int constructId, ShapeDetail sd, StrainType strain, float timeout)
    {
        strainEdgeEffects.StartEffect(sd, timeout, constructId, (int)strain);
    }

    /// <summary>
    /// Stops only the edge effects stored under this construct id, which includes any BreakEffect
    /// drawn for it.
    /// </summary>
    internal void StrainEffectClear(int constructId)
    {
        strainEdgeEffects.Stop(constructId);
    }
}
