/*
 * Carries a dialog's prefab name, an id defaulting to -1, two transforms, a replacement-data
 * dictionary and animation references, with no behavior.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

using MyClassLibrary;

using UnityEngine;

public class DialogData
{
    public string prefabName;
    public int id = -1;
    public Transform transform;
    public Transform prefab;
	public Dictionary<string, object> replacementData;
	public AnimationState animState;
    public Animation animation;
}
