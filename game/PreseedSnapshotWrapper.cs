/*
 * Holds a PreseedSnapshot inside a ScriptableObject, letting it be saved as a Unity asset.
 */
using UnityEngine;


[System.Serializable]
public class PreseedSnapshotWrapper :ScriptableObject
{
	public PreseedSnapshot snapshot;
}
