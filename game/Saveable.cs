using UnityEngine;

// Base of the managers that MasterObject sets up, through Init, once every object of the scene is awake.
public abstract class Saveable : MonoBehaviour {
	public abstract void Init();
}
