using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base class accepts every object. Subclasses narrow this by overriding ObjectShouldBeAdded.
/// </summary>
public class FolderReferencer : ScriptableObject {
	public List<Object> dataList = new List<Object>();	// Seems like if you keep this referencedData, it's best to make data objects their own types
															// so that when they get detached from whatever scriptable object, we know what they used to be
															// and can clean them up (like delete from the asset storage and destroy them)

	public virtual bool ObjectShouldBeAdded(Object o) {return true;}
}
