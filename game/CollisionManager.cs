/*
 * Gathers collisions queued through AddToCollisionQueue and handles them all together in the next
 * Update. Each collision is dropped when its squared relative speed is under a threshold that
 * rises with collisionDensity. Each contact is then classed as an impact or a slide by angle, and
 * both colliders are raycast to sample their substances. It then sets a physics material, runs
 * crater damage in both directions and triggers a sound. collisionPairs is rebuilt each frame so
 * that a collider pair is handled once per frame. collisionDensity grows with the queue length and
 * the contacts handled, and decays every frame.
 */
using System.Collections.Generic;

using UnityEngine;

public class CollisionManager : MonoBehaviour
{
    const float collisionDensityFade = 3;
    const float collisionDensityThreshold = 1;
    /// <summary>
    /// Constructs heavier than this have their squared speed scaled by mass / 25 after the impact
    /// test.
    /// </summary>
    const float mass_threshold = 25f;
    /// <summary>
    /// The contact loop stops once a count exceeds its limit, so at most 7 impact contacts or 2
    /// slide contacts are handled per collision.
    /// </summary>
    const int maxCollisionContactPoints = 6;
    const int maxSlideContactPoints = 1;

    //I love hacks so much. The parameters are the regular impact and slide
    //thresholds that are hard-coded, plus a scaling factor meant to raise
    //the threshold as the collisions become more dense. The values themselves are just the best
    //roundish numbers we could arrive at through tuning.
    //All should be non-negative.
    const float impact_threshold_base = 0.012f;
    const float slide_threshold_base = 0.05f;
    const float impact_threshold_scale = 0.05f;
    const float slide_threshold_scale = 0.05f;
    const float maxImpactThreshold = 1;

    /// <summary>
    /// Contacts whose absolute normal-velocity dot is below this are slides; collisions from
    /// OnCollisionStay use the looser 0.5.
    /// </summary>
    const float hitAngleThreshold = 0.25f;
    const float hitAngleThresholdStatic = 0.5f;


    enum CollisionType
    {
        Impact,
        Slide
    }

    /// <summary>
    /// Holds one collision until the next Update; fromOnCollisionStay widens the range of angles
    /// classed as slides.
    /// </summary>
    public class QueuedCollision
    {
        public Collision collision;
        public Construct construct;
        public bool fromOnCollisionStay;

        public QueuedCollision(Collision col, Construct c, bool fromStay)
        {
            collision = col;
            construct = c;
            fromOnCollisionStay = fromStay;
        }
    }

    List<QueuedCollision> collisionQueue = new List<QueuedCollision>();
    /// <summary>
    /// Maps a thisCollider to the other colliders already given a sound this frame; lookups check
    /// both orders of a pair.
    /// </summary>
    Dictionary<Collider, List<Collider>> collisionPairs = new Dictionary<Collider, List<Collider>>();

    /// <summary>
    /// Rigidbodies that passed the momentum test in CraterCheck; it is cleared after each batch.
    /// </summary>
    HashSet<Rigidbody> collidingRigidbodys = new HashSet<Rigidbody>();

    /// <summary>
    /// Grows with the number of collisions, raises both thresholds while above 1, and decays toward
    /// zero in Update.
    /// </summary>
    float collisionDensity = 1f;

    /// <summary>
    /// Reused for every contact instead of being created per contact.
    /// </summary>
    RaycastHit hitOther, hitThis;
    Ray rayOther = new Ray(Vector3.zero, Vector3.zero);
    Ray rayThis = new Ray(Vector3.zero, Vector3.zero);

    public static CollisionManager instance
    {
        get { return Singleton<CollisionManager>.instance; }
    }

    /// <summary>
    /// The collision is only handled at the next Update, together with everything else queued
    /// before it.
    /// </summary>
    public void AddToCollisionQueue(Collision collision, Construct construct, bool fromStay = false)
    {
        collisionQueue.Add(new QueuedCollision(collision, construct, fromStay));
    }

