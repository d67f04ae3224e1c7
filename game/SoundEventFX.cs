using UnityEngine;
#if IS_TESTING
using System.Xml.Serialization;
#endif
using ProtoBuf;
using ProtoBuf.Meta;

public class SoundEventFX : MonoBehaviour {
	private AudioHighPassFilter highpass;
	private AudioLowPassFilter lopass;
	private AudioReverbFilter reverb;
	private AudioEchoFilter echo;
	
	public void Init(SoundEvent.SubEvent subevent) {
		highpass = GetComponent<AudioHighPassFilter>();
		lopass   = GetComponent<AudioLowPassFilter>();
		reverb   = GetComponent<AudioReverbFilter>();
		echo     = GetComponent<AudioEchoFilter>();
		
		if(highpass!=null) highpass.enabled   = subevent.useHighPass;
		if(lopass!=null)   lopass.enabled     = subevent.useLowPass;
		if(reverb!=null)   reverb.enabled     = subevent.useReverb;
		if(echo!=null)     echo.enabled       = subevent.useEcho;
	}
}
