using UnityEngine;

// The target a ChildTrigger volume hands its enter and exit events to.
public interface IChildTriggerInterface {
	void ChildTriggerEnter(Collider coll);
	void ChildTriggerExit(Collider coll);
}
