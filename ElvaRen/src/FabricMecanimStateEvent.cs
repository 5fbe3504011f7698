/*
 * Posts Fabric audio events as a Mecanim layer enters, leaves or reaches a set point in its
 * states. Start resolves the Animator and builds eventMap, which links each layer-qualified state
 * hash to a chain of entries joined by NextEntry. The batcher then calls BatchUpdate each frame
 * with a shared timestamp. BatchUpdate compares this frame's current and next state info against
 * the previous frame's and fires ENTER, EXIT and TIMED entries. Each entry is throttled by
 * minPlaybackInterval through LastPlayback. Start must run first so that hashes and chains exist.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using ElvaRen.Framework;
using ElvaRen.Framework.Fabric;

using ElvaRen.Messages.Fabric;

public class FabricMecanimStateEvent : BatchedBehavior<FabricMecanimStateEventBatcher, FabricMecanimStateEvent>
{
	public Animator animator;
	public FabricAnimationEventStateEntry[] audioEvents = new FabricAnimationEventStateEntry[0];
	/// <summary>
	/// Optional layer when using Mecanim Animator states
	/// </summary>
	public int layer = 0;
	
	
	/// <summary>
	/// The plain fields hold this frame's state info and the old ones the previous frame's;
	/// comparing nameHash between them detects transitions.
	/// </summary>
	private AnimatorStateInfo nextInfo = new AnimatorStateInfo();
	private AnimatorStateInfo oldNextInfo = new AnimatorStateInfo();
	private AnimatorStateInfo curInfo = new AnimatorStateInfo();
	private AnimatorStateInfo oldCurInfo = new AnimatorStateInfo();
	
	/// <summary>
	/// Heads of the entry chains for the next state, the current state and the state just left;
	/// null when that state has no entries.
	/// </summary>
	private FabricAnimationEventStateEntry nextState = null;
	private FabricAnimationEventStateEntry curState = null;
	private FabricAnimationEventStateEntry oldState = null;
	
	private readonly Dictionary<int, FabricAnimationEventStateEntry> eventMap = new Dictionary<int, FabricAnimationEventStateEntry>();
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	
	private void Start ()
	{
		if(animator == null)
			animator = GetComponent<Animator>();
		if(animator == null)
			animator = GetComponentInChildren<Animator>();
		
		string layerName = animator.GetLayerName(layer);
		
		for(int i = 0 ; i < audioEvents.Length ; i++)
		{
			FabricAnimationEventStateEntry entry = audioEvents[i];
			
			// Entries with an empty stateName get no hash and are never played.
			if(entry.stateName != string.Empty)
			{
				// Keys are hashed as layer name, dot, state name, e.g. "Base Layer.Run";
				// BatchUpdate looks them up by nameHash, so the two must match.
				entry.StateNameHash = Animator.StringToHash(layerName + "." + entry.stateName);
				
				FabricAnimationEventStateEntry e;
				
				if(!eventMap.TryGetValue(entry.StateNameHash, out e))
				{
					eventMap.Add(entry.StateNameHash, entry);
				}
				else
				{
					// Appends to the tail so entries sharing a state keep array order: three "Run"
					// entries give first → second → third.
					while(e.NextEntry != null)
					{
						e = e.NextEntry;
					}
					
					e.NextEntry = entry;
				}
			}
		}
	}
	
	public void BatchUpdate(float realTimeSinceStartup)
	{
		FabricAnimationEventStateEntry item;
		
		nextInfo = animator.GetNextAnimatorStateInfo(layer);
		
		// A zero length is treated as no transition in progress, which clears nextState.
		if(nextInfo.length > 0f)
		{
			// ENTER entries of a transition's destination fire once, when that destination first
			// appears.
			if(nextInfo.nameHash != oldNextInfo.nameHash)
			{
				eventMap.TryGetValue(nextInfo.nameHash, out nextState);
				
				item = nextState;
				
				while(item != null)
				{
					if(item.triggerOn == FabricAnimationEventStateEntry.EventAction.ENTER)
						PlayIfInInterval(item, nextInfo, realTimeSinceStartup);
					
					item = item.NextEntry;
				}
			}
		}
		else
		{
			nextState = null;
		}
		
		curInfo = animator.GetCurrentAnimatorStateInfo(layer);
		
		if(curInfo.nameHash != oldCurInfo.nameHash)
		{
			oldState = curState;
			
			eventMap.TryGetValue(curInfo.nameHash, out curState);
			
			item = curState;
			
			while(item != null)
			{
				// Skips ENTER when it already fired through the next state: a transition A→B fires
				// B on its first frame, and when B becomes current oldNextInfo still holds B's
				// hash, so B does not fire again.
				if(nextInfo.length == 0f && (oldNextInfo.length == 0f || oldNextInfo.nameHash != curInfo.nameHash) && item.triggerOn == FabricAnimationEventStateEntry.EventAction.ENTER)
					PlayIfInInterval(item, curInfo, realTimeSinceStartup);
				
				item = item.NextEntry;
			}
			
			// EXIT entries of the state just left, using last frame's info.
			item = oldState;
			
			while(item != null)
			{
				if(item.triggerOn == FabricAnimationEventStateEntry.EventAction.EXIT)
					PlayIfInInterval(item, oldCurInfo, realTimeSinceStartup);
				
				item = item.NextEntry;
			}
		}
		
		// TIMED entries are checked every frame for both the transition target and the current
		// state.
		item = nextState;
		
		while(item != null)
		{
			if(item.triggerOn == FabricAnimationEventStateEntry.EventAction.TIMED)
				CheckForTimedEvent(item, ref nextInfo, realTimeSinceStartup);
			
			item = item.NextEntry;
		}
		
		item = curState;
		
		while(item != null)
		{
			if(item.triggerOn == FabricAnimationEventStateEntry.EventAction.TIMED)
				CheckForTimedEvent(item, ref curInfo, realTimeSinceStartup);
			
			item = item.NextEntry;
		}
		
		// On a state change, the old state's TIMED entries get one final check for an event time
		// crossed during its last frame.
		if(curInfo.nameHash != oldCurInfo.nameHash)
		{
			item = oldState;
			
			while(item != null)
			{
				if(item.triggerOn == FabricAnimationEventStateEntry.EventAction.TIMED)
					CheckForTimedEventLastFrame(item, realTimeSinceStartup);
				
				item = item.NextEntry;
			}
		}
		
		// Saved last because every comparison above reads the previous frame's values.
		oldCurInfo = curInfo;
		oldNextInfo = nextInfo;
	}
	
	private void PlayIfInInterval(FabricAnimationEventStateEntry item, AnimatorStateInfo info, float realTimeSinceStartup)
	{
		// Plays only when strictly more than minPlaybackInterval seconds have passed: with an
		// interval of 0.5 and a last play at 10.0, time 10.4 is skipped and 10.6 plays. Because
		// LastPlayback starts at 0, nothing plays before realtimeSinceStartup exceeds the
		// interval.
		if(realTimeSinceStartup > item.LastPlayback + item.minPlaybackInterval)
		{
			item.audioEvent.PostEvent(transform.gameObject);
						
			item.LastPlayback = realTimeSinceStartup;
		}
	}
	
	private void CheckForTimedEvent(FabricAnimationEventStateEntry item, ref AnimatorStateInfo stateInfo, float realTimeSinceStartup)
	{
		if(realTimeSinceStartup > item.LastPlayback + item.minPlaybackInterval)
		{
			// Keeps the fraction for looping states, e.g. 2.3 becomes 0.3.
			float normalizedTime = stateInfo.normalizedTime % 1f;
			
			// A drop such as 0.9 to 0.1 means the loop wrapped, so the event can fire again this
			// cycle.
			if(item.LastTime > normalizedTime)
				item.LastTime = 0f;	// set LastTime to Zero, letting go on looping animation states...
			
			// Fires when eventTime lies between LastTime and now, both ends included: with
			// eventTime 0.5, LastTime 0.45 and now 0.52, it plays.
			if(item.LastTime <= item.eventTime && normalizedTime >= item.eventTime)
			{
				item.audioEvent.PostEvent(transform.gameObject);
				
				item.LastPlayback = realTimeSinceStartup;
			}
			
			item.LastTime = normalizedTime;
		}
	}
	
	private void CheckForTimedEventLastFrame(FabricAnimationEventStateEntry item, float realTimeSinceStartup)
	{
		if(realTimeSinceStartup > item.LastPlayback + item.minPlaybackInterval)
		{
			// Estimates the final frame's progress from oldCurInfo, which still holds the exited
			// state: LastTime 0.95 plus deltaTime 0.02 over a 1 s length gives 0.97, which reaches
			// eventTime 0.96.
			if(item.LastTime < item.eventTime && (item.LastTime + (Time.deltaTime / oldCurInfo.length)) >= item.eventTime)
			{
				item.audioEvent.PostEvent(transform.gameObject);
				item.LastPlayback = realTimeSinceStartup;
			}
			
			// Setting LastTime to 1 makes the next CheckForTimedEvent on re-entry see LastTime
			// above normalizedTime and reset it to 0.
			item.LastTime = 1f;
		}
	}
	
	/// <summary>
	/// Inspector entry that is serialized by hand; the runtime properties LastPlayback, LastTime,
	/// StateNameHash and NextEntry are not written.
	/// </summary>
	[Serializable]
	public class FabricAnimationEventStateEntry : IUnitySerializable
	{
		/// <summary>
		/// Written and read as its int value, so renumbering members changes stored data.
		/// </summary>
		public enum EventAction
		{
			ENTER = 0,
			EXIT = 1,
			TIMED = 2
		}
		
		public string stateName;
		public float minPlaybackInterval = 0f;
		
		[Range(0f, 1f)]
		public float eventTime = 0f;
		
		public float LastPlayback { get; set; }
	
		public float LastTime { get; set; }
		
		public int StateNameHash { get; set; }
		
		public FabricAudioEventTrigger audioEvent;
		
		public EventAction triggerOn = EventAction.ENTER;
		
		public FabricAnimationEventStateEntry NextEntry { get; set; }
		
		#region IUnitySerializable implementation
		
		/// <summary>
		/// Writes stateName, interval, eventTime, audioEvent and triggerOn in the fixed order that
		/// Unity_Deserialize reads; a null audioEvent is replaced first so its data is always
		/// written.
		/// </summary>
		public virtual void Unity_Serialize ()
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(stateName);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(minPlaybackInterval);
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(eventTime);
			
			if(audioEvent == null)
			{
				audioEvent = new FabricAudioEventTrigger(null);
			}
			
			audioEvent.Unity_Serialize();
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)triggerOn);
		}
		
		public virtual void Unity_Deserialize ()
		{
			stateName = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
			minPlaybackInterval = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
			eventTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
			
			if(audioEvent == null)
			{
				audioEvent = new FabricAudioEventTrigger(null);
			}
			
			audioEvent.Unity_Deserialize();
			triggerOn = (EventAction)(UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32());
		}
		
		public virtual void Unity_RemapPPtrs ()
		{
			if(audioEvent != null)
			{
				audioEvent.Unity_RemapPPtrs();
			}
		}
		
		#endregion
	}
}
