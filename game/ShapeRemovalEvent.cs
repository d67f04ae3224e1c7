/*
 * Removes one shape from its construct without mining it, then plays the shape-removed sound and
 * the shape explosion VFX at the shape's center.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ShapeRemovalEvent : DestructionEvent {

    // The id of the target shape we're removing
    private int shapeId;

    protected readonly string shapeRemovedSoundEvent = "shape_removed";
    
    public void Init(Construct c, ShapeDetail sd) {
        // Only the packed id is kept, so Go looks up the construct and the shape again and does
        // nothing if either no longer exists.
        shapeId = ShapeId.Calculate(c, sd);
    }

    public override IEnumerator Go() {
        int constructIndex = ShapeId.ExtractConstructIndex(shapeId);
        int shapeDetailIndex = ShapeId.ExtractIndexOfShape(shapeId);
        Construct c = WorldConstructionBench.instance.GetWorldConstruct(constructIndex);
        if (c != null) {
            ShapeDetail sd = c.GetShapeDetail(shapeDetailIndex);
            if (sd != null) {
                WorldConstructionBench.instance.ClearSelectionIfOnConstruct(c, shapeDetailIndex);
                c.RemoveShapeDetail(shapeDetailIndex, false);
                Vector3 shapeCenter = sd.GetCenter();
                DestructionManager.TriggerFX(shapeRemovedSoundEvent, DestructionManager.instance.shapeExplosionVFX, shapeCenter, Vector3.up, true);
            }
        }
        yield break;
    }
}
