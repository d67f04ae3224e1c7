using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The bench of the world itself: every construct standing in the world, kept by its myIndex,
/// their remeshing, and their saving. Constructs with a body of their own are debris and are
/// saved apart from the rest ("debris" against "data"), each as a ConstructionInfoList of records
/// with their world pose.
/// </summary>
public class WorldConstructionBench : WorkBench {
	public static WorldConstructionBench instance { get { return Singleton<WorldConstructionBench>.instance; } }

	public Substance.Type activeBuildSubstance = Substance.Type.TYPE_62;
	public GameObject worldInteractiveObjectParent;
	internal int constructCounter;
	// The construct the player is building at the bench.
	internal Construct construct;
	internal bool shapesInitialized;
	internal bool constructsFinishedLoading;

	Dictionary<int, Construct> worldConstructs = new Dictionary<int, Construct>();
	HashSet<Construct> remeshQueue = new HashSet<Construct>();
	// Formations read from the save are handed on once the level is triggered.
	List<KeyValuePair<Construct, int>> pendingFormations = new List<KeyValuePair<Construct, int>>();
	int nextConstructIndex = 1;

	void Awake() {
		if (worldInteractiveObjectParent == null) {
			worldInteractiveObjectParent = new GameObject("World Interactive Objects");
		}
	}

	void Start() {
		shapesInitialized = true;
	}

	void Update() {
		if (remeshQueue.Count == 0) {
			return;
		}
		List<Construct> batch = new List<Construct>(remeshQueue);
		remeshQueue.Clear();
		foreach (Construct c in batch) {
			if (c == null) continue;
			if (c.GetNumShapes() == 0) {
				HandleEmptyConstruct(c);
			} else if (c.shapesActive) {
				c.ToMesh();
			} else {
				c.RecreateRenderMesh();
			}
		}
	}

	public Construct GetWorldConstruct(int index) {
		Construct c;
		if (worldConstructs.TryGetValue(index, out c) && c != null) {
			return c;
		}
		return null;
	}

	public Construct[] GetWorldConstructs() {
		List<Construct> all = new List<Construct>();
		foreach (Construct c in worldConstructs.Values) {
			if (c != null) all.Add(c);
		}
		return all.ToArray();
	}

	public List<Construct> GetAllMasterConstructs() {
		List<Construct> masters = new List<Construct>();
		foreach (Construct c in GetWorldConstructs()) {
			if (c.masterConstruct) masters.Add(c);
		}
		return masters;
	}

	public Construct GetFirstMasterConstruct() {
		List<Construct> masters = GetAllMasterConstructs();
		return masters.Count > 0 ? masters[0] : null;
	}

	public Construct MakeConstruct() {
		return Construct.CreateEmpty("Construct");
	}

	/// <summary>
	/// Registers c under its own index when that is free, otherwise under the next free one.
	/// </summary>
	public void AddToWorldConstructs(Construct c) {
		Construct there = GetWorldConstruct(c.myIndex);
		if (c.myIndex < 0 || (there != null && there != c)) {
			while (GetWorldConstruct(nextConstructIndex) != null) {
				nextConstructIndex++;
			}
			c.SetIndex(nextConstructIndex);
		}
		nextConstructIndex = Mathf.Max(nextConstructIndex, c.myIndex + 1);
		worldConstructs[c.myIndex] = c;
		if (c.transform.parent == null) {
			c.transform.parent = worldInteractiveObjectParent.transform;
		}
	}

	/// <summary>
	/// Links c's shapes among themselves and with every construct whose bounds meet its own.
	/// </summary>
	public void FullyConnectWithNeighbors(Construct c) {
		c.FindAllFaceConnections(c);
		Bounds bounds = c.GetWorldBounds();
		bounds.extents += Vector3.one * 0.05f;
		foreach (Construct other in GetWorldConstructs()) {
			if (other == c || !bounds.Intersects(other.GetWorldBounds())) continue;
			c.FindAllFaceConnections(other);
		}
	}

	/// <summary>
	/// Drops the links of c, and of those touching it, that no longer hold, then queues them all
	/// for a new mesh.
	/// </summary>
	public void RestructureConstructGraphForConstruct(Construct c) {
		c.DropStaleConnections();
		foreach (Construct other in GetWorldConstructs()) {
			if (other == c) continue;
			other.DropStaleConnections();
		}
		AddConstructToRemesh(c);
		foreach (Construct other in c.GetTouchedConstructs()) {
			AddConstructToRemesh(other);
		}
	}

