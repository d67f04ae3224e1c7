using UnityEngine;

/// <summary>
/// The on-screen pointer. It keeps itself under the mouse, and AnchorToMouse does the same for any
/// other UI object, such as an icon being dragged.
/// </summary>
public class UIMousePointer : MonoBehaviour {
	public static UIMousePointer instance { get { return Singleton<UIMousePointer>.instance; } }

	void Update() {
		AnchorToMouse(transform, 0, 0);
	}

	/// <summary>
	/// Puts t under the mouse, offset by the given screen pixels, at its present distance in front
	/// of the UI camera.
	/// </summary>
	public void AnchorToMouse( Transform t, float offsetX, float offsetY ) {
		Camera cam = MUISystem.instance.camera;
		Vector3 screenPoint = Input.mousePosition;
		screenPoint.x += offsetX;
		screenPoint.y += offsetY;
		screenPoint.z = Vector3.Dot(t.position - cam.transform.position, cam.transform.forward);
		t.position = cam.ScreenToWorldPoint(screenPoint);
	}
}
