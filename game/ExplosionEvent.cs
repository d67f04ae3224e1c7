using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// ExplosionEvent is the base class for events which cause Explosions
// We do work in Go for testing whether telegraphs should be created for moving bodies.

public class ExplosionEvent : DestructionEvent {

    /// <summary>
    /// In normal tile mode rewards spawn only on every fourth face (0, 4, 8 ...), while
    /// conservative tile mode steps by 1 so every face rewards. For example, a 6-face shape rewards
    /// faces 0 and 4.
    /// </summary>
    private const int FacesSkippedPerCollectibleSpawn = 4;

    internal bool onlyTargetConstruct; // when true: leave all shapes on any construct that isn't target construct
    internal Construct targetConstruct; // when not null on construct that isn't target construct, leave all shapes alone
    protected Vector3 originOfExplosion; // particle effects and size falloff are centered around this
    protected float radiusOfExplosion;
    protected Transform explosionVfx; // probably centered on the explosion, but not guaranteed
    protected float rateOfExplosion = 1f;
    protected float dudePushForceFactor = 15f;
    protected float dudePushRadiusFactor = 2f;
    protected float debrisPushForceFactor = 320f;
    protected string explosionSoundEvent = "explosion";

    /// <summary>
    /// Adds every shape of the construct with no substance, breakability or distance filter. A null
    /// or destroyed construct adds nothing.
    /// </summary>
    protected void GatherShapesOfConstruct( List<int> shapeIds, Construct c ) {
        if (!c) {
            return;
        }
        var shapeEnumerator = c.GetShapeDetailEnumerator();
        while (shapeEnumerator.MoveNext()) {
            ShapeDetail sd = shapeEnumerator.Current.Value;
            shapeIds.Add(ShapeId.Calculate(c, sd));
        }
    }

    /// <summary>
    /// Shapes of a master construct are never gathered. Elsewhere only breakable, explodable shapes
    /// whose center lies within radiusOfExplosion are added.
    /// </summary>
    protected void GatherShapesInsideExplosion( List<int> shapeIds, Construct c ) {
        if (c.masterConstruct) {
            return;
        }
        var shapeEnumerator = c.GetShapeDetailEnumerator();
        while (shapeEnumerator.MoveNext()) {
            ShapeDetail sd = shapeEnumerator.Current.Value;
            if (!Substance.IsBreakable(sd.substance)) continue;
            if (!IsExplodable(sd.substance)) continue;
            if (IsInsideExplosion(sd.GetCenter(), 0f, radiusOfExplosion)) {
                shapeIds.Add(ShapeId.Calculate(c, sd));
            }
        }
    }

    /// <summary>
    /// Half-open shell test on squared distances, so no square root is taken: true when smallRadius
    /// &lt;= distance &lt; bigRadius. With 0 and 5, a center exactly 5 away is outside.
    /// </summary>
    protected virtual bool IsInsideExplosion( Vector3 pos, float smallRadius, float bigRadius) {
        Vector3 v = pos - originOfExplosion;
        float mag2 = v.sqrMagnitude;
        return (mag2 >= (smallRadius * smallRadius)) && (mag2 < (bigRadius * bigRadius));
    }

    /// <summary>
    /// Master substance never explodes; overrides can narrow this further.
    /// </summary>
    protected virtual bool IsExplodable( Substance.Type substance ) {
        return (substance != Substance.Type.TYPE_MASTER); 
    }

    /// <summary>
    /// Snapshot of one shape to explode, with its offset from the origin taken when the list is
    /// built.
    /// </summary>
    internal struct ExplodedShape {
        internal ShapeDetail sd;
        internal Construct c;
        internal Vector3 explosionRelativePosition;
    }

    /// <summary>
    /// Ids whose construct or shape no longer resolves are dropped. The rest are sorted nearest
    /// first by squared distance, so nearer shapes are recorded as blockers before farther ones are
    /// tested against them.
    /// </summary>
    private void GetSortedExplosionShapeList( List<int> shapeIds, ref List<ExplodedShape> explodedShapes) {
        foreach (int shapeId in shapeIds) {
            int ci  =ShapeId.ExtractConstructIndex(shapeId);
            Construct c = WorldConstructionBench.instance.GetWorldConstruct(ci);
            if (c == null ) {
                continue;
            }
            int si = ShapeId.ExtractIndexOfShape(shapeId);
            ShapeDetail sd = c.GetShapeDetail(si);
            if (sd == null) {
                continue;
            }
            ExplodedShape explodedShape = new ExplodedShape();
            explodedShape.sd = sd;
            explodedShape.c = c;
            explodedShape.explosionRelativePosition = sd.GetCenter() - originOfExplosion;          
            explodedShapes.Add(explodedShape);
        }
        explodedShapes.Sort( (ExplodedShape s1, ExplodedShape s2) => {
            return s1.explosionRelativePosition.sqrMagnitude.CompareTo(s2.explosionRelativePosition.sqrMagnitude);
        });
    }

