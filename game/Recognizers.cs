/*
 * Describes nine formations (eight bombs and a plunger) and what each turns into. Each class
 * subclasses FormationRecognizer under its own FormationId and overrides two hooks.
 * FillFormationDescription sets the shape count, fills one ShapeDetail per slot, and adds
 * connection arrays to each shape's list in shapeConnectionSets. In those arrays the position is a
 * slot of the owning shape and a non-null entry holds a shapeIndex of 0, 1 or 2, which are the
 * shapeDetails positions. ReplaceWithFormation acts on the matched Construct: most classes attach
 * a bomb component and arm it at the construct's center, Conical and Ice queue explosions through
 * DestructionManager, and the plunger calls Ready.
 */
using UnityEngine;

/// <summary>
/// Three-shape formation of Brimstone, Brimstone and Starene whose match becomes an armed BeamBomb
/// component on the construct.
/// </summary>
public class BeamBombRecognizer : FormationRecognizer
{
    public BeamBombRecognizer() : base(FormationId.BOMB_BEAM) { }

    /// <summary>
    /// Builds a six-slot array in which only slots face1 and face2 are filled; the other four stay
    /// null. If face1 equals face2, the second assignment replaces the first, so only shape2 is
    /// kept. A face outside 0 to 5 throws IndexOutOfRangeException. The length 6 matches the first
    /// ShapeDetail argument of shape 1, which is the only shape whose set receives these arrays.
    /// </summary>
    ShapeConnection[] SetupCubeToPyramidConnections(int face1, int face2, int shape1, int shape2)
    {
        ShapeConnection[] ret = new ShapeConnection[6];

        ret[face1] = new ShapeConnection();
        ret[face1].shapeIndex = shape1;

        ret[face2] = new ShapeConnection();
        ret[face2].shapeIndex = shape2;

        return ret;
    }

    /// <summary>
    /// Lays out three shapes and their links. Shape 0 links to shape 1. Shape 2 links to shape 1
    /// through any one of six slots. Shape 1 sits between shape 0 and shape 2 on opposite slots.
    /// </summary>
    protected override void FillFormationDescription(FormationDescription fd)
    {
        // Every later line writes shapeDetails and shapeConnectionSets at positions 0 to 2, so
        // this count must match the highest position used plus one.
        fd.SetShapeCount(3);

        // Define shapes
        fd.shapeDetails[0] = new ShapeDetail(5, Substance.ByName("Brimstone"), 3);
        // The first argument of each ShapeDetail (5, 6, 6) equals the length of the connection
        // arrays added for that shape below, so slot indices stay in range.
        fd.shapeDetails[1] = new ShapeDetail(6, Substance.ByName("Brimstone"), 4);
        fd.shapeDetails[2] = new ShapeDetail(6, Substance.ByName("Starene"), 4);

        // Set connection definitions
        {
            // Shape 0 has five slots, and only slot 0 names a neighbour, shape 1.
            ShapeConnection[] curConSeries = new ShapeConnection[5];
            curConSeries[0] = new ShapeConnection(1);
            fd.shapeConnectionSets[0].Add(curConSeries);
        }

        {
            // A fresh array is created on each pass, so the six entries in set 2 are independent.
            // Each one names shape 1 in a different slot, 0 through 5, with the other slots null.
            for (int i = 0; i < 6; ++i)
            {
                ShapeConnection[] curConSeries = new ShapeConnection[6];
                curConSeries[i] = new ShapeConnection(1);
                fd.shapeConnectionSets[2].Add(curConSeries);
            }
        }

        {
            // PYRAMID
            int small = 0;
            // The six arrays cover the slot pairs (1,3), (2,4) and (0,5) in both orientations. In
            // every one, shape 0 is in the first slot and shape 2 in the opposite slot.
            int medium = 2;

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    1,
                    3,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    3,
                    1,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    2,
                    4,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    4,
                    2,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    0,
                    5,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    5,
                    0,
                    small,
                    medium));
        }
    }

    /// <summary>
    /// Adds the BeamBomb before arming it, because ArmBomb is called on that new component and is
    /// given the construct, its center and 2.4f. Like every ReplaceWithFormation in this file, it
    /// returns false.
    /// </summary>
    protected override bool ReplaceWithFormation(Construct c)
    {
        BeamBomb b = c.gameObject.AddComponent<BeamBomb>();
        b.ArmBomb(c, c.GetCenter(), 2.4f);

        return false;
    }
}

