/*
 * Empty component with no behaviour; only its presence on a GameObject can matter.
 */
using UnityEngine;

public class MUIDepthSpacer : MonoBehaviour {
}
