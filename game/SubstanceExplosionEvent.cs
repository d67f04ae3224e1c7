/*
 * Spreads one substance over the shapes around a point instead of destroying them. Go gathers
 * shape ids into two lists: shapes whose substance is replaced, and shapes whose unconnected faces
 * get a tile cover of that substance. The target construct adds all its shapes to both lists;
 * other constructs add shapes by distance. Go then plays the FX, runs the two passes a frame
 * apart, and queues each affected construct for a remesh, one per frame. The caller sets the
 * fields directly before Go runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SubstanceExplosionEvent : DestructionEvent {

    internal Construct targetConstruct;
    internal Substance.Type targetSubstance;
    internal Vector3 originOfExplosion;
    internal float radiusOfShapeExplosion;
    internal float radiusOfTileExplosion;
    internal Transform explosionVfx;
    internal string explosionSoundEvent = "substance_explosion";

    protected void GatherShapesOfConstruct( List<int> shapeIds, List<int> tileShapeIds, Construct c ) {
        if (!c) {
            return;
        }
        var shapeEnumerator = c.GetShapeDetailEnumerator();
        while (shapeEnumerator.MoveNext()) {
            ShapeDetail sd = shapeEnumerator.Current.Value;
            int id = ShapeId.Calculate(c, sd);
            shapeIds.Add(id);
            tileShapeIds.Add(id);
        }
    }

    /// <summary>
    /// A shape whose center is inside radiusOfShapeExplosion changes substance unless it is
    /// TYPE_NULL, and one inside radiusOfTileExplosion gets covers whatever its substance is. With
    /// radii 2 and 3, a non-null shape 1.5 away goes in both lists, and one 2.5 away gets only
    /// covers.
    /// </summary>
    protected void GatherShapesInsideExplosion( List<int> shapeIds, List<int> tileShapeIds, Construct c ) {
        var shapeEnumerator = c.GetShapeDetailEnumerator();
        while (shapeEnumerator.MoveNext()) {
            ShapeDetail sd = shapeEnumerator.Current.Value;
            Vector3 testPos = sd.GetCenter();
            if (sd.substance != Substance.Type.TYPE_NULL && IsInsideExplosion(testPos, 0f, radiusOfShapeExplosion)) {
                shapeIds.Add(ShapeId.Calculate(c, sd));
            }
            if (IsInsideExplosion(testPos, 0f, radiusOfTileExplosion)) { // always spawn nulls with larger factor
                tileShapeIds.Add(ShapeId.Calculate(c, sd));
            }
        }
    }

    protected virtual bool IsInsideExplosion( Vector3 pos, float smallRadius, float bigRadius) {
        Vector3 v = pos - originOfExplosion;
        float mag2 = v.sqrMagnitude;
        // The range is half-open: a distance equal to smallRadius counts, one equal to bigRadius
        // does not. Comparing squared lengths avoids a square root.
        return (mag2 >= (smallRadius * smallRadius)) && (mag2 < (bigRadius * bigRadius));
    }

    public override IEnumerator Go()
    {
        List<int> shapeIds = new List<int>();
        List<int> tileShapeIds = new List<int>();
        HashSet<Construct> constructsForReconstruction = new HashSet<Construct>();

        if (targetConstruct) {
            GatherShapesOfConstruct(shapeIds, tileShapeIds, targetConstruct);
            constructsForReconstruction.UnionWith(targetConstruct.GetTouchedConstructs());
        }

        int constructsLayerMask =
            (1 << LayerMask.NameToLayer("UGConstruct")) |
            (1 << LayerMask.NameToLayer("WorldConstructs")) |
            (1 << LayerMask.NameToLayer("Debris"));
        // One sphere query with the larger radius finds the constructs for both lists, and the
        // exact test for each shape happens afterwards in GatherShapesInsideExplosion.
        float largerRadius = Mathf.Max(radiusOfShapeExplosion, radiusOfTileExplosion);
        Collider[] constructColliders = Physics.OverlapSphere(originOfExplosion, largerRadius, constructsLayerMask);
        foreach (Collider coll in constructColliders) {
            Construct c = coll.gameObject.GetComponent<Construct>();
            if (c) {
                // The target construct's shapes were already added whole, so it is skipped by
                // index to keep them from being added twice.
                if (targetConstruct != null && c.myIndex == targetConstruct.myIndex) {
                    continue;
                }
                GatherShapesInsideExplosion(shapeIds, tileShapeIds, c);
            }
        }

        DestructionManager.TriggerFX(explosionSoundEvent, explosionVfx, originOfExplosion, Vector3.up, true);

        // Each pass waits a frame, which spreads the work over several frames.
        yield return null;
        
        // our effect should be that the shape permanently keeps this substance, since it's the defining substance overall
        foreach (int shapeId in shapeIds) {
            int constructId = ShapeId.ExtractConstructIndex(shapeId);
            Construct c = WorldConstructionBench.instance.GetWorldConstruct(constructId);
            // Ids are looked up again here, so constructs or shapes removed since they were
            // gathered are skipped.
            if (c == null ) {
                continue;
            }
            int shapeDetailId = ShapeId.ExtractIndexOfShape(shapeId);
            ShapeDetail sd = c.GetShapeDetail(shapeDetailId);
            if (sd == null) {
                continue;
            }
            sd.substance = targetSubstance;
            constructsForReconstruction.Add(c);
        }

        yield return null;
        
        // this is an effect we want to kind of disappear on the very next remesh... but not if we started this process from a table already on the worldConstructBench list
        foreach (int shapeId in tileShapeIds) {
            int constructId = ShapeId.ExtractConstructIndex(shapeId);
            Construct c = WorldConstructionBench.instance.GetWorldConstruct( constructId );
            if (c == null ) {
                continue;
            }
            int shapeDetailId = ShapeId.ExtractIndexOfShape(shapeId);
            ShapeDetail sd = c.GetShapeDetail(shapeDetailId);
            if (sd == null) {
                continue;
            }
            for (int face = 0; face < sd.GetNumFaces(); face++) {
                // Covers are added only to unconnected faces and without an immediate remesh; the
                // construct is added to the set queued for remeshing at the end.
                if ( !sd.IsConnected(face) ) {
                    sd.AddTileCoverNoRemesh(face, targetSubstance, c); // implicitly mineable
                }
            }
            constructsForReconstruction.Add(c);
        }

        yield return null;

        // Because this is a set, a construct touched by both passes is queued only once.
        foreach (Construct c in constructsForReconstruction) {
            WorldConstructionBench.instance.AddConstructToRemesh(c);
            yield return null;
        }
    }
}
