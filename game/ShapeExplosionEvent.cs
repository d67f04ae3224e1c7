/*
 * Destroys one target shape, or only the cover tile on one of its faces, when Go runs as a
 * coroutine. Go chooses the case: if targetFace names an unconnected face whose cover tile exists
 * and is enabled, only that tile is captured and removed. Otherwise MineShape spawns collectibles
 * from the faces, the shape is removed from its construct, and SplitUnsupportedIslands is called.
 * Init must set centerOfExplosion before Go runs, because it is both the fallback FX position and
 * the origin that mined tiles fly away from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ShapeExplosionEvent : DestructionEvent {

    public Construct targetConstruct;
    public ShapeDetail targetShape;
    public int targetFace;
    protected Vector3 centerOfExplosion;

    public void Init(Vector3 center )
    {
        centerOfExplosion = center;
    }

    public override IEnumerator Go() {
        if ( targetShape != null ) {
            WorldConstructionBench.instance.ClearSelectionIfOnConstruct(targetConstruct, targetShape.indexInConstruct );
            
            Vector3 shapeCenter = centerOfExplosion;  // fallback
            Vector3 shapeNormal = Vector3.up;
            bool minedFaceHasCoverTile = false;
            // A targetFace of -1 means no face was picked, so the whole shape is mined and the FX
            // plays at centerOfExplosion facing up.
            if ( targetFace != -1 ) {
                TileCoverDetail tileCover = targetShape.GetTileCoverDetail(targetFace);
                // A cover counts only on a face not connected to another shape, and only when the
                // cover exists and is enabled.
                minedFaceHasCoverTile = !targetShape.IsConnected(targetFace) && tileCover != null && tileCover.enabled;
                if (minedFaceHasCoverTile)
                {
                    shapeCenter = tileCover.GetTopTileCenter();
                    shapeNormal = tileCover.GetTopTileNormal();
                }
            }
            
            if (minedFaceHasCoverTile) { // special case: just mine the tile cover if we have minedFace set
                PopFace(targetFace);
                targetShape.RemoveTileCover( targetFace, targetConstruct, false );
            } else {
                MineShape(targetShape);

                // sometimes... take structural integrity into consideration (could have been disconnected from further build by destroying this shape; split off now using the connection graph for the construct

                Construct c = targetConstruct;
                if (c != null) {
                    // The touched constructs are read before the shape is removed, and that
                    // earlier set is then passed to SplitUnsupportedIslands.
                    ICollection<Construct> adjecentConstructsBefore = c.GetUniqueTouchedConstructs();
                    c.RemoveShapeDetail(targetShape.indexInConstruct, false);
                    c.SplitUnsupportedIslands(adjecentConstructsBefore);
                }
            }
            DestructionManager.TriggerFX(string.Empty, DestructionManager.instance.shapeExplosionVFX, shapeCenter, shapeNormal, true);
            // Clearing the target makes any later run of Go do nothing.
            targetShape = null;
        }
        yield break;
    }

    /// <summary>
    /// The face's tile is handed to CaptureWithoutCollision with the substance the shape reports as
    /// mineable for that face, and no momentum is given.
    /// </summary>
    protected void PopFace(int face)
    {
        Transform collectible;
        Vector3 collectiblePos;
        Quaternion collectibleRot;
        MineableDetail.GetShapeFaceTile(targetShape, face, out collectible, out collectiblePos, out collectibleRot);
        Substance.Type substanceType = targetShape.GetMineableSubstance(face);
        Gatherables.instance.CaptureWithoutCollision(collectible, substanceType, collectiblePos, collectibleRot);
    }

    void MineFace (int face) {
        Transform collectible;
        Vector3 collectiblePos;
        Quaternion collectibleRot;
        MineableDetail.GetShapeFaceTile(targetShape, face, out collectible, out collectiblePos, out collectibleRot);

        // Unlike PopFace, this uses the shape's own substance for the tile.
        Substance.Type substanceType = targetShape.substance; // Note: the shape is the only way to find the substance for the tile cover atm...

        // Tiles fly straight away from the explosion center at 0.5 to 1.5 times the substance's
        // break force; with a break force of 10 and Random.value 0.2, the speed is 7.
        Vector3 dirOfMiningMomentum = (collectiblePos - centerOfExplosion).normalized;
        Vector3 collectibleMomentum = dirOfMiningMomentum * ((0.5f + Random.value) * Substance.GetSubstanceBreakForce(substanceType));
        Vector3 orbitDirectionNear = Random.onUnitSphere;
        Gatherables.instance.Spawn(collectible, substanceType,  collectiblePos, collectibleRot, collectibleMomentum, orbitDirectionNear, LayerMask.NameToLayer("LockedCollectible"), 0.5f );
    }

    void MineShape (ShapeDetail sd) {
        // In conservative mode only unconnected faces give collectibles; otherwise every face
        // does. Either way, a face with an enabled cover yields both its cover tile and its face
        // tile.
        if ( GameManager.instance.conservativeTileMode ) {
            for (int i = 0; i < sd.GetNumFaces(); i++) {
                if ( !sd.IsConnected(i) ) { // for the count of coverTile tiles; faces that are connected don't count up!
                    TileCoverDetail tile = sd.GetTileCoverDetail( i );
                    if (tile != null && tile.enabled) {
                        PopFace(i);
                    }
                    MineFace(i);
                } 
            }
        } else {
            for (int i = 0; i < sd.GetNumFaces(); i++) {
                TileCoverDetail tile = sd.GetTileCoverDetail( i );
                if (tile != null && tile.enabled) {
                    PopFace(i);
                }
                MineFace(i);
            }
        }
    }

}