/// <summary>
/// All three shapes are Brimstone. Shapes 1 and 2 carry the third ShapeDetail arguments 4 and 8,
/// which ReplaceWithFormation later looks up to aim the blast.
/// </summary>
public class ConicalBombRecognizer : FormationRecognizer
{
    public ConicalBombRecognizer() : base(FormationId.BOMB_CONICAL) { }

    ShapeConnection[] SetupCubeToPyramidConnections(int face1, int face2, int shape1, int shape2)
    {
        ShapeConnection[] ret = new ShapeConnection[6];

        ret[face1] = new ShapeConnection();
        ret[face1].shapeIndex = shape1;

        ret[face2] = new ShapeConnection();
        ret[face2].shapeIndex = shape2;

        return ret;
    }

    protected override void FillFormationDescription(FormationDescription fd)
    {
        fd.SetShapeCount(3);

        // Define shapes
        fd.shapeDetails[0] = new ShapeDetail(5, Substance.ByName("Brimstone"), 3);
        fd.shapeDetails[1] = new ShapeDetail(6, Substance.ByName("Brimstone"), 4);
        // The third argument 8 here and 4 on shape 1 are the only values ReplaceWithFormation
        // checks, so changing either breaks the direction calculation.
        fd.shapeDetails[2] = new ShapeDetail(5, Substance.ByName("Brimstone"), 8);

        // Set connection definitions
        {
            // CORNERS
            ShapeConnection[] curConSeries = new ShapeConnection[5];

            // Attached to the weak matter which, currently next to only itself, so anywhere directly north counts
            curConSeries[0] = new ShapeConnection();
            curConSeries[0].shapeIndex = 1;

            // The same array instance goes into both set 0 and set 2. Any later change to one
            // shape's connections would therefore also change the other's.
            fd.shapeConnectionSets[0].Add(curConSeries);
            fd.shapeConnectionSets[2].Add(curConSeries);
        }

        {
            // RIMS
            int small = 0;
            int medium = 2;

            // Same six opposite-slot pairings as the other three-shape recognizers: shape 0 on one
            // side of shape 1 and shape 2 on the opposite side.
            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    1,
                    3,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    3,
                    1,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    2,
                    4,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    4,
                    2,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    0,
                    5,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    5,
                    0,
                    small,
                    medium));
        }
    }

    /// <summary>
    /// Finds the centers of the shapes whose shapeIndex is 4 and 8, points a cone from the first
    /// toward the second, and queues a conical explosion instead of attaching a bomb component.
    /// </summary>
    protected override bool ReplaceWithFormation(Construct c)
    {
        // Both positions start at the origin. If no shape with index 8 or 4 is found, the missing
        // end stays at Vector3.zero and the direction is measured against the origin.
        Vector3 smallPosition = Vector3.zero, largePosition = Vector3.zero;
        var shapes = c.GetShapeDetailEnumerator();
        // Every shape is visited without breaking. If several shapes share index 8 or 4, the last
        // one enumerated sets the position.
        while (shapes.MoveNext())
        {
            ShapeDetail sd = shapes.Current.Value;

            if (sd.shapeIndex == 8)
                largePosition = sd.GetCenter();
            else if (sd.shapeIndex == 4)
                smallPosition = sd.GetCenter();
        }

        // If the two positions coincide, Unity's normalized returns the zero vector. The start
        // then equals smallPosition and the final argument becomes zero.
        Vector3 toDirection = (largePosition - smallPosition).normalized;
        // Moves the start 1.5 units behind the small shape, away from the large one. For example,
        // with small at (0,0,0) and large at (0,2,0), toDirection is (0,1,0), the start is
        // (0,-1.5,0) and the last argument is (0,5.5,0).
        Vector3 startPosition = smallPosition - toDirection * 1.5f;

        // The direction vector scaled to length 5.5 is passed together with 0.6f, so both the aim
        // and that magnitude come from this call.
        DestructionManager.QueueConicalExplosion(
            c,
            startPosition,
            0.6f,
            toDirection * 5.5f);

        return false;
    }
}

/// <summary>
/// Three-shape formation whose match becomes an armed ContactBomb.
/// </summary>
public class ContactBombRecognizer : FormationRecognizer
{
    public ContactBombRecognizer() : base(FormationId.BOMB_CONTACT) { }

