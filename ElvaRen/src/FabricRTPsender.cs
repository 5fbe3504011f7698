/*
 * Posts an audio event once, then sends a real-time parameter every frame.
 */
using UnityEngine;

public class FabricRTPsender : MonoBehaviour {
	
	
	public FabricAudioEventTrigger fabricEventTrigger;
	
	void Start(){
		fabricEventTrigger.PostEvent();
	}
	
	void Update(){
		//normal sine wave
		float RTPvalue = (Mathf.Sin(Time.realtimeSinceStartup)+1f)*0.5f;
		// The value follows a sine wave mapped from −1..1 to 0..1, and repeats about every 6.28
		// seconds.
		fabricEventTrigger.PostRTP(RTPvalue,gameObject);
	}

}