    /// <summary>
    /// worldInfo1 is the moving side, whose construct's rigidbody supplies the mass, and worldInfo2
    /// is the struck surface. Its destruction momentum must lie in [0, 1000), and speed times mass
    /// must exceed it. A durability difference of 50 passes 10 as the last argument, while 5 is
    /// clamped up to 2.
    /// </summary>
    private void CraterCheck(WorldSampleInfo worldInfo1, WorldSampleInfo worldInfo2, Vector3 velocity)
    {
        if (worldInfo1.construct != null &&
                Substance.GetImpactDestructionMomentum(worldInfo2.substance) >= 0 &&
                Substance.GetImpactDestructionMomentum(worldInfo2.substance) < 1000f)
        {
            Rigidbody otherrb = worldInfo1.construct.GetComponent<Rigidbody>();

            if (otherrb != null && (velocity.magnitude * otherrb.mass) > Substance.GetImpactDestructionMomentum(worldInfo2.substance))
            {
                collidingRigidbodys.Add(otherrb);

                float durability = Substance.Durability(worldInfo1.substance) - Substance.Durability(worldInfo2.substance);
                if (durability >= 0)
                {
                    float decel = DestructionManager.instance.Crater(worldInfo2, velocity, otherrb,
                                                                Mathf.Clamp(durability * .2f, 2f, 20f));
                    if (decel >= 0 && otherrb != null)
                    {
                        // Pushes the body toward velocity * (1 - decel) by adding the gap between
                        // that and its current velocity.
                        otherrb.AddForce((velocity * (1f - decel)) - otherrb.velocity);
                    }
                }
            }
        }
    }

