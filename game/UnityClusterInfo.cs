using System;

// A saved cluster in a form the editor can keep in WorldEditManager.
[Serializable]
public class UnityClusterInfo {
}
