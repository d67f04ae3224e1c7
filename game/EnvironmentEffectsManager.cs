using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Footsteps appear on every substance that has one. A footprint trail carries on, fading, onto
/// substances without prints until its timer runs out.
/// </summary>
[Serializable]
class FootstepManager : PooledEffectsManager {

    /// <summary>
    /// Keyed by (int)substance; a missing key means that substance has no such effect.
    /// </summary>
    Dictionary<int, int> footstepLookup = new Dictionary<int, int>();
    Dictionary<int, int> footprintLookup = new Dictionary<int, int>();

    internal Substance.Type currentFootprintType = 0; // must be set to a valid substange type before usage in timer stuff below

    float footprintTime = 0, footprintTimer = 0, lastFootprintTime = 0;

    // this constant is subtraced from the footprint timer in addition to the actual time passed
    // we move 3m per second, sampling footsteps in Update (so just under every frame).
    // FPS is to be expected to be at least 30FPS, we'll subtract that in addition to the frame time,
    // to make footprints disappear faster the faster the hero moves. This way low FPS doesn't make
    // footprints slower to decay because the fewer frames per meter traveled

    const float footprintMovePenalty = 1f;

    public FootstepManager( Transform parentXform, int initialPoolSize ) {
        poolEffectsParent = parentXform;
        PopulateFromSubstances(ref footstepLookup     ,(substance) => Substance.GetFootstepFXPrefab (substance));
        PopulateFromSubstances(ref footprintLookup   , (substance) => Substance.GetFootprintFXPrefab(substance));
        SetupPool(initialPoolSize, true);
    }

    bool HaveFootstep( Substance.Type substance ) {
        return footstepLookup.ContainsKey((int)substance);
    }

    bool HaveFootprint( Substance.Type substance ) {
        return footprintLookup.ContainsKey((int)substance);
    }

    // Spawn a single footprint FX and set the hero's current rendering substance
    public void FootfallFX( WorldSampleInfo worldInfo, Entity entity ) {
        if (HaveFootprint(worldInfo.substance)) {
            currentFootprintType = worldInfo.substance;
            // Stepping onto a footprint substance resets both timers to that substance's full
            // footprint time.
            footprintTime = footprintTimer = Substance.GetFootprintTime(worldInfo.substance);
            lastFootprintTime = Time.time;
        } else if (footprintTimer > 0 && HaveFootprint(currentFootprintType)) {
            // for stuff with a duration of effect, the durations run concurrently instead of in series
            float dt = Time.time - lastFootprintTime;
            lastFootprintTime = Time.time;
            // Each step off costs the real elapsed time plus 1. With footprint time 5 and steps
            // 0.5 s apart, the timer falls to 3.5, 2 and 0.5, giving prints at alpha 0.7, 0.4 and
            // 0.1, and none once it falls to zero or below.
            footprintTimer -= (dt + footprintMovePenalty);
            if (footprintTimer > 0) {
                int footprintFXIndex = footprintLookup[(int)currentFootprintType];
                // The print faces the movement direction flattened onto the ground plane.
                Transform pooled = SpawnFX(footprintFXIndex, worldInfo.point, Util.ProjectOntoPlane( entity.move, worldInfo.normal ).normalized, worldInfo.normal, footprintTimer / footprintTime);
                // Parented to the ground object so the print moves with it.
                pooled.parent = worldInfo.gameObject.transform;
            }
        }

        if (HaveFootstep(worldInfo.substance)) {
            int footstepFXIndex = footstepLookup[(int)worldInfo.substance];
            SpawnFX(footstepFXIndex, worldInfo.point, entity.move, worldInfo.normal, 1f);
        }
    }

    public override void UpdateTimers() {
        base.UpdateTimers();
    }
}

[Serializable]
class BounceFXManager : PooledEffectsManager {

    Dictionary<int, int> bounceFXLookup = new Dictionary<int, int>();

    public BounceFXManager(Transform parentXform, int initialPoolSize) {
        poolEffectsParent = parentXform;
        PopulateFromSubstances(ref bounceFXLookup, (substance) => Substance.GetBounceFXPrefab(substance));
        SetupPool(initialPoolSize, true);
    }

    public void SpawnBounceFX( WorldSampleInfo worldInfo ) {
        if(bounceFXLookup.ContainsKey((int)worldInfo.substance)) {
            int bounceFXIndex = bounceFXLookup[(int)worldInfo.substance];
            // Bounce effects always use world up as their direction, whatever the movement.
            SpawnFX(bounceFXIndex, worldInfo.point, Vector3.up, worldInfo.normal, 1f );
        }
    }
}

class SlideFXManager : PooledEffectsManager {

    Dictionary<int, int> slideFXLookup = new Dictionary<int, int>();

    public SlideFXManager(Transform parentXform, int initialPoolSize) {
        poolEffectsParent = parentXform;
        PopulateFromSubstances(ref slideFXLookup, (substance) => Substance.GetSlideFXPrefab(substance));
        SetupPool(initialPoolSize, true);
    }

    public void SpawnSlideFX( WorldSampleInfo worldInfo, Vector3 direction, float alpha ) {
        if (slideFXLookup.ContainsKey((int)worldInfo.substance)) {
            int slideFXIndex = slideFXLookup[(int)worldInfo.substance];
            // The slide direction is flattened onto the ground but not normalized; alpha is passed
            // through unchanged.
            SpawnFX(slideFXIndex, worldInfo.point, Util.ProjectOntoPlane(direction, worldInfo.normal), worldInfo.normal, alpha );
        }
    }
}

public class EnvironmentEffectsManager : MonoBehaviour {

    // Singleton instance
    public static EnvironmentEffectsManager instance { 
        get { 
            return Singleton<EnvironmentEffectsManager>.instance;
        }
    }

    /// <summary>
    /// Pool sizes are the starting counts handed to SetupPool for each manager.
    /// </summary>
    const int footstepPoolSize = 6; // spawned once per frame, but seems to be enough
    const int bounceFXPoolSize = 4;
    const int slideFXPoolSize = 4;

    internal FootstepManager Footsteps; 
    internal BounceFXManager BounceFX;
    internal SlideFXManager SlideFX;
    bool bHaveSubstanceFX = false;

    GameObject parentObject;
    void Awake() {
        parentObject = new GameObject("Environment Effects Pool");
    }

    void Update() {
        // this waits for substances to be defined in the asset bundle, not in Awake()
        if (!bHaveSubstanceFX && Substance.instance.initialized) {
            Transform footstepTransform = new GameObject( "Footsteps" ).transform;
            Transform bounceTransform = new GameObject( "BounceFX" ).transform;
            Transform slideTransform = new GameObject("SlideFX").transform;
            footstepTransform.parent = parentObject.transform;
            bounceTransform.parent = parentObject.transform;
            slideTransform.parent = parentObject.transform;
            Footsteps = new FootstepManager( footstepTransform, footstepPoolSize );
            BounceFX = new BounceFXManager( bounceTransform, bounceFXPoolSize );
            SlideFX = new SlideFXManager( slideTransform, slideFXPoolSize );
            bHaveSubstanceFX = true;
        }
        if (bHaveSubstanceFX) {
            Footsteps.UpdateTimers();
            BounceFX.UpdateTimers();
            SlideFX.UpdateTimers();
        }
    }
}
