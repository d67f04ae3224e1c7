/// <summary>
/// Holds a spawn point and spawn rotation in the serializable vector and quaternion types.
/// </summary>
public class PlanetInfo {
	public SerializableVector3 spawnPoint;
	public SerializableQuat spawnRotation;
}