	public void AddConstructToRemesh(Construct c) {
		if (c != null) {
			remeshQueue.Add(c);
		}
	}

	public void HandleEmptyConstruct(Construct c) {
		DeleteConstructFromWorld(c, false);
	}

	/// <summary>
	/// The gear's aim and the target go when they are on shape shapeIndex of c.
	/// </summary>
	public void ClearSelectionIfOnConstruct(Construct c, int shapeIndex) {
		GearManager gm = GearManager.instance;
		if (gm == null) {
			return;
		}
		if (gm.ActiveMineable != null && gm.ActiveMineable.c == c && gm.ActiveMineable.sd != null && gm.ActiveMineable.sd.indexInConstruct == shapeIndex) {
			gm.ActiveMineable = null;
		}
		if (gm.TargetMineable != null && gm.TargetMineable.c == c && gm.TargetMineable.sd != null && gm.TargetMineable.sd.indexInConstruct == shapeIndex) {
			gm.TargetMineable = null;
		}
	}

	/// <summary>
	/// The gear's aim and the target go when they are anywhere on c.
	/// </summary>
	public void ClearSelectionIfOnConstruct(Construct c) {
		GearManager gm = GearManager.instance;
		if (gm == null) {
			return;
		}
		if (gm.ActiveMineable != null && gm.ActiveMineable.c == c) {
			gm.ActiveMineable = null;
		}
		if (gm.TargetMineable != null && gm.TargetMineable.c == c) {
			gm.TargetMineable = null;
		}
	}

	public void RemoveFromMouseConstructs(Construct c) {
		if (GameManager.instance != null && GameManager.instance.constructUnderCursor == c) {
			GameManager.instance.constructUnderCursor = null;
		}
	}

	/// <summary>
	/// Takes c out of the world and destroys it. A reaped construct first tells its components.
	/// </summary>
	public void DeleteConstructFromWorld(Construct c, bool reaped) {
		if (c == null) {
			return;
		}
		if (reaped) {
			c.NotifyReaped();
		}
		ClearSelectionIfOnConstruct(c);
		RemoveFromMouseConstructs(c);
		if (FormationManager.instance != null) {
			FormationManager.ResetMatch(c);
		}
		List<Construct> touched = c.GetTouchedConstructs();
		if (GetWorldConstruct(c.myIndex) == c) {
			worldConstructs.Remove(c.myIndex);
		}
		remeshQueue.Remove(c);
		c.Destroy();
		foreach (Construct other in touched) {
			AddConstructToRemesh(other);
		}
		if (construct == c) {
			construct = null;
		}
		Destroy(c.gameObject);
	}

	// ---- saving ----

	public static void ResetCallback() {
		if (instance != null) {
			instance.RemoveConstructs(false);
		}
	}

	public static void ResetDebrisCallback() {
		if (instance != null) {
			instance.RemoveConstructs(true);
		}
	}

	void RemoveConstructs(bool debris) {
		foreach (Construct c in GetWorldConstructs()) {
			if (IsDebris(c) == debris) {
				DeleteConstructFromWorld(c, false);
			}
		}
	}

	static bool IsDebris(Construct c) {
		return c.rigidbody != null;
	}

	public object SaveConstructsCallback() {
		return SaveList(false);
	}

	public object SaveDebrisCallback() {
		return SaveList(true);
	}

	ConstructionInfoList SaveList(bool debris) {
		List<ConstructInfoBase> infos = new List<ConstructInfoBase>();
		foreach (Construct c in GetWorldConstructs()) {
			if (IsDebris(c) != debris || c.GetNumShapes() == 0) continue;
			c.UpdateShapeDetailTransforms();
			infos.Add(c.ToFixedInfo());
		}
		return new ConstructionInfoList() { infos = infos.ToArray() };
	}

	public IEnumerator LoadConstructs() {
		constructsFinishedLoading = false;
		yield return StartCoroutine(PatternsSaveInterface.instance.RetreiveData("data", typeof(ConstructionInfoListBase), new PatternsSaveInterface.LoadCallback(LoadConstructsCallback), true));
		constructsFinishedLoading = true;
	}

