using UnityEngine;

public class SerializableVector3 {
	public float x;
	public float y;
	public float z;

	/// <summary>
	/// A null argument throws NullReferenceException because its fields are read directly.
	/// </summary>
	public static implicit operator Vector3(SerializableVector3 v) {
		return new Vector3(v.x, v.y, v.z);
	}
}
