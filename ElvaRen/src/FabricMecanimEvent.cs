/*
 * Component holding an Animator, a debug flag, a layer index and an event entry array as inspector
 * fields; its Start and Update bodies are empty.
 */
using UnityEngine;

using System.Collections.Generic;

public class FabricMecanimEvent : MonoBehaviour
{
	
	public Animator animator;
	public bool debug = false;
	public int animationLayer = 0;
	
	public FabricAnimationEventEntry[] audioEvents = new FabricAnimationEventEntry[0];
	
	private class AnimationClipEventList
	{
		public float LastTime;
		public readonly LinkedList<FabricAnimationEventEntry> EventEntries = new LinkedList<FabricAnimationEventEntry>();
		
	}
	
	
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
