using UnityEngine;

// Plays single clips: callers fill the shared data, then call PlayOneShot.
public class SoundManager : MonoBehaviour
{
	public class OneShotData
	{
		public AudioClip clip;
		public Vector3 pos;
		public float volume = 1f;
		public float pitch = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public bool bypassFx;
	}

	public static OneShotData data = new OneShotData();

	public static SoundManager instance
	{
		get { return Singleton<SoundManager>.instance; }
	}

	// A new object at data.pos plays data.clip once and is destroyed when the clip has played.
	public static GameObject PlayOneShot()
	{
		GameObject go = new GameObject("OneShot " + data.clip.name);
		go.transform.position = data.pos;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = data.clip;
		source.volume = Mathf.Clamp01(data.volume);
		source.pitch = data.pitch;
		source.minDistance = data.minDistance;
		source.maxDistance = data.maxDistance;
		source.bypassEffects = data.bypassFx;
		source.Play();
		Destroy(go, data.clip.length / Mathf.Abs(data.pitch));
		return go;
	}
}