    ShapeConnection[] SetupCubeToPyramidConnections(int face1, int face2, int shape1, int shape2)
    {
        ShapeConnection[] ret = new ShapeConnection[6];

        ret[face1] = new ShapeConnection();
        ret[face1].shapeIndex = shape1;

        ret[face2] = new ShapeConnection();
        ret[face2].shapeIndex = shape2;

        return ret;
    }

    protected override void FillFormationDescription(FormationDescription fd)
    {
        fd.SetShapeCount(3);

        // Define shapes
        fd.shapeDetails[0] = new ShapeDetail(5, Substance.ByName("Brimstone"), 3);
        fd.shapeDetails[1] = new ShapeDetail(6, Substance.ByName("Brimstone"), 4);
        // This shape list differs from the conical one only in shape 2, which is Starene with a
        // third argument of 3 instead of Brimstone with 8.
        fd.shapeDetails[2] = new ShapeDetail(5, Substance.ByName("Starene"), 3);

        // Set connection definitions
        {
            // Corners
            ShapeConnection[] curConSeries = new ShapeConnection[5];

            // Attached to the weak matter which, currently next to only itself, so anywhere directly east counts
            curConSeries[0] = new ShapeConnection();
            curConSeries[0].shapeIndex = 1;

            // The one array is shared between shapes 0 and 2, so both link to shape 1 through slot
            // 0.
            fd.shapeConnectionSets[0].Add(curConSeries);
            fd.shapeConnectionSets[2].Add(curConSeries);
        }

        {
            // RIMS
            int small = 0;
            int medium = 2;

            // Shape 1's six alternatives put shape 0 and shape 2 on the opposite slot pairs (1,3),
            // (2,4) and (0,5).
            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    1,
                    3,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    3,
                    1,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    2,
                    4,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    4,
                    2,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    0,
                    5,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    5,
                    0,
                    small,
                    medium));
        }
    }

    /// <summary>
    /// ContactBomb is armed with the construct, its center and the same 2.4f used by the other
    /// armed bombs in this file.
    /// </summary>
    protected override bool ReplaceWithFormation(Construct c)
    {
        ContactBomb b = c.gameObject.AddComponent<ContactBomb>();
        b.ArmBomb(c, c.GetCenter(), 2.4f);

        return false;
    }
}

/// <summary>
/// Formation of Starene, Ice and Ice. On a match it queues a radial blast on the construct and an
/// Ice substance explosion at the same point.
/// </summary>
public class IceBombRecognizer : FormationRecognizer
{
    public IceBombRecognizer() : base(FormationId.BOMB_ICE) { }

    ShapeConnection[] SetupCubeToPyramidConnections(int face1, int face2, int shape1, int shape2)
    {
        ShapeConnection[] ret = new ShapeConnection[6];

        ret[face1] = new ShapeConnection();
        ret[face1].shapeIndex = shape1;

        ret[face2] = new ShapeConnection();
        ret[face2].shapeIndex = shape2;

        return ret;
    }

    protected override void FillFormationDescription(FormationDescription fd)
    {
        fd.SetShapeCount(3);

        // Define shapes
        fd.shapeDetails[0] = new ShapeDetail(5, Substance.ByName("Starene"), 3);
        // Shape 1 carries a third argument of 4, the value ReplaceWithFormation searches for to
        // place the explosions.
        fd.shapeDetails[1] = new ShapeDetail(6, Substance.ByName("Ice"), 4);
        fd.shapeDetails[2] = new ShapeDetail(5, Substance.ByName("Ice"), 3);

        // Set connection definitions
        {
            // Corners
            ShapeConnection[] curConSeries = new ShapeConnection[5];

            // Attached to the weak matter which, currently next to only itself, so anywhere directly east counts
            curConSeries[0] = new ShapeConnection();
            curConSeries[0].shapeIndex = 1;

            // Shapes 0 and 2 share this single array instance.
            fd.shapeConnectionSets[0].Add(curConSeries);
            fd.shapeConnectionSets[2].Add(curConSeries);
        }

        {
            // RIMS
            int small = 0;
            int medium = 2;

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    1,
                    3,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    3,
                    1,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    2,
                    4,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    4,
                    2,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    0,
                    5,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    5,
                    0,
                    small,
                    medium));
        }
    }

    /// <summary>
    /// Picks an explosion point, then queues two explosions there.
    /// </summary>
    protected override bool ReplaceWithFormation(Construct c)
    {
        // Falls back to the construct's transform position when no shape has index 4.
        Vector3 pos = c.transform.position;
        var shapes = c.GetShapeDetailEnumerator();
        while (shapes.MoveNext())
        {
            ShapeDetail sd = shapes.Current.Value;

            if (sd.shapeIndex == 4)
            {
                pos = sd.GetCenter();
                // Stops at the first shape with index 4, so any later matches are ignored. This
                // differs from the conical recognizer, where the last match wins.
                break;
            }
        }

        // Radial explosion on this construct with radius argument 4.4f, centered on the chosen
        // point.
        DestructionManager.QueueRadialExplosionOnConstruct(c, pos, 4.4f);
        // The Ice substance explosion is passed null as its second argument, plus the same point
        // and the values 2.4f and 4.8f.
        DestructionManager.QueueSubstanceExplosion(Substance.ByName("Ice"), null, pos, 2.4f, 4.8f);

        return false;
    }
}

