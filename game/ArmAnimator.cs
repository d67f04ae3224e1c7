using UnityEngine;

/// <summary>
/// Bends the arm so the hand reaches ikTarget, after the animation has posed it, while useIK is on.
/// </summary>
public class ArmAnimator : MonoBehaviour
{
    public bool useIK;
    // Upper arm, forearm and hand, in that order.
    public Transform[] armJoints = new Transform[3];
    public Transform ikTarget;

    ikSolver solver = new ikSolver();

    void LateUpdate()
    {
        if (useIK && ikTarget != null)
        {
            solver.Solve(armJoints, ikTarget.position);
        }
    }
}