	public IEnumerator LoadDebris() {
		yield return StartCoroutine(PatternsSaveInterface.instance.RetreiveData("debris", typeof(ConstructionInfoListBase), new PatternsSaveInterface.LoadCallback(LoadDebrisCallback), true));
	}

	IEnumerator LoadConstructsCallback(object retreived) {
		LoadList(retreived as ConstructionInfoList, false);
		yield break;
	}

	IEnumerator LoadDebrisCallback(object retreived) {
		LoadList(retreived as ConstructionInfoList, true);
		yield break;
	}

	/// <summary>
	/// Rebuilds the constructs of a list under their saved indices, snaps the snapped records onto
	/// the construct they name, links everything up and meshes it.
	/// </summary>
	void LoadList(ConstructionInfoList cil, bool debris) {
		if (cil == null || cil.infos == null) {
			Debug.Log("no world constructs in " + (debris ? "debris" : "data"));
			return;
		}
		List<Construct> loaded = new List<Construct>();
		List<ConstructInfoSnapped01> snapped = new List<ConstructInfoSnapped01>();
		List<Construct> snappedConstructs = new List<Construct>();
		foreach (ConstructInfoBase info in cil.infos) {
			Construct c = null;
			int formationIndex = -1;
			if (info is ConstructInfoFixed01) {
				ConstructInfoFixed01 fi = (ConstructInfoFixed01)info;
				c = Construct.FromFixedInfo(fi);
				formationIndex = fi.formationIndex;
			} else if (info is ConstructInfoSnapped01) {
				ConstructInfoSnapped01 si = (ConstructInfoSnapped01)info;
				c = Construct.ForPattern(si);
				c.gameObject.layer = LayerMask.NameToLayer(si.ugLayer ? "UGConstruct" : "WorldConstructs");
				formationIndex = si.formationIndex;
				snapped.Add(si);
				snappedConstructs.Add(c);
			} else {
				Debug.Log("UNKNOWN CONSTRUCT TYPE in world data!");
				continue;
			}
			c.name = "Construct" + constructCounter++;
			AddToWorldConstructs(c);
			if (debris) {
				c.gameObject.AddComponent<Rigidbody>();
			}
			if (formationIndex >= 0) {
				pendingFormations.Add(new KeyValuePair<Construct, int>(c, formationIndex));
			}
			loaded.Add(c);
		}
		for (int i = 0; i < snapped.Count; i++) {
			ConstructInfoSnapped01 si = snapped[i];
			Construct target = GetWorldConstruct(si.constructConnection);
			if (target != null && target != snappedConstructs[i]) {
				snappedConstructs[i].SnapToConstruct(target, si.constructConnectionShapeIndex, si.faceOfOtherShape, si.connectedShapeIndex, si.faceOfConnectedShape, si.twistOfSingleConnection);
			}
		}
		foreach (Construct c in loaded) {
			FullyConnectWithNeighbors(c);
		}
		foreach (Construct c in loaded) {
			Dictionary<int, ShapeDetail>.Enumerator it = c.GetShapeDetailEnumerator();
			while (it.MoveNext()) {
				ShapeDetail sd = it.Current.Value;
				for (int f = 0; f < sd.GetNumFaces(); f++) {
					TileCoverDetail tcd = sd.GetTileCoverDetail(f);
					if (tcd != null) {
						tcd.constructParentId = c.myIndex;
						tcd.FindTileConnections(sd, c);
					}
				}
			}
		}
		foreach (Construct c in loaded) {
			c.RecreateRenderMesh();
		}
	}

	/// <summary>
	/// The level has started: the loaded formations come alive and every static construct holds
	/// itself in place again.
	/// </summary>
	public void Trigger() {
		foreach (KeyValuePair<Construct, int> kv in pendingFormations) {
			if (kv.Key != null && FormationManager.instance != null) {
				FormationManager.instance.SetupFormation(kv.Key, kv.Value);
			}
		}
		pendingFormations.Clear();
		foreach (Construct c in GetWorldConstructs()) {
			if (!IsDebris(c)) {
				c.ActivateStaticTruss();
			}
		}
	}
}