/// <summary>
/// Three-shape formation whose last shape is Starene with arguments 7 and 7. Its match becomes an
/// armed ProxyBomb.
/// </summary>
public class ProxyBombRecognizer : FormationRecognizer
{
    public ProxyBombRecognizer() : base(FormationId.BOMB_PROXY) { }

    ShapeConnection[] SetupCubeToPyramidConnections(int face1, int face2, int shape1, int shape2)
    {
        ShapeConnection[] ret = new ShapeConnection[6];

        ret[face1] = new ShapeConnection();
        ret[face1].shapeIndex = shape1;

        ret[face2] = new ShapeConnection();
        ret[face2].shapeIndex = shape2;

        return ret;
    }

    protected override void FillFormationDescription(FormationDescription fd)
    {
        fd.SetShapeCount(3);

        // Define shapes
        fd.shapeDetails[0] = new ShapeDetail(5, Substance.ByName("Brimstone"), 3);
        fd.shapeDetails[1] = new ShapeDetail(6, Substance.ByName("Brimstone"), 4);
        // The first argument 7 sets the length of the seven-slot array built for this shape below.
        fd.shapeDetails[2] = new ShapeDetail(7, Substance.ByName("Starene"), 7);

        // Set connection definitions
        {
            ShapeConnection[] curConSeries = new ShapeConnection[5];
            curConSeries[0] = new ShapeConnection(1);
            fd.shapeConnectionSets[0].Add(curConSeries);
        }

        {
            // Only slot 1 names shape 1; slots 0 and 2 to 6 stay null. Unlike the beam recognizer,
            // this single array is the only alternative for shape 2.
            ShapeConnection[] curConSeries = new ShapeConnection[7];
            curConSeries[1] = new ShapeConnection(1);
            fd.shapeConnectionSets[2].Add(curConSeries);
        }

        {
            // PYRAMID
            int small = 0;
            int medium = 2;

            // Same six opposite-slot arrays for shape 1 as the other bombs.
            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    1,
                    3,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    3,
                    1,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    2,
                    4,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    4,
                    2,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    0,
                    5,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    5,
                    0,
                    small,
                    medium));
        }
    }

    /// <summary>
    /// ProxyBomb is added and armed with the construct, its center and 2.4f.
    /// </summary>
    protected override bool ReplaceWithFormation(Construct c)
    {
        ProxyBomb proxyBomb = c.gameObject.AddComponent<ProxyBomb>();
        proxyBomb.ArmBomb(c, c.GetCenter(), 2.4f);

        return false;
    }
}

/// <summary>
/// Registers under FormationId.BOMB_RADIAL with Brimstone, Brimstone and Starene shapes.
/// </summary>
public class ShatterBombRecognizer : FormationRecognizer
{
    public ShatterBombRecognizer() : base(FormationId.BOMB_RADIAL) { }

    ShapeConnection[] SetupCubeToPyramidConnections(int face1, int face2, int shape1, int shape2)
    {
        ShapeConnection[] ret = new ShapeConnection[6];

        ret[face1] = new ShapeConnection();
        ret[face1].shapeIndex = shape1;

        ret[face2] = new ShapeConnection();
        ret[face2].shapeIndex = shape2;

        return ret;
    }

