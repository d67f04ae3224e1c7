using UnityEngine;

/// <summary>
/// The camera that follows the dude: close behind it in ACTION mode, high above and further back
/// in SURVEY mode. camSlideScale stretches the distance in either mode.
/// </summary>
public class ExplorationCamera : MonoBehaviour
{
    public enum CameraMode
    {
        SURVEY,
        ACTION
    }

    public CameraMode mode = CameraMode.ACTION;
    // The HUD puts it back to 1 when it switches the mode.
    public float camSlideScale = 1.0f;
    public Transform target;

    public float actionDistance = 6.0f;
    public float actionHeight = 2.5f;
    public float surveyDistance = 16.0f;
    public float surveyHeight = 14.0f;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        float distance = mode == CameraMode.SURVEY ? surveyDistance : actionDistance;
        float height = mode == CameraMode.SURVEY ? surveyHeight : actionHeight;
        Vector3 up = target.up;
        transform.position = target.position + (up * height - target.forward * distance) * camSlideScale;
        transform.rotation = Quaternion.LookRotation(target.position - transform.position, up);
    }
}
