using UnityEngine;

// Plays sound events by name. Each entry of soundEventData names a SoundEvent asset held by the
// AssetManager, and optionally a heavy variant for strengths at or above its threshold.
public class SoundEventManager : MonoBehaviour
{
	public static bool Verbose;

	public SoundEventData soundEventData;

	// Collision sounds: base volume plus the impact's strength times the modifier.
	public float impactBaseVolume = 0.1f;
	public float impactStrengthVolumeModifier = 0.002f;
	public float slideBaseVolume = 0.05f;
	public float slideStrengthVolumeModifier = 0.05f;

	public static SoundEventManager instance
	{
		get { return Singleton<SoundEventManager>.instance; }
	}

	// strength -1 never picks the heavy variant. Without a manager in the scene nothing plays.
	public static void Trigger(string name, Vector3 position, float volume = 1f, int strength = -1)
	{
		if (instance == null) return;
		SoundEventEntry entry = instance.FindEntry(name);
		if (entry == null)
		{
			if (Verbose) Debug.Log("No sound event " + name);
			return;
		}
		AssetManagerRef eventRef = entry.soundEvent;
		if (entry.soundEvent_Heavy != null && entry.heavyThreshold >= 0 && strength >= entry.heavyThreshold)
		{
			eventRef = entry.soundEvent_Heavy;
		}
		SoundEvent soundEvent = AssetManager.instance.GetAsset<SoundEvent>(eventRef);
		if (soundEvent == null) return;
		if (Verbose) Debug.Log("Sound event " + name + " at " + position + " volume " + volume);
		foreach (SoundEvent.SubEvent sub in soundEvent.subEvents)
		{
			Play(sub, position, volume);
		}
	}

	// Without a position the event plays where the listener is.
	public static void Trigger(string name, float volume = 1f, int strength = -1)
	{
		AudioListener listener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
		Trigger(name, listener != null ? listener.transform.position : Vector3.zero, volume, strength);
	}

	SoundEventEntry FindEntry(string name)
	{
		if (soundEventData == null || soundEventData.entries == null) return null;
		foreach (SoundEventEntry entry in soundEventData.entries)
		{
			if (entry.displayName == name) return entry;
		}
		return null;
	}

	static void Play(SoundEvent.SubEvent sub, Vector3 position, float volume)
	{
		if (sub.clips == null || sub.clips.Length == 0) return;
		SoundManager.data.clip = sub.clips[Random.Range(0, sub.clips.Length)];
		SoundManager.data.pos = position;
		SoundManager.data.volume = volume * sub.volume;
		SoundManager.data.pitch = Random.Range(sub.minPitch, sub.maxPitch);
		SoundManager.data.minDistance = sub.minDistance;
		SoundManager.data.maxDistance = sub.maxDistance;
		SoundManager.data.bypassFx = false;
		GameObject go = SoundManager.PlayOneShot();
		go.AddComponent<AudioHighPassFilter>();
		go.AddComponent<AudioLowPassFilter>();
		go.AddComponent<AudioReverbFilter>();
		go.AddComponent<AudioEchoFilter>();
		go.AddComponent<SoundEventFX>().Init(sub);
	}
}
