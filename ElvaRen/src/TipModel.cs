/*
 * Plays the assigned animation when OnConnect is called, and does nothing if none is assigned.
 */
using UnityEngine;

public class TipModel : MonoBehaviour {
	
	public Animation anim;
	
	void OnConnect(){
		if(anim)
			anim.Play();
	}
}
