/*
 * Moves loose pieces through three fixed-size pools. Spawned pieces wait out a timeout, then
 * become collectables that any registered dude can pull in, and captured pieces fly toward their
 * dude and enter its inventory. Each pool keeps its live entries packed at the front of its array,
 * with the matching mFirstUnused field counting them, and Update compacts each pool in a single
 * pass. Update handles captures, then collectables, then spawns, so a piece promoted into another
 * pool is first handled there on the next frame. When a pool is full, the entry point hands the
 * item straight to GameManager's dude instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gatherables : MonoBehaviour {
	public PhysicMaterial collectablePhysicMaterial = null;
	/// <summary>
	/// Pool capacities: Awake allocates the arrays with these sizes, so changing them later has no
	/// effect.
	/// </summary>
	public int maxCapturedObjects = 50;
	public int maxCollectableObjects = 150;
	public int maxSpawnedObjects = 50;
	/// <summary>
	/// Seconds a piece stays collectable after leaving the spawn pool before Update destroys it;
	/// Place uses float.MaxValue instead.
	/// </summary>
	public float collectableTimeout = 10;
	/// <summary>
	/// Default seconds a Spawn piece waits before it can be collected; a positive timingOverride
	/// replaces it.
	/// </summary>
	public float spawningTimeout = 0.75f;
	public float spawnStartScale = 0.75f;
	/// <summary>
	/// Captured pieces inside the dude's captureRadius shrink by 5% per frame while their x scale
	/// exceeds this, so they end just under it: from 0.75, 21 steps give about 0.255 and the 22nd
	/// about 0.243, where shrinking stops.
	/// </summary>
	public float captureMinimumScale = 0.25f;

	public Transform[] collectionVfx = new Transform[3];

	// This is a hack to preserve the count of gatherables
	// across the game.
	private int[] mTotalCollectables = null;

	/// <summary>
	/// velocity and angularVelocity are used only when the transform has no rigidbody, in which
	/// case Update integrates them itself.
	/// </summary>
	internal struct CapturedObject {
		public Dude dude;
		public Transform xform;
		public Vector3 velocity;
		public Vector3 angularVelocity;
	};
	private CapturedObject[] mCaptures = null;
	internal struct CollectableObject {
		public float timeout;
		public Transform xform;
	};
	private CollectableObject[] mCollectables = null;
	internal struct SpawningObject {
		public float timeout;
		public Transform xform;
	};
	private SpawningObject[] mSpawns = null;

	/// <summary>
	/// Count of live entries in each pool, which is also the index the next entry is written to.
	/// </summary>
	private int mFirstUnusedCapture = 0;
	private int mFirstUnusedCollectable = 0;
	private int mFirstUnusedSpawn = 0;

	internal Transform mCollectablesParent = null;

	/// <summary>
	/// Dudes that can capture collectables; Update tests every collectable against each of them.
	/// </summary>
	internal List<Dude> mDudes = null;

	public static Gatherables instance {
		get { return Singleton<Gatherables>.instance; }
	}

	// Use this for initialization
	void Awake () {
		mCaptures = new CapturedObject[maxCapturedObjects];
		mCollectables = new CollectableObject[maxCollectableObjects];
		mSpawns = new SpawningObject[maxSpawnedObjects];
		mTotalCollectables = new int[3];
		mDudes = new List<Dude>();
		// Parent for placed and spawned pieces; pieces from CaptureWithoutCollider are not
		// parented to it.
		mCollectablesParent = new GameObject("Collectibles").transform;
	}
	void Start() {
		// Start runs after Awake has allocated the arrays, so SelfReset can clear them.
		SelfReset();
	}

	/// <summary>
	/// Empties all three pools by zeroing the counts and dropping the stored transforms; it does
	/// not destroy the pieces, and mTotalCollectables keeps its counts.
	/// </summary>
	public void SelfReset() {
		mFirstUnusedCapture = 0;
		mFirstUnusedCollectable = 0;
		mFirstUnusedSpawn = 0;
		for (int i = 0; i < mCaptures.Length; ++i) {
			mCaptures[i].xform = null;
		}
		for (int i = 0; i < mCollectables.Length; ++i) {
			mCollectables[i].xform = null;
		}
		for (int i = 0; i < mSpawns.Length; ++i) {
			mSpawns[i].xform = null;
		}
	}

	/// <summary>
	/// Counts pieces added through Place per item type; the array has three entries, so itemType
	/// must cast to 0, 1 or 2.
	/// </summary>
	public int GetTotalCollectables(GatherableTypes.ItemType itemType) {
		return mTotalCollectables[(int)itemType];
	}

	public bool CollectablesFull() {
		return mFirstUnusedCollectable >= mCollectables.Length;
	}

	public bool CapturesFull() {
		return mFirstUnusedCapture >= mCaptures.Length;
	}

	public bool SpawnsFull() {
		return mFirstUnusedSpawn >= mSpawns.Length;
	}

	/// <summary>
	/// Instantiates a prefab as a collectable that never times out, since float.MaxValue minus
	/// frame times stays positive. Returns false when the pool is full (the prefab then goes to the
	/// inventory) or when the instance lacks a Rigidbody or GatherableTypes; only a successful
	/// placement is stored and counted.
	/// </summary>
	public bool Place(Transform prefab, Vector3 pos, Quaternion rot) {
		if (CollectablesFull()) {
			Debug.Log("Ran out of space to place collectable prefabs!  Adding directly to inventory...");
			GameManager.instance.dude.AddToInventory(prefab);
			return false;
		}
		CollectableObject collectIt = new CollectableObject();
		collectIt.timeout = float.MaxValue;
		collectIt.xform = Pool.Instantiate(prefab, pos, rot);
		collectIt.xform.parent = mCollectablesParent;
		if (collectIt.xform.rigidbody == null) {
			Debug.Log("Placed gatherable prefabs must have a rigidbody");
			return false;
		}
		GatherableTypes gt = (GatherableTypes)collectIt.xform.GetComponent(
			typeof(GatherableTypes));
		if (gt == null) {
			Debug.Log("Placed gatherable prefab must have GatherableTypes");
			return false;
		}
		mCollectables[mFirstUnusedCollectable++] = collectIt;
		Util.SetActive(prefab.gameObject, false);
		mTotalCollectables[(int)gt.itemType]++;
		return true;
	}

	/// <summary>
	/// Puts a piece straight into the capture pool for GameManager's dude, skipping the spawn and
	/// collectable stages. Its MeshCollider and Rigidbody are destroyed so that Update moves it
	/// with the stored velocity. Returns the slot index, or -1 when the pool is full, in which case
	/// one unit of the substance is added instead.
	/// </summary>
	private int CaptureWithoutCollider(Transform prefab, float timeout,
		Substance.Type substance, Vector3 pos, Quaternion rot) {
		if (CapturesFull()) {
			Debug.Log(
				"Ran out of space for gathered objects!  Adding directly to inventory...");
			GameManager.instance.dude.AddSubstance(substance, 1);
			return -1;
		}
		CapturedObject itCapture = new CapturedObject();
		itCapture.dude = GameManager.instance.dude;
		itCapture.xform = Pool.Instantiate(prefab, pos, rot);
		itCapture.angularVelocity = Vector3.zero;
		itCapture.velocity = Vector3.zero;
		itCapture.xform.localScale = spawnStartScale * Vector3.one;
		itCapture.xform.gameObject.layer = LayerMask.NameToLayer("Collectible");
		GatherableTypes gt = itCapture.xform.GetComponent<GatherableTypes>();
		if (gt == null) {
			gt = itCapture.xform.gameObject.AddComponent<GatherableTypes>();
		}
		gt.SetSubstance(substance);
		Util.SetActive(itCapture.xform.gameObject, true);
		MeshCollider mc = itCapture.xform.GetComponent<MeshCollider>();
		if (mc != null) {
			Destroy(mc);
		}
		if (itCapture.xform.rigidbody != null) {
			Destroy(itCapture.xform.gameObject.rigidbody);
		}
		Substance.SetMainTexUVs(itCapture.xform.gameObject.renderer.material, substance);
		int slot = mFirstUnusedCapture++;
		mCaptures[slot] = itCapture;
		return slot;
	}

	/// <summary>
	/// Like CaptureWithoutCollider but into the spawn pool with the given timeout; with no collider
	/// or rigidbody the piece stays where it was put. SpawnWithoutCollision passes 0, so the first
	/// Update moves it on if the collectable pool has room.
	/// </summary>
	private int SpawnWithoutCollider(Transform prefab, float timeout,
		Substance.Type substance, Vector3 pos, Quaternion rot) {
		if (SpawnsFull()) {
			Debug.Log(
				"Ran out of space for spawned prefabs!  Adding directly to inventory...");
			GameManager.instance.dude.AddSubstance(substance, 1);
			return -1;
		}
		SpawningObject itSpawn = new SpawningObject();
		itSpawn.timeout = timeout;
		itSpawn.xform = Pool.Instantiate(prefab, pos, rot);
		itSpawn.xform.parent = mCollectablesParent;
		itSpawn.xform.localScale = spawnStartScale * Vector3.one;
		itSpawn.xform.gameObject.layer = LayerMask.NameToLayer("Collectible");
		itSpawn.xform.renderer.sharedMaterial = PrimManager.instance.debrisMaterial;
		GatherableTypes gt = itSpawn.xform.GetComponent<GatherableTypes>();
		if (gt == null) {
			gt = itSpawn.xform.gameObject.AddComponent<GatherableTypes>();
		}
		gt.SetSubstance(substance);
		Util.SetActive(itSpawn.xform.gameObject, true);
		MeshCollider mc = itSpawn.xform.GetComponent<MeshCollider>();
		if (mc != null) {
			Destroy(mc);
		}
		if (itSpawn.xform.rigidbody != null) {
			Destroy(itSpawn.xform.gameObject.rigidbody);
		}
		Substance.SetMainTexUVs(itSpawn.xform.gameObject.renderer.material, substance);
		int slot = mFirstUnusedSpawn++;
		mSpawns[slot] = itSpawn;
		return slot;
	}

	/// <summary>
	/// Uses the Collectible layer and timingOverride -1, which the full overload ignores, so
	/// spawningTimeout applies.
	/// </summary>
	public bool Spawn(Transform prefab, Substance.Type substance, Vector3 pos, Quaternion rot,
		Vector3 vel, Vector3 angularVel) {
		return Spawn(prefab, substance, pos,
					 rot, vel, angularVel,
 					 LayerMask.NameToLayer("Collectible"),
					 -1.0f);
	}

	public bool Spawn(Transform prefab, Substance.Type substance, Vector3 pos, Quaternion rot,
		Vector3 vel, Vector3 angularVel, LayerMask spawnLayer) {
		return Spawn(prefab, substance, pos,
					 rot, vel, angularVel,
 					 spawnLayer,
					 -1.0f);
	}

	/// <summary>
	/// Spawns a physical piece: it makes sure there is a GatherableTypes, a convex MeshCollider
	/// built from the MeshFilter's mesh and a non-kinematic Rigidbody with gravity, then launches
	/// it with vel and angularVel.
	/// </summary>
	public bool Spawn(Transform prefab, Substance.Type substance, Vector3 pos, Quaternion rot,
		Vector3 vel, Vector3 angularVel, LayerMask spawnLayer, float timingOverride) {
		if (SpawnsFull()) {
			Debug.Log(
				"Ran out of space for spawned prefabs!  Adding directly to inventory...");
			GameManager.instance.dude.AddSubstance(substance, 1);
			return false;
		}
		SpawningObject itSpawn = new SpawningObject();
		itSpawn.timeout = spawningTimeout;
		if (timingOverride > 0.0f) {
			itSpawn.timeout = timingOverride;
		}
		itSpawn.xform = Pool.Instantiate(prefab, pos, rot);
		itSpawn.xform.parent = mCollectablesParent;
		itSpawn.xform.localScale = spawnStartScale * Vector3.one;
		itSpawn.xform.gameObject.layer = spawnLayer;
		GatherableTypes gt = itSpawn.xform.GetComponent<GatherableTypes>();
		if (gt == null) {
			gt = itSpawn.xform.gameObject.AddComponent<GatherableTypes>();
		}
		gt.SetSubstance(substance);
		Util.SetActive(itSpawn.xform.gameObject, true);
		MeshCollider mc = itSpawn.xform.gameObject.GetComponent<MeshCollider>();
		if (mc == null) {
			mc = itSpawn.xform.gameObject.AddComponent<MeshCollider>();
		}
		// Unity requires a convex mesh collider on a non-kinematic Rigidbody.
		mc.convex = true;
		mc.sharedMesh = itSpawn.xform.GetComponent<MeshFilter>().sharedMesh;
		mc.material = collectablePhysicMaterial;
		if (itSpawn.xform.rigidbody == null) {
			itSpawn.xform.gameObject.AddComponent<Rigidbody>();
		}
		// Mass is density / 10 with a floor of 0.1: density 25 gives 2.5, and density 0.5 gives
		// 0.1. Both drag values get a floor of 0.001.
		itSpawn.xform.rigidbody.mass = Mathf.Max(0.1f, Substance.Density(substance) / 10.0f);
		itSpawn.xform.rigidbody.drag = Mathf.Max(0.001f, Substance.Drag(substance));
		itSpawn.xform.rigidbody.angularDrag = Mathf.Max(0.001f, Substance.AngularDrag(substance));
		itSpawn.xform.rigidbody.isKinematic = false;
		itSpawn.xform.rigidbody.useGravity = true;
		itSpawn.xform.rigidbody.velocity = vel;
		itSpawn.xform.rigidbody.angularVelocity = angularVel;
		Substance.SetMainTexUVs(itSpawn.xform.gameObject.renderer.material, substance);
		mSpawns[mFirstUnusedSpawn++] = itSpawn;
		return true;
	}

	public bool CaptureWithoutCollision(Transform prefab, Substance.Type substance,
		Vector3 pos, Quaternion rot) {
		int retVal = CaptureWithoutCollider(prefab, 0.0f, substance,
			pos, rot);
		return retVal >= 0;
	}

	public bool SpawnWithoutCollision(Transform prefab, Substance.Type substance,
		Vector3 pos, Quaternion rot) {
		int retVal = SpawnWithoutCollider(prefab, 0.0f, substance,
			pos, rot);
		return retVal >= 0;
	}

	public void AddDude(Dude d) {
		if (d != null) {
			mDudes.Add(d);
		}
	}

	public void RemoveDude(Dude d) {
		if (d != null) {
			mDudes.Remove(d);
		}
	}

	void Update () {
		// One random spin per frame, 0.5 to 2 on each axis, is shared by all captures and added
		// every frame, so the spin keeps growing while a piece flies.
		Vector3 randomSpin = new Vector3(
			UnityEngine.Random.Range(0.5f, 2.0f),
			UnityEngine.Random.Range(0.5f, 2.0f),
			UnityEngine.Random.Range(0.5f, 2.0f));
		int numRemoved = 0;
		// Captures head for the point half the dude's height above its position.
		for (int capIndex = 0; capIndex < mFirstUnusedCapture; ++capIndex) {
			Dude dudeIt = mCaptures[capIndex].dude;
			Vector3 drawLocation = dudeIt.transform.position;
			drawLocation += dudeIt.height * 0.5f * Vector3.up;
			float r2ToDraw = dudeIt.pickupRadius * dudeIt.pickupRadius;
			Vector3 dirTo = drawLocation - mCaptures[capIndex].xform.position;
			// Within pickupRadius the piece enters the dude's inventory, its children and then the
			// piece itself go through Pool.Destroy, and it counts as removed; continue skips the
			// shift because the slot is now empty.
			if (dirTo.sqrMagnitude < r2ToDraw) {
				dudeIt.AddToInventory(mCaptures[capIndex].xform);
				while (mCaptures[capIndex].xform.childCount > 0) {
					Pool.Destroy(mCaptures[capIndex].xform.GetChild(0).gameObject);
				}
				Pool.Destroy(mCaptures[capIndex].xform.gameObject);
				mCaptures[capIndex].xform = null;
				numRemoved++;
				continue;
			}
			float r2ToShrink = dudeIt.captureRadius * dudeIt.captureRadius;
			if (dirTo.sqrMagnitude < r2ToShrink) {
				Vector3 scaleVec = mCaptures[capIndex].xform.localScale;
				if (scaleVec.x > captureMinimumScale) {
					mCaptures[capIndex].xform.localScale *= 0.95f;
				}
			}
			if (mCaptures[capIndex].xform.rigidbody != null) {
				// Each frame adds 1.01 times the current speed along the direction to the dude,
				// then caps the speed at 10 or nudges it by 0.05 when it is under 0.05. From rest,
				// speed 0 gets the 0.05 nudge; the next frame gives 0.05 + 0.0505 = 0.1005 if
				// aligned, so the speed about doubles per frame until the cap.
				mCaptures[capIndex].xform.rigidbody.velocity += dirTo.normalized *
					(mCaptures[capIndex].xform.rigidbody.velocity.magnitude * 1.01f);
				float velMag = mCaptures[capIndex].xform.rigidbody.velocity.magnitude;
				if (velMag > 10.0f) {
					mCaptures[capIndex].xform.rigidbody.velocity =
						mCaptures[capIndex].xform.rigidbody.velocity.normalized * 10.0f;
				} else if (velMag < 0.05f) {
					mCaptures[capIndex].xform.rigidbody.velocity += dirTo.normalized * 0.05f;
				}
				mCaptures[capIndex].xform.rigidbody.angularVelocity += randomSpin;
			} else {
				// Without a rigidbody the same steering applies to the stored velocity, and
				// position and rotation are integrated here by deltaTime.
				mCaptures[capIndex].velocity += dirTo.normalized *
					(mCaptures[capIndex].velocity.magnitude * 1.01f);
				float velMag = mCaptures[capIndex].velocity.magnitude;
				if (velMag > 10.0f) {
					mCaptures[capIndex].velocity =
						mCaptures[capIndex].velocity.normalized * 10.0f;
				} else if (velMag < 0.05f) {
					mCaptures[capIndex].velocity += dirTo.normalized * 0.05f;
				}
				mCaptures[capIndex].angularVelocity += randomSpin;
				mCaptures[capIndex].xform.position += mCaptures[capIndex].velocity * Time.deltaTime;
				mCaptures[capIndex].xform.localRotation *=
					Quaternion.Euler(mCaptures[capIndex].angularVelocity * Time.deltaTime);
			}

			// Shifts a kept entry down over the removed ones and keeps their order: with four
			// captures and index 1 picked up, index 2 moves to 1 and index 3 to 2, and the count
			// drops to 3.
			if (numRemoved > 0) {
				mCaptures[capIndex - numRemoved] = mCaptures[capIndex];
				mCaptures[capIndex].xform = null;
			}
 		}
		mFirstUnusedCapture -= numRemoved;
		if (mFirstUnusedCapture < 0) {
			Debug.LogError("wtf");
		}

		int numMoved = 0;
		// Go through each collectable.
		for (int collectableIndex = 0;
			collectableIndex < mFirstUnusedCollectable;
			++collectableIndex) {

			// Placed pieces never reach zero; pieces from the spawn pool expire after
			// collectableTimeout.
			mCollectables[collectableIndex].timeout -= Time.deltaTime;
			if (mCollectables[collectableIndex].timeout < 0.0f) {
				Pool.Destroy(mCollectables[collectableIndex].xform.gameObject);
				mCollectables[collectableIndex].xform = null;
				++numMoved;
				continue;
			}
			// Go through each dude - linear time here, but we're pretending
			// there will only be ~8 dudes at once.
			foreach (Dude dudeIt in mDudes) {
				float captureRadiusSquared =
					dudeIt.captureRadius * dudeIt.captureRadius;
				Vector3 dirTo = dudeIt.cog - mCollectables[collectableIndex].xform.position;
				Vector3 dirToTarget = dudeIt.targetVector - mCollectables[collectableIndex].xform.position;
				// A dude captures a piece near its cog or near its targetVector, using
				// captureRadius for both tests.
				if (dirTo.sqrMagnitude < captureRadiusSquared ||
					dirToTarget.sqrMagnitude < captureRadiusSquared) {
					// If the capture pool is full, the piece stays collectable and is tried again
					// next frame.
					if (mFirstUnusedCapture < mCaptures.Length) {
						CapturedObject itCapture = new CapturedObject();
						itCapture.dude = dudeIt;
						itCapture.xform = mCollectables[collectableIndex].xform;
						itCapture.angularVelocity = Vector3.zero;
						itCapture.velocity = Vector3.zero;
						itCapture.xform.gameObject.layer =
							LayerMask.NameToLayer("Collectible");
						mCaptures[mFirstUnusedCapture++] = itCapture;
						// With a rigidbody, the piece becomes nearly massless and ignores gravity,
						// then gets a small push toward the dude's cog; the capture pass steers it
						// from then on.
						if (itCapture.xform.rigidbody != null) {
							itCapture.xform.rigidbody.mass = 0.001f;
							itCapture.xform.rigidbody.isKinematic = false;
							itCapture.xform.rigidbody.useGravity = false;
							itCapture.xform.rigidbody.velocity += dirTo.normalized * 0.05f;
						} else {
							itCapture.xform.position +=
								dirTo.normalized * 0.05f * Time.deltaTime;
						}
						mCollectables[collectableIndex].xform = null;
						++numMoved;
						// Only the first dude in range takes the piece.
						break;
					}
				}
			}
			// Removed slots are null, so only surviving entries are shifted down.
			if (mCollectables[collectableIndex].xform != null && numMoved > 0) {
				mCollectables[collectableIndex - numMoved] = mCollectables[collectableIndex];
				mCollectables[collectableIndex].xform = null;
			}
		}
		mFirstUnusedCollectable -= numMoved;
		if (mFirstUnusedCollectable < 0) {
			Debug.LogError("wtf");
		}
		numMoved = 0;
		for (int spawnIndex = 0; spawnIndex < mFirstUnusedSpawn; ++spawnIndex) {
			mSpawns[spawnIndex].timeout -= Time.deltaTime;
			// When collectables are full, the piece stays spawned and is tried again next frame.
			if (mSpawns[spawnIndex].timeout < 0.0f && mFirstUnusedCollectable < mCollectables.Length) {
				CollectableObject collectIt = new CollectableObject();
				// A promoted piece gets the full collectableTimeout from this point.
				collectIt.timeout = collectableTimeout;
				collectIt.xform = mSpawns[spawnIndex].xform;
				mCollectables[mFirstUnusedCollectable++] = collectIt;
				mSpawns[spawnIndex].xform = null;
				numMoved++;
			} else if (numMoved > 0) {
				// Pieces still waiting, or held back by a full collectable pool, shift down over
				// the promoted ones.
				mSpawns[spawnIndex - numMoved] = mSpawns[spawnIndex];
				mSpawns[spawnIndex].xform = null;
			}
		}
		mFirstUnusedSpawn -= numMoved;
		if (mFirstUnusedSpawn < 0) {
			Debug.LogError("wtf");
		}
	}
}