    /// <summary>
    /// A cone from the origin around direction, recorded for a shape close to the blast. Farther
    /// shapes inside it count as behind that shape.
    /// </summary>
    internal struct ExplosionBlocker {
        internal Vector3 direction;
        internal float angle;
    }

    /// <summary>
    /// Dudes within dudePushRadiusFactor times the blast radius are thrown straight away from the
    /// origin, at dudePushForceFactor at the origin falling off to nothing at the edge.
    /// </summary>
    protected IEnumerator PushDudes() {
        float pushRadius = radiusOfExplosion * dudePushRadiusFactor;
        foreach (Dude dude in Object.FindObjectsOfType(typeof(Dude))) {
            Vector3 v = dude.transform.position - originOfExplosion;
            Rigidbody rb = dude.rigidbody;
            if (rb == null || v.sqrMagnitude >= pushRadius * pushRadius) {
                continue;
            }
            float falloff = 1f - v.magnitude / pushRadius;
            rb.velocity += v.normalized * (dudePushForceFactor * falloff);
        }
        yield break;
    }

    // Not a MonoBehaviour itself, so its coroutines run on the DestructionManager.
    Coroutine StartCoroutine(IEnumerator routine) {
        return DestructionManager.instance.StartCoroutine(routine);
    }

    private struct ExplosionTile {
        internal Transform xform;
        internal Vector3 pos;
        internal Quaternion rot;
        internal Substance.Type substance;
    }