    private void HandleCollision(QueuedCollision qcollision)
    {
        Collision collision = qcollision.collision;
        Rigidbody rb = qcollision.construct.rigidbody;

        if (rb == null)
        {
            return;
        }

        float impact_threshold = impact_threshold_base;
        float slide_threshold = slide_threshold_scale;
        // Each unit of density above 1 adds 0.05 to both thresholds. At density 3 the impact
        // threshold is 0.012 + 0.1 = 0.112 and the slide threshold is 0.05 + 0.1 = 0.15; the
        // impact threshold is capped at 1.
        if (collisionDensity > 1)
        {
            impact_threshold = impact_threshold + ((collisionDensity - 1) * impact_threshold_scale);
            impact_threshold = Mathf.Min(impact_threshold, maxImpactThreshold);
            slide_threshold = slide_threshold + ((collisionDensity - 1) * slide_threshold_scale);
        }

        // Squared speed is compared directly, so the base impact threshold of 0.012 matches a
        // speed of about 0.11.
        var rawMagnitudeSq = collision.relativeVelocity.sqrMagnitude;

        var isImpact = rawMagnitudeSq > impact_threshold;

        if (!isImpact)
        {
            return;
        }

        // The impact test has already passed here, so this scaling only affects the slide test and
        // the impact volume; a mass of 50 doubles it.
        if (rb.mass > mass_threshold)
        {
			// awkward
			// scale collision by high mass parts
			// exponetially treat hitting something hard to using something heavy?
            rawMagnitudeSq *=  rb.mass / mass_threshold;
        }

        int impactCount = 0;
        int slideCount = 0;

        for (int i = 0; i < collision.contacts.Length; ++i)
        {
            var contact = collision.contacts[i];

            // Skips contacts whose collider pair was already sounded this frame, in either order.
            if ((collisionPairs.ContainsKey(contact.otherCollider) && collisionPairs[contact.otherCollider].Contains(contact.thisCollider)) ||
                (collisionPairs.ContainsKey(contact.thisCollider) && collisionPairs[contact.thisCollider].Contains(contact.otherCollider)))
            {
                continue;
            }

            //Determine type
            CollisionType type;

            // A value near 0 means the motion runs along the surface, and near 1 means it strikes
            // head on.
            var dot = Mathf.Abs(Vector3.Dot(contact.normal, collision.relativeVelocity.normalized));

            // A dot of 0.3 counts as an impact for a new collision but as a slide for one reported
            // from OnCollisionStay.
            if (dot < hitAngleThreshold ||
                (qcollision.fromOnCollisionStay && dot < hitAngleThresholdStatic))
            {
                type = CollisionType.Slide;

                // Slides must also pass the slide threshold; impacts already passed theirs above.
                if (rawMagnitudeSq < slide_threshold)
                {
                    continue;
                }
            }
            else
            {
                type = CollisionType.Impact;
            }

            // rayOther starts 0.1 out along the normal and points back, and rayThis starts at the
            // contact and points along the normal. Both must hit within 10 units; otherwise the
            // contact makes no sound, adds no pair and is not counted.
            rayOther.origin = contact.point + 0.1f * contact.normal;
            rayOther.direction = -contact.normal;
            rayThis.origin = contact.point;
            rayThis.direction = contact.normal;

            if (contact.otherCollider.Raycast(rayOther, out hitOther, 10.0f) &&
                contact.thisCollider.Raycast(rayThis, out hitThis, 10.0f))
            {
                WorldSampleInfo worldInfoOther = WorldSampler.GetInfo(hitOther);
                WorldSampleInfo worldInfoThis = WorldSampler.GetInfo(hitThis);

                //Change physics material
                Substance.Type sub1 = worldInfoOther.substance;
                Substance.Type sub2 = worldInfoThis.substance;

                 // The other side's substance material is put on the Construct of the other
                 // collider, if it has one.
                 PhysicMaterial material = Substance.GetPhysicsMaterial(sub1);
                if (material != null)
                {
                    Construct construct = contact.otherCollider.GetComponent<Construct>();
                    if (construct != null)
                    {
                        construct.collider.sharedMaterial = material;
                    }
                }

                //Damage check
                CraterCheck(worldInfoThis, worldInfoOther, collision.relativeVelocity);
                // Damage is checked both ways, with the velocity reversed for the opposite side.
                CraterCheck(worldInfoOther, worldInfoThis, -collision.relativeVelocity);

                string eventName;
                float eventVolume;
                if (type == CollisionType.Impact)
                {
                    eventName = Substance.GetCollisionSoundEventName(sub1, sub2);
					// dot product get us the dirty worldPos from rotated velocity? hacky
					// so bigger values == more valid bounce in our direction
                    eventVolume = SoundEventManager.instance.impactBaseVolume + (rawMagnitudeSq * SoundEventManager.instance.impactStrengthVolumeModifier * (dot));
                    if (SoundEventManager.Verbose)
                    {
                        Debug.Log("Impact " + Substance.Category(sub1) + " with " + Substance.Category(sub2));
                    }
                    ++impactCount;
                }
                else
                {
                    eventName = Substance.GetSlideSoundEventName(sub1, sub2);
					//(relativeVelocity.magnitude * (1-dot)) gets the shitty pos of collision from the velocity
                    eventVolume = SoundEventManager.instance.slideBaseVolume + (collision.relativeVelocity.magnitude * SoundEventManager.instance.slideStrengthVolumeModifier * (1-dot));
                    if (SoundEventManager.Verbose)
                    {
                        Debug.Log("Slide. volume " + eventVolume);
                    }
                    ++slideCount;
                }

                SoundEventManager.Trigger(eventName, contact.point, eventVolume );

                // A pair is recorded only after its sound is triggered.
                if (!collisionPairs.ContainsKey(contact.thisCollider))
                {
                    collisionPairs[contact.thisCollider] = new List<Collider>();
                }

                collisionPairs[contact.thisCollider].Add(contact.otherCollider);

                if (impactCount > maxCollisionContactPoints || slideCount > maxSlideContactPoints)
                {
                    break;
                }
            }
        }

        // Adds the handled contacts minus one, so 3 contacts add 2 and a collision with none
        // lowers the density by 1.
        collisionDensity += (impactCount + slideCount) - 1;
    }

    void Update()
    {
        if (collisionQueue.Count > 0)
        {
            // Density is raised to at least the batch size, so 8 queued collisions set it to 8
            // before handling.
            if (collisionQueue.Count > collisionDensity)
            {
                collisionDensity = collisionQueue.Count;
            }
            // A new dictionary per batch limits pair filtering to one frame's queue.
            collisionPairs = new Dictionary<Collider, List<Collider>>();
            foreach (var element in collisionQueue)
            {
                HandleCollision(element);
            }
            collisionQueue.Clear();

            collidingRigidbodys.Clear();
        }

        // The density is multiplied by min(0.5, 3 * deltaTime): at 60 fps that is 0.05, so 95% is
        // lost each frame. Values at or below 0.1, negatives included, are set to 0.
        if (collisionDensity > 0.1f)
        {
            collisionDensity *= Mathf.Min(0.5f, 3f * Time.deltaTime);
        }
        else
        {
            collisionDensity = 0;
        }
    }
}