    protected override void FillFormationDescription(FormationDescription fd)
    {
        fd.SetShapeCount(3);

        // Define shapes
        fd.shapeDetails[0] = new ShapeDetail(5, Substance.ByName("Brimstone"), 3);
        fd.shapeDetails[1] = new ShapeDetail(6, Substance.ByName("Brimstone"), 4);
        fd.shapeDetails[2] = new ShapeDetail(5, Substance.ByName("Starene"), 3);

        // Set connection definitions
        {
            // CORNERS
            ShapeConnection[] curConSeries = new ShapeConnection[5];

            // Attached to the weak matter which, currently next to only itself, so anywhere directly north counts
            curConSeries[0] = new ShapeConnection();
            curConSeries[0].shapeIndex = 1;

            // Shapes 0 and 2 share one connection array through slot 0.
            fd.shapeConnectionSets[0].Add(curConSeries);
            fd.shapeConnectionSets[2].Add(curConSeries);
        }

        {
            // RIMS
            int small = 0;
            int medium = 2;

            // Shape 1 gets the six opposite-slot alternatives, shape 0 on one side and shape 2 on
            // the other.
            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    1,
                    3,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    3,
                    1,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    2,
                    4,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    4,
                    2,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    0,
                    5,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    5,
                    0,
                    small,
                    medium));
        }
    }

    protected override bool ReplaceWithFormation(Construct c)
    {
        ContactBomb b = c.gameObject.AddComponent<ContactBomb>();
        b.ArmBomb(c, c.GetCenter(), 2.4f);

        return false;
    }
}

/// <summary>
/// Formation of Brimstone, Brimstone and Starene whose match becomes an armed TimeBomb.
/// </summary>
public class TimeBombRecognizer : FormationRecognizer
{
    public TimeBombRecognizer() : base(FormationId.BOMB_TIME) { }

    ShapeConnection[] SetupCubeToPyramidConnections(int face1, int face2, int shape1, int shape2)
    {
        ShapeConnection[] ret = new ShapeConnection[6];

        ret[face1] = new ShapeConnection();
        ret[face1].shapeIndex = shape1;

        ret[face2] = new ShapeConnection();
        ret[face2].shapeIndex = shape2;

        return ret;
    }

    protected override void FillFormationDescription(FormationDescription fd)
    {
        fd.SetShapeCount(3);

        // Define shapes
        fd.shapeDetails[0] = new ShapeDetail(5, Substance.ByName("Brimstone"), 3);
        fd.shapeDetails[1] = new ShapeDetail(6, Substance.ByName("Brimstone"), 4);
        // The Starene shape here has a third argument of 2, unlike 3, 7 or 8 in the other
        // recognizers.
        fd.shapeDetails[2] = new ShapeDetail(5, Substance.ByName("Starene"), 2);

        // Set connection definitions
        {
            ShapeConnection[] curConSeries = new ShapeConnection[5];
            curConSeries[0] = new ShapeConnection(1);
            fd.shapeConnectionSets[0].Add(curConSeries);
        }

        {
            // A separate array from shape 0's is used because shape 2 links through slot 1 rather
            // than slot 0.
            ShapeConnection[] curConSeries = new ShapeConnection[5];
            curConSeries[1] = new ShapeConnection(1);
            fd.shapeConnectionSets[2].Add(curConSeries);
        }

        {
            // PYRAMID
            int small = 0;
            int medium = 2;

            // Same six opposite-slot arrays linking shape 0 and shape 2 across shape 1.
            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    1,
                    3,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    3,
                    1,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    2,
                    4,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    4,
                    2,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    0,
                    5,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    5,
                    0,
                    small,
                    medium));
        }
    }

    /// <summary>
    /// TimeBomb is added and armed with the construct, its center and 2.4f.
    /// </summary>
    protected override bool ReplaceWithFormation(Construct c)
    {
        TimeBomb t = c.gameObject.AddComponent<TimeBomb>();
        t.ArmBomb(c, c.GetCenter(), 2.4f);

        return false;
    }
}

/// <summary>
/// Formation whose last shape is Starene with a third argument of 8. Its match becomes an armed
/// TriggerBomb.
/// </summary>
public class TriggerBombRecognizer : FormationRecognizer
{
    public TriggerBombRecognizer() : base(FormationId.BOMB_TRIGGER) { }

    ShapeConnection[] SetupCubeToPyramidConnections(int face1, int face2, int shape1, int shape2)
    {
        ShapeConnection[] ret = new ShapeConnection[6];

        ret[face1] = new ShapeConnection();
        ret[face1].shapeIndex = shape1;

        ret[face2] = new ShapeConnection();
        ret[face2].shapeIndex = shape2;

        return ret;
    }

