/*
 * Solves two-bone inverse kinematics for a chain of three transforms. Solve measures the bone
 * lengths and a bend direction from the current pose. findMidJointVector then places the middle
 * joint with the law of cosines, clamping the target to the reachable range. Solve rotates the
 * upper joint by the rotation from its old bone direction to the new one, then does the same for
 * the middle joint toward the target. joints must hold at least three entries.
 */
using UnityEngine;

public class ikSolver
{
    public ikSolver()
    {
    }

    public void Solve(Transform[] joints, Vector3 target)
    {
        Transform upperJnt = joints[0];
        Transform midJnt = joints[1];
        Transform endJnt = joints[2];

        // cross(a, cross(a, b)) lies in the plane of the two bones and is perpendicular to the
        // upper-to-end axis, so the solution bends to the same side as the current pose.
        Vector3 planeDirection = Vector3.Cross((endJnt.position - upperJnt.position),
                                                 Vector3.Cross((endJnt.position - upperJnt.position),
                                                 (endJnt.position - midJnt.position)));
        float upperJntLen = (midJnt.position - upperJnt.position).magnitude;
        float midJntLen = (endJnt.position - midJnt.position).magnitude;
        Vector3 pUpperJnt = upperJnt.position;
        var pEndJnt = target;
        var pMidJnt = findMidJointVector(pUpperJnt, pEndJnt, upperJntLen,
                                         midJntLen, planeDirection);

        var rotUpper = Quaternion.FromToRotation((midJnt.position - upperJnt.position),
                                                (pMidJnt - pUpperJnt)) * upperJnt.rotation;
        // When the rotation comes out NaN, both joints are left unchanged for this call.
        if (float.IsNaN(rotUpper.x))
        {
            Debug.LogWarning("Upper Jnt ROT " + upperJnt + " upperJnt " + upperJnt);
            return;
        }
        upperJnt.rotation = rotUpper;

        // Measured from positions after the upper rotation, so the middle joint only corrects what
        // remains toward the target.
        midJnt.rotation = Quaternion.FromToRotation((endJnt.position - midJnt.position),
                                               (pEndJnt - pMidJnt)) * midJnt.rotation;
    }

    /// <summary>
    /// Law of cosines. For bones 3 and 4 with the target at 5: alongAxis = (25+9-16)/10 = 1.8 along the
    /// axis and h = sqrt(9-3.24) = 2.4 off it.
    /// </summary>
    private Vector3 findMidJointVector(Vector3 pUpperJnt, Vector3 pEndJnt, float upperJntLength, float midJntLength,
                                       Vector3 midJntDirection)
    {
        var upperEndVec = pEndJnt - pUpperJnt;
        var upperEndVecMag = upperEndVec.magnitude;
        var mn = Mathf.Abs(upperJntLength - midJntLength);
        var mx = upperJntLength + midJntLength;
        // With bones of 3 and 4, a target 9 away is pulled in to 7, the longest reach.
        if (upperEndVecMag > mx)
        {
            pEndJnt = pUpperJnt + upperEndVec.normalized * mx;
            upperEndVec = pEndJnt - pUpperJnt;
            upperEndVecMag = mx;
        }
        // With the same bones, a target 0.5 away is pushed out to 1, the shortest reach.
        if (upperEndVecMag < mn)
        {
            pEndJnt = pUpperJnt + upperEndVec.normalized * mn;
            upperEndVec = pEndJnt - pUpperJnt;
            upperEndVecMag = mn;
        }
        var alongAxis = (upperEndVecMag * upperEndVecMag + upperJntLength * upperJntLength - midJntLength * midJntLength)/2 / upperEndVecMag;
        var h = Mathf.Sqrt(upperJntLength * upperJntLength - alongAxis * alongAxis);
        var limbNormal = Vector3.Cross(midJntDirection, upperEndVec);
        // bendDirection is perpendicular to the axis and lies in the plane of midJntDirection.
        var bendDirection = Vector3.Cross(upperEndVec, limbNormal);

        // This value is only used by the debug ray; the return statement computes the same point
        // again.
        var midPosition = pUpperJnt + upperEndVec.normalized * alongAxis + bendDirection.normalized * h;
        Debug.DrawRay(midPosition, new Vector3(upperEndVec.x * 10, upperEndVec.y * 10, upperEndVec.z * 10), Color.green);
        return (pUpperJnt + upperEndVec.normalized * alongAxis + bendDirection.normalized * h);
    }
}
