/*
 * Singleton hub for destruction: static methods build destruction events and queue them, and
 * Update starts each queued event's Go as a coroutine on the next frame, then clears the queue.
 * Immediate shape explosions and crater shape explosions start their coroutine at once instead.
 * Each static entry point logs and returns when no manager exists in the scene. The manager also
 * holds the VFX prefabs and settings the events read, plays sound and VFX through TriggerFX, and
 * Crater digs out shapes a fast body hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestructionManager : MonoBehaviour {

	internal static DestructionManager instance
	{
		get
		{
			return Singleton<DestructionManager>.instance;
		}
	}
	
	/// <summary>
	/// Filled by the static Queue methods and emptied once per frame in Update, so events queued in
	/// one frame start together in queue order.
	/// </summary>
	List<DestructionEvent> eventQueue;
	
	public Transform conicalExplosionVFX;
	public Transform craterExplosionVFX;
	public Transform craterShapeExplosionVFX;
	public Transform radialExplosionVFX;
	public Transform shapeExplosionVFX;
	
	// Explosion settings, read by ExplosionEvent.
	// Above 0, a blast also takes the breakable shapes of other constructs within its radius.
	public float constructRadiusFalloffFactor = 1.0f;
	// Shapes lying behind a blocker are blanked out of their construct, with no debris, instead
	// of popped.
	public bool emptyAffectedTiles = false;
	// Half the size of the cube blanked out around such a shape; 0.5 takes a unit shape alone.
	public float squareVoxelBoundary = 0.5f;
	public bool clearReferencesToDestroyedShapes = true;
	// Squared distance from the origin within which a shape shields the shapes behind it.
	public float distanceClosenessToAddAsExplosionBlocker = 1.0f;
	public bool splitTouchedConstructs = true;
	// Speed given to thrown-off pieces per unit of height above the blast centre.
	public float momentumFactor = 3.0f;
	public bool reconstructAfterExplosion = true;
	
	LayerMask worldLayers;
	
	// Use this for initialization
	void Start () {
		eventQueue = new List<DestructionEvent>();
		// Bit 0 is Unity's Default layer; the named layers are added to it, and Crater's overlap
		// search looks only at these.
		worldLayers = 1;
		worldLayers |= 1 << LayerMask.NameToLayer("UGConstruct");
		worldLayers |= 1 << LayerMask.NameToLayer("ArtMesh");
		worldLayers |= 1 << LayerMask.NameToLayer("PGMesh");
		worldLayers |= 1 << LayerMask.NameToLayer("WorldConstructs");
		worldLayers |= 1 << LayerMask.NameToLayer("WorkBench");
		worldLayers |= 1 << LayerMask.NameToLayer("Debris");
	}
	
	// Update is called once per frame
	void Update () {
		if (eventQueue.Count > 0)
		{
			foreach (DestructionEvent de in eventQueue)
			{
				// Go runs up to its first yield inside this call; the rest continues in later
				// frames on this manager.
				StartCoroutine(de.Go());
			}
			eventQueue.Clear();
		}
	}
	
	public static Transform TriggerFX(string soundEvent, Transform vfx, Vector3 position, Vector3 normal, bool autoDestroy = true)
	{
		if (soundEvent.Length > 0)
		{
			SoundEventManager.Trigger(soundEvent, position);
		}
		
		if (vfx != null)
		{
			// The effect is taken from the pool and turned so its up axis points along the given
			// normal; without a VFX prefab the method returns null.
			Transform vfxObject = Pool.Instantiate(vfx, position, Quaternion.FromToRotation(Vector3.up, normal));
			PoolEffect[] children = vfxObject.gameObject.transform.GetComponentsInChildren<PoolEffect>();
			foreach (PoolEffect pe in children)
			{
				pe.imAChild = true;
			}
			if (autoDestroy)
			{
				// Pooled effects go back to the pool after a fixed 5 seconds; the coroutine runs
				// on the singleton, so autoDestroy needs a manager in the scene.
				instance.StartCoroutine(DelayDestroy(vfxObject.gameObject, 5.0f));
			}
			return vfxObject;
		}
		return null;
	}
	
	/// <summary>
	/// One tile of the face's mineable substance goes straight to the player.
	/// </summary>
	internal void TileBreakReward(ShapeDetail sd, int face)
	{
		Transform tile;
		Vector3 tilePos;
		Quaternion tileRot;
		MineableDetail.GetShapeFaceTile(sd, face, out tile, out tilePos, out tileRot);
		Gatherables.instance.CaptureWithoutCollision(tile, sd.GetMineableSubstance(face), tilePos, tileRot);
	}
	
	static IEnumerator DelayDestroy(GameObject vfxObject, float animLength)
	{
		yield return new WaitForSeconds(animLength);
		Pool.Destroy(vfxObject);
	}
	
	/// <summary>
	/// Constructs flagged masterConstruct are never targeted by the methods below that check this.
	/// </summary>
	static bool IsLegitTarget(Construct c)
	{
		return !c.masterConstruct;
	}
	
	static bool IsLegitTarget(ShapeDetail s, int face)
	{
		// Faces whose mineable substance is TYPE_MASTER are never exploded.
		return s.GetMineableSubstance(face) != Substance.Type.TYPE_MASTER;
	}
	
	internal static void QueueImpact(Construct thisConstruct, Collider thisCollider, Collider otherCollider, Vector3 pos, Vector3 normal, Vector3 impactForce)
	{
		if (instance == null)
		{
			UnityEngine.Debug.Log("Please add the DestructionManager to your world.");
			return;
		}
				
		// Only impacts whose force exceeds 10 in magnitude (squared above 100) break anything;
		// weaker ones are ignored.
		if (impactForce.sqrMagnitude > 100.0f)
		{
			Debug.Log("Impact force: " + impactForce);
			bool impactThis = false;
			bool impactOpponent = false;
			Shape thisShape = thisCollider.gameObject.GetComponent<Shape>();
			Shape opponentShape = otherCollider.gameObject.GetComponent<Shape>();
			// With shapes on both sides the softer one breaks: this side if the opponent's Young's
			// modulus is higher, otherwise the opponent, including when they are equal.
			if (thisShape != null && opponentShape != null)
			{
				//if the opponent's substance has greater Young's Modulus
				bool opponentIsStiffer = Substance.YoungsModulus(opponentShape.substance) > Substance.YoungsModulus(thisShape.substance);
				if (opponentIsStiffer)
				{
					impactThis = true;
				}
				else
				{
					impactOpponent = true;
				}
			}
			else if (opponentShape != null)
			{
				impactThis = true;
				// When only the opponent is a shape, this side breaks, and the opponent too once
				// the squared force passes 200, a magnitude of about 14.1; force (12,0,0) squares
				// to 144, so only this side breaks.
				if (impactForce.sqrMagnitude > 200.0f)
				{
					impactOpponent = true;
				}
			}
			else
			{
				impactThis = true;
			}
			
			if (impactThis && thisConstruct != null && IsLegitTarget(thisConstruct))
			{
				BreakEvent be = new BreakEvent();
				be.triggerConstruct = thisConstruct;
				be.breakPos = pos;
				be.breakNormal = normal;
				be.impactForce = impactForce;			
				instance.eventQueue.Add(be);
			}
			if (impactOpponent)
			{
				Construct otherConstruct = opponentShape.GetConstruct();
				if (otherConstruct != null && IsLegitTarget(otherConstruct))
				{
					BreakEvent be = new BreakEvent();
					be.triggerConstruct = otherConstruct;
					be.breakPos = pos;
					// The opponent's break normal is the reverse of this side's.
					be.breakNormal = normal * -1.0f;
					be.impactForce = impactForce;			
					instance.eventQueue.Add(be);
				}
			}
		}
	}
	
	internal static void QueueShapeExplosion(ShapeDetail s, int face, Construct c, Vector3 center, Vector3 dir, bool immediate = false)
	{
		if (instance == null)
		{
			UnityEngine.Debug.Log("Please add the DestructionManager to your world.");
			return;
		}
		
		if (IsLegitTarget(s, face))
		{
			ShapeExplosionEvent shapeExplosion = new ShapeExplosionEvent();
			shapeExplosion.targetShape = s;
			shapeExplosion.targetFace = face;
			shapeExplosion.targetConstruct = c;
			shapeExplosion.Init(center);
			// Immediate starts the event now, inside the caller's frame, instead of on the next
			// Update; Crater uses this for each shape it removes.
			if (immediate)
			{
				instance.StartCoroutine(shapeExplosion.Go());
			}
			else
			{
				instance.eventQueue.Add(shapeExplosion);
			}
		}
	}
	
	internal static void QueueShapeRemoval(ShapeDetail sd, Construct c)
	{
		if (instance == null)
		{
			UnityEngine.Debug.Log("Please add the DestructionManager to your world.");
			return;
		}
		
		if (IsLegitTarget(c))
		{
			ShapeRemovalEvent shapeRemoval = new ShapeRemovalEvent();
			shapeRemoval.Init(c, sd);
			instance.eventQueue.Add(shapeRemoval);
		}
	}
	
	internal static void CraterShapeExplosion(ShapeDetail s, int face, Construct c, Vector3 center, Vector3 dir)
	{
		if (instance == null)
		{
			UnityEngine.Debug.Log("Please add the DestructionManager to your world.");
			return;
		}
		if (IsLegitTarget(s, face))
		{
			CraterShapeExplosionEvent csee = new CraterShapeExplosionEvent();		
			csee.Init(s);
			// Never queued: the event starts at once and takes its origin from the shape's centre.
			instance.StartCoroutine(csee.Go());
		}
	}
	
	internal static void QueueConicalExplosion(Construct c, Vector3 origin, float slope, Vector3 direction)
	{
		if (instance == null)
		{
			UnityEngine.Debug.Log("Please add the DestructionManager to your world.");
			return;
		}
		
		if (IsLegitTarget(c))
		{
			ConicalExplosionEvent ece = new ConicalExplosionEvent();
			ece.targetConstruct = c;
			ece.SetConeDetails(origin, slope, direction);
			instance.eventQueue.Add(ece);
		}
	}
	
	internal static void QueueRadialExplosion(Construct c, Vector3 center, float radius)
	{
		if (instance == null)
		{
			UnityEngine.Debug.Log("Please add the DestructionManager to your world.");
			return;
		}
		
		if (IsLegitTarget(c))
		{
			RadialExplosionEvent ree = new RadialExplosionEvent();
			ree.targetConstruct = c;
			ree.SetLocation(center, radius);
			instance.eventQueue.Add(ree);
		}
	}
	
	internal static void QueueRadialExplosionOnConstruct(Construct c, Vector3 center, float radius)
	{
		if (instance == null)
		{
			UnityEngine.Debug.Log("Please add the DestructionManager to your world.");
			return;
		}
		
		if (IsLegitTarget(c))
		{
			RadialExplosionEvent ree = new RadialExplosionEvent();
			ree.onlyTargetConstruct = true;
			ree.targetConstruct = c;
			ree.SetLocation(center, radius);
			instance.eventQueue.Add(ree);
		}
	}
	
	internal static void QueueShatter(Construct c)
	{
		if (instance == null)
		{
			UnityEngine.Debug.Log("Please add the DestructionManager to your world.");
			return;
		}
		
		if (IsLegitTarget(c))
		{
			BreakEvent be = new BreakEvent();
			be.triggerConstruct = c;			
			be.breakPos = c.GetCenter();
			// A shatter has no real impact, so it breaks from the construct's centre with a random
			// normal and zero force.
			be.breakNormal = Random.onUnitSphere;
			be.impactForce = Vector3.zero;
			instance.eventQueue.Add(be);
		}
	}
	
	internal static void QueueSubstanceExplosion(Substance.Type substance, Construct c, Vector3 center, float shapeRadius, float tileRadius)
	{		
		if (instance == null)
		{
			UnityEngine.Debug.Log("Please add the DestructionManager to your world.");
			return;
		}
		
		// The event's fields are set here directly, and it uses the radial explosion VFX.
		SubstanceExplosionEvent see = new SubstanceExplosionEvent();
		see.targetSubstance = substance;
		see.targetConstruct = c;
		see.originOfExplosion = center;
		see.radiusOfShapeExplosion = shapeRadius;
		see.radiusOfTileExplosion = tileRadius;
		see.explosionVfx = instance.radialExplosionVFX;
		instance.eventQueue.Add(see);
	}

	/// <summary>
	/// Digs out the shapes a moving body ploughs through and returns the fall cushion they give, or
	/// -1 when no shape was destroyed; momentum here is the speed, and mass only enters the
	/// threshold test.
	/// </summary>
	public float Crater(WorldSampleInfo hitInfo, Vector3 hitVelocity, Rigidbody incomingBody, float radius)
	{
		float totalCushion = 0.0f;
		
		//variables for fun physical quantities
		float momentum = hitVelocity.magnitude;
		Vector3 momentumDir = hitVelocity.normalized;		
		Substance.Type hitSubstance = hitInfo.substance;
		Dictionary<Construct, ICollection<Construct>> affectedConstructs = new Dictionary<Construct,ICollection<Construct>>();

		//destroy any tile on top of the hit shape		
		Construct hitConstruct = hitInfo.construct;
		// A cover tile on an unconnected hit face gets a queued shape explosion, which starts on
		// the next frame.
		if (hitInfo.hitType == WorldSampleInfo.HITTYPE.TOPTILE)
		{
			TileCoverDetail tileCover = hitInfo.tileDetail;			
			bool topTileExists = !hitInfo.shapeDetail.IsConnected(hitInfo.shapeFace) && tileCover != null && tileCover.enabled;
			if ( topTileExists )
			{
				QueueShapeExplosion(hitInfo.shapeDetail, hitInfo.shapeFace, hitInfo.construct, hitInfo.point, momentumDir);
			}
		}

		//Add the hit construct to the dictionary of affected constructs and convert it to many shapes
		if (hitConstruct != null)
		{
			// Touched constructs are recorded before any shape is removed and passed to
			// SplitUnsupportedIslands at the end.
			affectedConstructs.Add(hitConstruct, hitConstruct.GetUniqueTouchedConstructs());
			if (!hitConstruct.shapesActive)
			{
				hitConstruct.ToShapes();
			}
			hitConstruct.UpdateShapeDetailTransforms();
		}

		//destroy the shapes within the radius
		float excavationRadius = 1.05f * radius + momentum * 0.05f;
		int shapeCount = 0;

		//look only within one frames movement - avoid multiple explosions
		float movementThisStep = 1.0f * (momentum * Time.deltaTime);
		// The sphere spans just this frame's travel, centred half of it ahead: speed 20 at a 0.02
		// s frame gives a 0.4 radius centred 0.2 ahead of the hit point.
		Collider[] world = Physics.OverlapSphere(hitInfo.point + (0.5f * movementThisStep * momentumDir), movementThisStep, worldLayers);
		HashSet<ShapeDetail> doneHitList = new HashSet<ShapeDetail>();
		foreach (Collider col in world)
		{
			// If the incoming body is gone, the cushion so far is returned at once and the island
			// split below does not run.
			if (incomingBody == null)
			{
				return totalCushion;
			}
			Shape shape = col.GetComponent<Shape>();
			if (shape == null)
			{				
				continue;
			}
			Vector3 onCollisionToShape = col.transform.position - hitInfo.point;
			float shapeDistanceAlongMomentum = Vector3.Dot(onCollisionToShape, momentumDir);
			float shapeDistanceOrthogonalSq = onCollisionToShape.sqrMagnitude - shapeDistanceAlongMomentum*shapeDistanceAlongMomentum;
			if (shapeDistanceOrthogonalSq > excavationRadius * excavationRadius)
			{
				continue;
			}

			Construct affectedConstruct = shape.GetConstruct();
			if (affectedConstruct == null)
			{				
				continue;
			}
			hitSubstance = shape.substance;
			float destructionMomentum = Substance.GetImpactDestructionMomentum(hitSubstance);
			// Substances with a negative threshold or one of 1000 or more are never dug, nor are
			// shapes where speed times mass falls short of the threshold.
			if(destructionMomentum < 0.0f || destructionMomentum >= 1000.0f || momentum * incomingBody.mass < destructionMomentum)
			{
				continue;
			}
						
			ShapeDetail shapeDetail = shape.details;
			if (shapeDetail == null)
			{				
				continue;
			}
			if (doneHitList.Contains(shapeDetail))
			{
				continue;
			}

			doneHitList.Add(shapeDetail);
			shapeCount++;
			
			//Add the affected construct to the dictionary of affected constructs and convert it to many shapes
			if (!affectedConstructs.ContainsKey(affectedConstruct)){
				affectedConstructs.Add(affectedConstruct, affectedConstruct.GetUniqueTouchedConstructs());
				affectedConstruct.ToShapes();
				affectedConstruct.UpdateShapeDetailTransforms();
			}
			
			// Started immediately rather than queued, then the shape is taken out of its
			// construct.
			QueueShapeExplosion(shapeDetail, 0, affectedConstruct, shapeDetail.GetCenter(), momentumDir, true);
			affectedConstruct.Remove(shape);
			// Each shape adds its face count over 10 times its substance's cushion value: 6 faces
			// at cushion 2 add 1.2.
			totalCushion += (((float)shapeDetail.GetNumFaces()) / 10.0f) * Substance.GetFallCushionValue(hitSubstance);
		}

		//split unconnected constructs
		foreach (KeyValuePair<Construct, ICollection<Construct>> construct in affectedConstructs)
		{
			// Once all shapes are gone, each affected construct splits off islands against the
			// touched set recorded when it was first added.
			construct.Key.UpdateShapeDetailTransforms();
			construct.Key.SplitUnsupportedIslands(construct.Value);
		}

		if (shapeCount == 0)
		{
			// -1 tells the caller nothing was dug, which a cushion of 0 alone could not tell apart
			// from dug shapes that add no cushion.
			return -1.0f;
		}
		return totalCushion;
	}


}
