/*
 * Serializable pair of Transforms, a prefab and an object, set together by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class PreseedPrebakeInfo
{
	public PreseedPrebakeInfo(Transform prefab, Transform obj){
		this.prefab = prefab;
		this.obj = obj;	
	}
	
	public Transform prefab;
	public Transform obj;
	
}