    // this gets complicated because we can't put multiple shapes from the same construct on the list of shapes
    public override IEnumerator Go()
    {
        // Work out all the constructs that we want to explode
        List<int> shapeIds = new List<int>();
        // A set, so a construct hit by many shapes is reconstructed only once.
        HashSet<Construct> constructsForReconstruction = new HashSet<Construct>();
        if (targetConstruct) {
            GatherShapesOfConstruct(shapeIds, targetConstruct);
            // Constructs touching the target are queued for reconstruction as well as the target
            // itself.
            constructsForReconstruction.UnionWith(targetConstruct.GetTouchedConstructs());
        }

        if (!onlyTargetConstruct) {
            
            // A falloff factor of zero or less disables gathering from other constructs, leaving
            // only the target's shapes.
            bool affectConstructs = (DestructionManager.instance.constructRadiusFalloffFactor > 0f);

            if (affectConstructs) {
                int constructsLayerMask =
                    (1 << LayerMask.NameToLayer("UGConstruct")) |
                    (1 << LayerMask.NameToLayer("WorldConstructs")) |
                    (1 << LayerMask.NameToLayer("Debris"));
                float largerRadius = Mathf.Max(radiusOfExplosion, radiusOfExplosion);
                Collider[] constructColliders = Physics.OverlapSphere(originOfExplosion, largerRadius, constructsLayerMask);
                foreach (Collider coll in constructColliders) {
                    Construct c = coll.gameObject.GetComponent<Construct>();
                    // The target's shapes were already gathered in full, so it is skipped here to
                    // avoid adding its ids again.
                    if (c && (c != targetConstruct)) {
                        GatherShapesInsideExplosion(shapeIds, c);
                    }
                }
            }
            
        }

        // Do FX
        DestructionManager.TriggerFX(explosionSoundEvent, explosionVfx, originOfExplosion, Vector3.up, true );

        // We want to affect the dudes before the constructs so that the force values he blocks will fall off if
        // there's a dude in front of the explosion blocking some shapes
        if (!onlyTargetConstruct) {
            yield return PushDudes();
        }

        // Get the shapes sorted by distance to epicenter
        List<ExplodedShape> explodedShapes = new List<ExplodedShape>();
        GetSortedExplosionShapeList(shapeIds, ref explodedShapes);
        List< ExplosionBlocker > explosionBlockers = new List<ExplosionBlocker>();
        foreach (ExplodedShape explodedShape in explodedShapes) {

            if (explodedShape.sd == null)
            {
                continue;
            }

            bool blocked = false;
            if (!onlyTargetConstruct) {
                // try to find any blockers between the explosion and this shape;
                // if the center of this shape is blocked, totally blocked, don't show a telegraph
                Vector3 shapeDirForVisibility = explodedShape.explosionRelativePosition.normalized;
                // Shapes lying within about 18 degrees of straight up from the origin (acos 0.95)
                // skip the blocker test entirely.
                if (Vector3.Dot(shapeDirForVisibility, Vector3.up) < 0.95f) { // processing cost hack because we intend to destroy everything anyway
                    foreach (ExplosionBlocker explosionBlocker in explosionBlockers) {
                        float angleBetweenHitAndBlocker = Vector3.Angle(shapeDirForVisibility, explosionBlocker.direction) * Mathf.Deg2Rad;
                        if (angleBetweenHitAndBlocker < explosionBlocker.angle) {
                            if (explodedShape.c) {
                                if (DestructionManager.instance.emptyAffectedTiles) {
                                    explodedShape.sd.BlankOutConstruct(DestructionManager.instance.squareVoxelBoundary);
                                } else {
                                    StartCoroutine(explodedShape.sd.PopInConstruct(rateOfExplosion));
                                }
                                Vector3 t = explodedShape.sd.GetCenter() - originOfExplosion;
                                // Removing the vertical part leaves a horizontal push. A shape
                                // directly above or below the origin gets a zero vector, and
                                // normalizing zero yields zero, so it is not pushed.
                                t = t - Vector3.Project(t, Vector3.up);
                                explodedShape.sd.ApplyPushAfterADude(t.normalized * debrisPushForceFactor);
                                if (DestructionManager.instance.clearReferencesToDestroyedShapes) {
                                    WorldConstructionBench.instance.ClearSelectionIfOnConstruct(explodedShape.c, explodedShape.sd.indexInConstruct);
                                }
                            }
                            // Handled once here, so it is not popped and pushed again below.
                            blocked = true;
                            break;
                        }
                    }
                }
            }
            // find shapes that are close enough that we should treat them and consider adding them as blockr
            if (explodedShape.explosionRelativePosition.sqrMagnitude < DestructionManager.instance.distanceClosenessToAddAsExplosionBlocker) {
                Vector3 v = explodedShape.explosionRelativePosition;
                ExplosionBlocker explosionBlocker = new ExplosionBlocker();
                explosionBlocker.direction = v.normalized;
                Vector3 shapeCenter = explodedShape.sd.GetCenter();         

                // A larger enclosingRadius gives a narrower cone. The angle is the arcsine of
                // shape radius over this distance; radius 1 over 2 gives Asin(0.5), about 0.52.
                float enclosingRadius = v.magnitude + 2f * (shapeCenter - originOfExplosion).magnitude; 
                // Clamp01 keeps the ratio inside Asin's domain when the shape radius exceeds
                // enclosingRadius, capping the result at Asin(1).
                explosionBlocker.angle = Mathf.Asin(Mathf.Clamp01(explodedShape.sd.GetRadius() / enclosingRadius));

                explosionBlockers.Add(explosionBlocker);
            }

            // make a list of construct tha we really want to do recreate physics on at the end
            if (!explodedShape.c) {
                continue;
            }
            // Null-substance shapes and shapes on a master construct do not queue their construct
            // for reconstruction.
            if (explodedShape.sd.substance != Substance.Type.TYPE_NULL && !explodedShape.c.masterConstruct)
            {
                constructsForReconstruction.Add(explodedShape.c);
            }

            // Apply push, Mine shape
            if (!onlyTargetConstruct && !blocked) {
                // PopInConstruct runs as its own coroutine; this loop does not wait for it to
                // finish.
                StartCoroutine(explodedShape.sd.PopInConstruct(rateOfExplosion));
                // Only shapes strictly inside the radius are pushed. Target-construct shapes
                // farther out are popped but not pushed.
                if (explodedShape.explosionRelativePosition.sqrMagnitude < (radiusOfExplosion * radiusOfExplosion)) {
                    Vector3 v = explodedShape.explosionRelativePosition;
                    v = v - Vector3.Project(v, Vector3.up); // remove most of the upward component of the push force
                    explodedShape.sd.ApplyPushAfterADude(v.normalized * debrisPushForceFactor);
                }
            }
            if (DestructionManager.instance.clearReferencesToDestroyedShapes) {
                WorldConstructionBench.instance.ClearSelectionIfOnConstruct(explodedShape.c, explodedShape.sd.indexInConstruct);
            }

            // Spawn powerups for the dude
            int rewardFaceStep = GameManager.instance.conservativeTileMode ? 1 : FacesSkippedPerCollectibleSpawn;
            for (int face = 0; face < explodedShape.sd.GetNumFaces(); face += rewardFaceStep) {
                DestructionManager.instance.TileBreakReward(explodedShape.sd, face);
            }
            // One frame per shape, so a blast gathering 200 shapes takes at least 200 frames to
            // work through.
            yield return null;
        } // for explodedShape
       
        // some things to try to make the constructs look like chunks after the explosion
        Dictionary<Construct, ICollection<Construct>> adjacencyMap = new Dictionary<Construct, ICollection<Construct>>();
        // Stays false when splitting is off or nothing was queued. The remesh loop below then
        // remeshes every queued construct without reading the map.
        bool haveAdjacencyMap = false;
        // split all the touched constructs into all the islands they can be split up into; collect the created islands as special constructs for prying after
        if (DestructionManager.instance.splitTouchedConstructs) {
            HashSet<Construct> islesCreated = new HashSet<Construct>();
            foreach (Construct c in constructsForReconstruction) {
                ICollection<Construct> singleAdjacents = c.SplitUnsupportedIslands();
                // Every queued construct gets an entry, possibly null, so the indexing in the
                // remesh loop never misses a key.
                adjacencyMap[c] = singleAdjacents;
                haveAdjacencyMap = true;
                if (singleAdjacents != null) {
                    islesCreated.UnionWith(singleAdjacents);
                }
                yield return null;
            }
        }
        // give everything exposed some velocity so that they don't stack up visibly
        HashSet<Construct> dontReconstruct = new HashSet<Construct>();
        // Runs only over adjacencyMap, so no momentum is given when splitting is off.
        if (DestructionManager.instance.momentumFactor > 0f) {
            foreach (KeyValuePair<Construct, ICollection<Construct>> kvp in adjacencyMap) {
                Construct c = kvp.Key;
                ICollection<Construct> adjacents = kvp.Value;
                if (adjacents != null) {
                    HashSet<Construct> singleAdjacents;
                    singleAdjacents = new HashSet<Construct>();
                    singleAdjacents.UnionWith(adjacents);
                    // Islands from the split are excluded from the remesh at the end.
                    dontReconstruct.UnionWith(adjacents); // don't need to reconstruct islands because we did that in split above
                    if (singleAdjacents.Count > 0) {
                        List<Rigidbody> newAdjacentRigidBodies = new List<Rigidbody>();
                        foreach (Construct adjacent in singleAdjacents) {
                            // Islands without a rigidbody get one on a new child object. Only
                            // these new bodies count toward the check below.
                            if (!adjacent.rigidbody) {
                                GameObject go = new GameObject();
                                go.name = go.name + "_explosionPhysics";
                                go.transform.parent = adjacent.transform;
                                Rigidbody explodeRigidBody = go.AddComponent<Rigidbody>();
                                adjacent.rigidbody = explodeRigidBody;
                                newAdjacentRigidBodies.Add(explodeRigidBody);
                            }
                        }
                        Vector3 aggregateCentersAtOldPosition = Vector3.zero;
                        foreach (Construct single in singleAdjacents) {
                            Rigidbody singleRB = single.rigidbody;
                            if (singleRB) {
                                if (singleRB.useGravity) {
                                    Debug.Log( "ExplosionEvent.Go, setting adjacent constructs' rigidbody.velocity will fail since rigidbody.useGravity is true.");
                                } else {
                                    singleRB.velocity = Vector3.zero;
                                    singleRB.angularVelocity = Vector3.zero;
                                }
                            }
                            aggregateCentersAtOldPosition += new Vector3(single.worldCenterPos.x, 0f, single.worldCenterPos.z);
                        }
                        Rigidbody[] allRB = c.GetComponentsInChildren<Rigidbody>();
                        // Number of rigidbodies under c other than c's own, used as the divisor
                        // below.
                        int rbNo = allRB.Length;
                        foreach (Rigidbody rb in allRB) {
                            if (rb == c.rigidbody) {
                                --rbNo;
                            }
                        }
                        // Skips the construct when the divisor would be zero or no body was
                        // created here, so the division never divides by zero.
                        if (rbNo == 0 || newAdjacentRigidBodies.Count == 0) {
                            continue;
                        }
                        aggregateCentersAtOldPosition = aggregateCentersAtOldPosition / rbNo;
                        foreach (Rigidbody rb in allRB) {
                            if (rb != c.rigidbody) {
                                Vector3 v = rb.worldCenterOfMass - aggregateCentersAtOldPosition;
                                float y = Vector3.Dot(v, Vector3.up);
                                // Each body moves away from the averaged point at a speed equal to
                                // its height above it times momentumFactor. With 2 above and
                                // factor 3 the speed is 6; bodies level with or below get zero.
                                Vector3 momentum = v.normalized * Mathf.Clamp(y, 0f, Mathf.Infinity) * DestructionManager.instance.momentumFactor;
                                rb.velocity = momentum;
                            }
                        }
                    }
                }
            }
        }

        if (DestructionManager.instance.reconstructAfterExplosion) {
            foreach (Construct c in constructsForReconstruction) {
                // Remeshed when there is no map, when the split produced no islands, or when its
                // first child rigidbody is its own and it is not an island.
                if (!haveAdjacencyMap || adjacencyMap[c] == null || (c.GetComponentInChildren<Rigidbody>() == c.rigidbody && !dontReconstruct.Contains(c))) {
                    WorldConstructionBench.instance.AddConstructToRemesh(c);
                }
                yield return null;
            }
        }

    } // Go

}