    protected override void FillFormationDescription(FormationDescription fd)
    {
        fd.SetShapeCount(3);

        // Define shapes
        fd.shapeDetails[0] = new ShapeDetail(5, Substance.ByName("Brimstone"), 3);
        fd.shapeDetails[1] = new ShapeDetail(6, Substance.ByName("Brimstone"), 4);
        fd.shapeDetails[2] = new ShapeDetail(5, Substance.ByName("Starene"), 8);

        // Set connection definitions
        {
            // CORNERS
            ShapeConnection[] curConSeries = new ShapeConnection[5];

            // Attached to the weak matter which, currently next to only itself, so anywhere directly north counts
            curConSeries[0] = new ShapeConnection();
            curConSeries[0].shapeIndex = 1;

            // Shapes 0 and 2 share this array, so both link to shape 1 through slot 0.
            fd.shapeConnectionSets[0].Add(curConSeries);
            fd.shapeConnectionSets[2].Add(curConSeries);
        }

        {
            // RIMS
            int small = 0;
            int medium = 2;

            // Shape 1's alternatives pair shapes 0 and 2 on the opposite slots (1,3), (2,4) and
            // (0,5).
            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    1,
                    3,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    3,
                    1,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    2,
                    4,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    4,
                    2,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    0,
                    5,
                    small,
                    medium));

            fd.shapeConnectionSets[1].Add(
                SetupCubeToPyramidConnections(
                    5,
                    0,
                    small,
                    medium));
        }
    }

    /// <summary>
    /// TriggerBomb is added and armed with the construct, its center and 2.4f.
    /// </summary>
    protected override bool ReplaceWithFormation(Construct c)
    {
        TriggerBomb t = c.gameObject.AddComponent<TriggerBomb>();
        t.ArmBomb(c, c.GetCenter(), 2.4f);

        return false;
    }
}

/// <summary>
/// Two-shape Starene formation that becomes a Plunger component rather than a bomb.
/// </summary>
public class PlungerRecognizer : FormationRecognizer
{
    public PlungerRecognizer() : base(FormationId.BOMB_PLUNGER) { }

    /// <summary>
    /// Single-neighbour form of the helper: a six-slot array with only slot face1 filled. Any face
    /// outside 0 to 5 throws IndexOutOfRangeException.
    /// </summary>
    ShapeConnection[] SetupCubeToPyramidConnection(int face1, int shape1)
    {
        ShapeConnection[] ret = new ShapeConnection[6];

        ret[face1] = new ShapeConnection();
        ret[face1].shapeIndex = shape1;

        return ret;
    }

    protected override void FillFormationDescription(FormationDescription fd)
    {
        // Only two shapes, so positions 0 and 1 are the only valid ones for shapeDetails and
        // shapeConnectionSets in this method.
        fd.SetShapeCount(2);

        // The Plunger replaces a (3, 4) construct
        fd.shapeDetails[0] = new ShapeDetail(5, Substance.ByName("Starene"), 3);
        fd.shapeDetails[1] = new ShapeDetail(6, Substance.ByName("Starene"), 4);

        {
            // CUBE
            ShapeConnection[] curConSeries = new ShapeConnection[5];
            // Shape 0's five-slot array names shape 1 in slot 0 only.
            curConSeries[0] = new ShapeConnection();
            curConSeries[0].shapeIndex = 1;

            fd.shapeConnectionSets[0].Add(curConSeries);
        }

        {
            // PYRAMID
            int small = 0;

            // Six alternatives, each linking one slot of shape 1, 0 through 5, to shape 0 and
            // leaving the other five null.
            fd.shapeConnectionSets[1].Add(SetupCubeToPyramidConnection(0, small));
            fd.shapeConnectionSets[1].Add(SetupCubeToPyramidConnection(1, small));
            fd.shapeConnectionSets[1].Add(SetupCubeToPyramidConnection(2, small));
            fd.shapeConnectionSets[1].Add(SetupCubeToPyramidConnection(3, small));
            fd.shapeConnectionSets[1].Add(SetupCubeToPyramidConnection(4, small));
            fd.shapeConnectionSets[1].Add(SetupCubeToPyramidConnection(5, small));
        }
    }

    /// <summary>
    /// Adds a Plunger and calls Ready, with no position or radius, unlike the armed bombs. It
    /// returns false like the others.
    /// </summary>
    protected override bool ReplaceWithFormation(Construct c)
    {
        Plunger p = c.gameObject.AddComponent<Plunger>();
        p.Ready();

        return false;
    }
}
