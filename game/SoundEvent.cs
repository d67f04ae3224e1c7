using UnityEngine;
using System;

// A sound asset: when triggered, each sub-event plays one of its clips at once.
public class SoundEvent : ScriptableObject
{
	[Serializable]
	public class SubEvent
	{
		public AudioClip[] clips;
		public float volume = 1f;
		public float minPitch = 1f;
		public float maxPitch = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public bool useHighPass;
		public bool useLowPass;
		public bool useReverb;
		public bool useEcho;
	}

	public SubEvent[] subEvents;
}
