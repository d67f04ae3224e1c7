using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's character. Its controls set the locomotion and action states and the movement
/// values that DudeAnim plays; gathered pieces, substances and newly found shapes go through it into
/// the player's inventories.
/// </summary>
[RequireComponent(typeof(Rigidbody), typeof(ArmAnimator))]
public class Dude : Entity
{
    public enum Loco
    {
        Stand,
        Walk,
        WalkBack,
        Run,
        RunBack,
        Sprint,
        SprintBack,
        Jump,
        AirJump,
        Fall,
        Glide,
        Plunge,
        Bounce,
        Land,
        Slide,
        Benched
    }

    public enum Action
    {
        None,
        Conjure,
        Build,
        Reap,
        Pose,
        LookBack,
        Twiddle,
        TakeDamageFromSubstance
    }

    public enum React
    {
        None,
        Hit,
        Bounce
    }

    public Loco loco = Loco.Stand;
    public Action action = Action.None;
    public React react = React.None;
    // Seconds since action last changed.
    public float actionTime;
    // Something is held in the left hand.
    public bool holden;
    public bool lastBackwards;
    public float runSpeed = 6.0f;
    // How far into a run the dude is, 0 to 1.
    public float runSpeedModifier = 1.0f;

    // The ground under the dude, as its controls last sampled it.
    public WorldSampleInfo underFootWorldInfo = new WorldSampleInfo();
    public Vector3 lastGroundNorm = Vector3.up;
    // Height of the feet over that ground.
    public float altitude;

    // Gathered pieces within pickupRadius of the dude's middle go into the inventory; collectables
    // within captureRadius of its cog or its target start flying to it.
    public float pickupRadius = 1.0f;
    public float captureRadius = 6.0f;
    // The point the dude works on; it starts at the dude's cog.
    public Vector3 targetVector;

    // Set when the dude has left the playable world.
    public bool iOutOfWorld;

    public WorkBench currentBench;
    public ExplorationCamera cam;

    // Catalogue shapes this dude found first, in order.
    internal List<PrimManager.BasicPrimitive> discoveryList = new List<PrimManager.BasicPrimitive>();

    Action lastAction;

    public Vector3 rootPos
    {
        get { return transform.position; }
    }

    protected override void Awake()
    {
        base.Awake();
        lastAction = action;
        targetVector = cog;
    }

    /// <summary>
    /// The world bench and the scene's exploration camera are the defaults, and the camera follows
    /// this dude unless it already has a target. The dude joins the gatherables once.
    /// </summary>
    void Start()
    {
        if (currentBench == null)
        {
            currentBench = WorldConstructionBench.instance;
        }
        if (cam == null)
        {
            cam = FindObjectOfType(typeof(ExplorationCamera)) as ExplorationCamera;
        }
        if (cam != null && cam.target == null)
        {
            cam.target = transform;
        }
        Gatherables gatherables = Gatherables.instance;
        if (gatherables != null && !gatherables.mDudes.Contains(this))
        {
            gatherables.AddDude(this);
        }
        // The character's gear: the hand first, from the gear table.
        GearManager gear = GearManager.instance;
        if (gear != null && gear.DamageTable == null)
        {
            gear.Init();
        }
    }

    protected override void Update()
    {
        base.Update();
        if (action != lastAction)
        {
            lastAction = action;
            actionTime = 0;
        }
        else
        {
            actionTime += Time.deltaTime;
        }
        if (underFootWorldInfo != null && underFootWorldInfo.gameObject != null)
        {
            lastGroundNorm = underFootWorldInfo.normal;
            altitude = Vector3.Dot(rootPos - underFootWorldInfo.point, up);
        }
    }

    void OnDestroy()
    {
        Gatherables gatherables = Gatherables.instance;
        if (gatherables != null && gatherables.mDudes != null)
        {
            while (gatherables.mDudes.Contains(this))
            {
                gatherables.RemoveDude(this);
            }
        }
    }

    /// <summary>
    /// A gathered piece gives what its GatherableTypes says: one of its substance, or the tile or
    /// shape it is, into the shape inventory.
    /// </summary>
    public void AddToInventory(Transform item)
    {
        GatherableTypes gt = item.GetComponent<GatherableTypes>();
        switch (gt.itemType)
        {
            case GatherableTypes.ItemType.SUBSTANCE:
                AddSubstance(gt.substance, 1);
                break;
            case GatherableTypes.ItemType.TILE:
            case GatherableTypes.ItemType.SHAPE:
                Prim prim = item.GetComponent<Prim>();
                if (prim != null)
                {
                    PrimManager.instance.AddShapeToInventory(prim.primIndex);
                }
                break;
        }
    }

    public void AddSubstance(Substance.Type substance, int amount)
    {
        PrimManager.instance.playerSubstanceInventory.amount[Substance.Index(substance)] += amount;
        if (UIInGameHud.instance != null)
        {
            UIInGameHud.instance.UpdateSubstanceCounter();
        }
    }

    /// <summary>
    /// A catalogue shape broken by the dude counts as discovered. Custom shapes (indices past the
    /// catalogue) are not discoveries.
    /// </summary>
    public void AddToDiscoveryList(ShapeDetail sd)
    {
        PrimManager.BasicPrimitive bp = (PrimManager.BasicPrimitive)sd.shapeIndex;
        if (bp <= PrimManager.BasicPrimitive.NONE || bp >= PrimManager.BasicPrimitive.PRIMITIVE_COUNT)
        {
            return;
        }
        if (!PrimManager.instance.HaveWeDiscovered(bp))
        {
            discoveryList.Add(bp);
        }
        PrimManager.instance.DiscoverPrimitive(bp);
    }
}
