/*
 * Gives a formation construct a proximity highlight. Awake builds a child sphere trigger of radius
 * 10 whose ChildTrigger forwards enter and exit events through IChildTriggerInterface to Trigger.
 * Trigger swaps the renderer between a private copy of the highlight material and the shared uber
 * material. While Dude is inside, Update fades an outline on that copy by distance and by whether
 * the cursor is over this construct. A ShapeRemoved callback tears the component down, and
 * OnDestroy unlocks the construct.
 */
using UnityEngine;

public class Formation : MonoBehaviour, IChildTriggerInterface, IConstructShapeRemovedInterface
{
    const float FORMATION_TRIGGER_RADIUS = 10.0f;

	public FormationId id;

	Construct formationConstruct;
	/// <summary>
	/// Set in Awake; while it is true, any shape removal from the construct removes this component.
	/// </summary>
	internal bool destroyOnShapeRemove;

	internal bool dudeInRadius;
	Material dudeNearbyMaterial;
	float outlineWidth;

	GameObject triggerVolume;

	void IConstructShapeRemovedInterface.ShapeRemoved()
	{
		if (destroyOnShapeRemove)
		{
			CleanupImmediately();
		}
	}

    void IChildTriggerInterface.ChildTriggerEnter(Collider coll)
    {
		if (IsDudeColliderReallyInside(coll))
		{
	        Trigger(true);
		}
    }

    void IChildTriggerInterface.ChildTriggerExit(Collider coll)
    {
		if (!IsDudeColliderReallyInside(coll))
		{
			Trigger(false);
		}
    }

	void Awake()
	{
		triggerVolume = new GameObject("Formation Trigger Volume");
		triggerVolume.layer = LayerMask.NameToLayer("PlayerTrigger");
        triggerVolume.transform.position = (collider != null) ? collider.bounds.center : transform.position; //Center on the formation's collider when it has one
        triggerVolume.transform.parent = transform;

		SphereCollider trigger = triggerVolume.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
        trigger.radius = FORMATION_TRIGGER_RADIUS;

		ChildTrigger ct = triggerVolume.AddComponent<ChildTrigger>();
        ct.SetTriggerTarget(this);

		// A copy for this formation only, so the outline values written in Update touch only this
		// construct; OnDestroy destroys it.
		dudeNearbyMaterial = new Material(PrimManager.instance.highlightMaterial);
		outlineWidth = 0.0f;

		//Test to see if Dude is already in range to start
		if (Vector3.SqrMagnitude(GameManager.instance.dude.transform.position - triggerVolume.transform.position) < FORMATION_TRIGGER_RADIUS * FORMATION_TRIGGER_RADIUS)
		{
			// Distance is checked directly, so a Dude already within the radius starts highlighted
			// without waiting for a trigger event.
			Trigger(true);
		}

		destroyOnShapeRemove = true;
		formationConstruct = GetComponent<Construct>();
		formationConstruct.CacheComponents();
    }

	internal void CleanupImmediately()
	{
		// The trigger volume goes at once so no further events arrive, and Trigger(false) puts the
		// shared uber material back before OnDestroy destroys the copy still on the renderer.
		DestroyImmediate(triggerVolume);
		Trigger(false);
		Destroy(this);
	}

	void OnDestroy()
	{
		// Undoes the construction and destruction locks set when the formation was activated.
		formationConstruct.CacheComponents();
		formationConstruct.disableConstruction = false;
		formationConstruct.disableDestruction = false;
		Destroy(dudeNearbyMaterial);
	}

	void Update()
	{
		if (dudeInRadius && collider != null)
		{
			//Get the formation's center in local space to use as the uber shader fade center
			Vector3 pos = collider.bounds.center;
			Vector4 spos = new Vector4(pos.x, pos.y, pos.z, 1);
			// w is 1 so the matrix's translation applies, giving the collider center in the
			// construct's local space.
			spos = transform.worldToLocalMatrix * spos;

			//Do outline alpha transition based on distance
			if (GameManager.instance.constructUnderCursor == formationConstruct)
			{
				// Squared distance over squared radius: at 5 units, 25 / 100 = 0.25, so the target
				// width is 0.75; each frame closes 10% of the gap to it.
				float sqrDistanceRatio = Vector3.SqrMagnitude(GameManager.instance.dude.transform.position - pos) / (FORMATION_TRIGGER_RADIUS * FORMATION_TRIGGER_RADIUS);
				outlineWidth = Mathf.Lerp(outlineWidth, 1.0f - sqrDistanceRatio, 0.1f);
			}
			else
			{
				outlineWidth = Mathf.Lerp(outlineWidth, 0.0f, 0.1f);
			}
			
			//Set uber material
			renderer.sharedMaterial.SetVector("_Center", spos);
			renderer.sharedMaterial.SetVector("_OutlineColor", PrimManager.instance.highlightBlue);
			renderer.sharedMaterial.SetFloat("_OutlineWidth", PrimManager.instance.highlightWidth * outlineWidth);
		}
	}

    void Trigger(bool inside)
    {
        // Acts only on a change of state, and resets outlineWidth so each entry fades in from
        // zero.
        if (dudeInRadius != inside)
        {
            dudeInRadius = inside;
			outlineWidth = 0.0f;

			if (inside)
			{
				renderer.sharedMaterial = dudeNearbyMaterial;
			}
			else
			{
				renderer.sharedMaterial = PrimManager.instance.uberMaterial;
			}
        }
    }

	bool IsDudeColliderReallyInside(Collider coll)
	{
		//At the moment there's a weird anomaly where this trigger has happened even when Dude's actual collider is not inside
		bool ret = false;

		Dude d = coll.GetComponent<Dude>();
		if (d != null)
		{
			// Only colliders carrying Dude count, and Dude's own position must lie within the
			// radius of the formation collider's center.
			ret = Vector3.SqrMagnitude(d.transform.position - collider.bounds.center) <= (FORMATION_TRIGGER_RADIUS * FORMATION_TRIGGER_RADIUS);
		}

		return ret;
	}
}
