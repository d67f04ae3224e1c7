using System;

// A saved pattern in a form the editor can keep in WorldEditManager.
[Serializable]
public class UnityPatternInventoryInfo {
}
