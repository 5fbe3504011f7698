/*
 * Plays a queue of animation clips on a set of Animation components when the action activates, and
 * posts audio events at the start and when playback ends. Start registers every queued clip on
 * each Animation under the clip's name, so DoOnActivate can cross-fade the first clip and queue
 * the rest by those names. UpdateAction then polls the Animations on each update while the action
 * is activated. It posts the completion event once per activation, through a flag that
 * DoOnActivate clears, and can call Reset. The serializers write the shared action fields followed
 * by this class's fields in one order, creating any missing audio triggers along the way.
 */
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;
using ElvaRen.Framework;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Serialization;

public class StartAnimationAction : BaseAction
{

	/// <summary>
	/// Clips are played in array order. Null entries are skipped both when registering and when
	/// playing.
	/// </summary>
	public AnimationClip[] clipQueue;
	/// <summary>
	/// Fade length passed to every CrossFade and CrossFadeQueued call.
	/// </summary>
	public float crossFade;
	
	public FabricAudioEventTrigger OnActivateAudioEvent;
	public FabricAudioEventTrigger OnAnimationsCompleteAudioEvent;
	/// <summary>
	/// Set once the completion event has been posted, so that event fires only once per activation.
	/// DoOnActivate clears it.
	/// </summary>
	private bool AnimationsCompletedAudioEventSent = false;
	/// <summary>
	/// Target object passed to both audio events when they are posted.
	/// </summary>
	public GameObject AudioGameObject = null;
	
	
	/// <summary>
	/// Every non-null Animation receives the whole clip queue. Null entries are skipped throughout.
	/// </summary>
	public Animation[] animations;
	public bool resetWhenAnimationsDone = false;

	public StartAnimationAction()
	{
	}

	protected internal StartAnimationAction(UIntPtr dummy) : base(dummy)
	{
	}
	
	#region basic action methods

	protected override void Start()
	{
		// The base start logic runs before any clips are added.
		base.Start ();
		
		// add the clips to the animation component.
		for (int i = 0; i < animations.Length; i++)
		{
			if (animations[i] != null)
			{
				for (int j = 0; j < clipQueue.Length; j++) 
				{
					if (clipQueue[j] != null)
					{
						// Registers each clip under its own name, which is the name DoOnActivate
						// later passes to CrossFade.
						animations[i].AddClip(clipQueue[j], clipQueue[j].name);
					}
				}
			}
		}
	}
	

	protected override void DoOnActivate()
	{
		base.DoOnActivate();
		// start the animations
		for (int i = 0; i < animations.Length; i++)
		{
			if (animations[i] != null)
			{
				// Counts the non-null clips handled so far on this Animation. The count decides
				// between starting a clip and queueing it.
				int played = 0;
				for (int j = 0; j < clipQueue.Length; j++)
				{
					if (clipQueue[j] != null)
					{
						// The first non-null clip fades in at once and later ones are queued
						// behind it. For example, clipQueue [null, A, B] gives CrossFade for A,
						// then CrossFadeQueued for B, and played ends at 2.
						if (played == 0)
						{
							animations[i].CrossFade(clipQueue[j].name, crossFade);
						}
						else
						{
							animations[i].CrossFadeQueued(clipQueue[j].name, crossFade);
						}
						played++;
					}
				}
				// When there are no non-null clips, Play with no name starts the component's
				// default clip instead.
				if (played == 0)
				{
					animations[i].Play();
				}
			}
		}

		//play audio event when action activates
		OnActivateAudioEvent.PostEvent(this.AudioGameObject);
		
		//reset the sound flag when action activates
		AnimationsCompletedAudioEventSent = false;
		
	}

	/// <summary>
	/// Runs on each update but does nothing unless isActivated is set.
	/// </summary>
	protected override void UpdateAction(float deltaTime)
	{
		if (this.isActivated)
		{
			// Stays true unless some non-null Animation is still playing. Null entries and an
			// empty array count as finished, so in those cases the completion event is posted on
			// the first update after activation.
			bool done = true;
			for (int i = 0; i < animations.Length; i++)
			{
				if (animations[i] != null && animations[i].isPlaying == true)
				{
					done = false;
					break;
				}
			}
			if (done)
			{
				
				// The flag limits the completion event to one post per activation, even though
				// later updates keep finding playback done.
				if (!AnimationsCompletedAudioEventSent)
				{
					OnAnimationsCompleteAudioEvent.PostEvent(AudioGameObject);
					AnimationsCompletedAudioEventSent = true;
				}
				
				// Reset is called on every update that finds playback finished while the action is
				// still activated.
				if (this.resetWhenAnimationsDone)
				{
					Reset();
				}
			}
		}
	}

	/// <summary>
	/// Writes the shared fields, then clipQueue, crossFade, both audio triggers, the audio object,
	/// animations and resetWhenAnimationsDone. Unity_Deserialize reads this exact sequence.
	/// </summary>
	public override void Unity_Serialize()
	{
		int i;
		if(this.conditions == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(this.conditions.Count);
			i = 0;
			while (i < this.conditions.Count)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(this.conditions[i]);
				i++;
			}
		}
		SerializedStateWriter.Instance.WriteInt32( (int) this.logic );
		SerializedStateWriter.Instance.WriteSingle( this.activationDelay );
		SerializedStateWriter.Instance.WriteSingle( this.reactivationTime );
		SerializedStateWriter.Instance.WriteBoolean( this.addAllConditions );
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean( this.resetOnRespawn );
		SerializedStateWriter.Instance.Align();
		// A null clip array is written as a count of 0 and comes back as an empty array.
		if(this.clipQueue == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(this.clipQueue.Length);
			i = 0;
			while (i < this.clipQueue.Length)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(this.clipQueue[i]);
				i++;
			}
		}
		SerializedStateWriter.Instance.WriteSingle( this.crossFade );
		// A missing trigger is created before writing, so serializing also fills in null triggers
		// on this instance. Each trigger writes its own fields into the same stream at this point.
		if (this.OnActivateAudioEvent == null) 
		{
			this.OnActivateAudioEvent = new FabricAudioEventTrigger();
		}
		this.OnActivateAudioEvent.Unity_Serialize();
		if (this.OnAnimationsCompleteAudioEvent == null) 
		{
			this.OnAnimationsCompleteAudioEvent = new FabricAudioEventTrigger();
		}
		this.OnAnimationsCompleteAudioEvent.Unity_Serialize();
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.AudioGameObject);
		// A null Animation array is written as a count of 0 and comes back as an empty array.
		if(this.animations == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(this.animations.Length);
			i = 0;
			while (i < this.animations.Length)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(this.animations[i]);
				i++;
			}
		}
		SerializedStateWriter.Instance.WriteBoolean( this.resetWhenAnimationsDone );
		SerializedStateWriter.Instance.Align();
	}
	
	public override void Unity_Deserialize()
	{
		int num = SerializedStateReader.Instance.ReadInt32();
		this.conditions = new List<BaseCondition>(num);
		int i = 0;
		while (i < num)
		{
			conditions.Add(SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition);
			i++;
		}
		this.logic = (BaseAction.ActivatorBool) SerializedStateReader.Instance.ReadInt32();
		this.activationDelay = SerializedStateReader.Instance.ReadSingle();
		this.reactivationTime = SerializedStateReader.Instance.ReadSingle();
		this.addAllConditions = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.resetOnRespawn = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		// The array is sized from the stored count and replaces the existing clip array. Entries
		// that are not AnimationClip become null.
		this.clipQueue = new AnimationClip[SerializedStateReader.Instance.ReadInt32()];
		i = 0;
		while (i < this.clipQueue.Length)
		{
			this.clipQueue[i] = (SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip);
			i++;
		}
		this.crossFade = SerializedStateReader.Instance.ReadSingle();
		// Reuses an existing trigger or creates one, then lets it read its own fields from the
		// stream at this exact position.
		if (this.OnActivateAudioEvent == null) 
		{
			this.OnActivateAudioEvent = new FabricAudioEventTrigger();
		}
		this.OnActivateAudioEvent.Unity_Deserialize();
		if (this.OnAnimationsCompleteAudioEvent == null) 
		{
			this.OnAnimationsCompleteAudioEvent = new FabricAudioEventTrigger();
		}
		this.OnAnimationsCompleteAudioEvent.Unity_Deserialize();
		this.AudioGameObject = (SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject);
		// The array is sized from the stored count. Entries that are not an Animation become null.
		this.animations = new Animation[SerializedStateReader.Instance.ReadInt32()];
		i = 0;
		while (i < this.animations.Length)
		{
			this.animations[i] = (SerializedStateReader.Instance.ReadUnityEngineObject() as Animation);
			i++;
		}
		this.resetWhenAnimationsDone = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
	}
	
	/// <summary>
	/// Swaps every referenced object for the instance the remapper returns, and asks each audio
	/// trigger to remap its own references. A result of the wrong type is stored as null.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
		int i;
		if (this.conditions != null)
		{
			i = 0;
			while (i < this.conditions.Count)
			{
				this.conditions[i] = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.conditions[i]) as BaseCondition);
				i++;
			}
		}
		if (this.clipQueue != null)
		{
			i = 0;
			while (i < this.clipQueue.Length)
			{
				this.clipQueue[i] = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.clipQueue[i]) as AnimationClip);
				i++;
			}
		}
		if (this.OnActivateAudioEvent != null)
		{
			this.OnActivateAudioEvent.Unity_RemapPPtrs();
		}
		if (this.OnAnimationsCompleteAudioEvent != null)
		{
			this.OnAnimationsCompleteAudioEvent.Unity_RemapPPtrs();
		}
		// Only a non-null audio object is remapped.
		if (this.AudioGameObject != null)
		{
			this.AudioGameObject = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.AudioGameObject) as GameObject);
		}
		if (this.animations != null)
		{
			i = 0;
			while (i < this.animations.Length)
			{
				this.animations[i] = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.animations[i]) as Animation);
				i++;
			}
		}
	}
	#endregion

	#region bridge methods

	/// <summary>
	/// These static accessors cast the object argument to this type and read or write the field
	/// directly.
	/// </summary>
	public static float GetCrossFade(object instance)
	{
		return ((StartAnimationAction)instance).crossFade;
	}

	public static void SetCrossFade(object instance, float value)
	{
		((StartAnimationAction)instance).crossFade = value;
	}

	public static bool GetResetWhenAnimationsDone(object instance)
	{
		return ((StartAnimationAction)instance).resetWhenAnimationsDone;
	}

	public static void SetResetWhenAnimationsDone(object instance, bool value)
	{
		((StartAnimationAction)instance).resetWhenAnimationsDone = value;
	}

	public static unsafe long InvokeDoOnActivate(long instance, long* args)
	{
		// Resolves the handle to this type, calls the override, ignores args and returns -1. The
		// other Invoke methods follow the same pattern.
		StartAnimationAction action = (StartAnimationAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.DoOnActivate();
		return -1L;
	}

	public static unsafe long InvokeStart(long instance, long* args)
	{
		StartAnimationAction action = (StartAnimationAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Start();
		return -1L;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		StartAnimationAction action = (StartAnimationAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_Deserialize();
		return -1L;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		StartAnimationAction action = (StartAnimationAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		StartAnimationAction action = (StartAnimationAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_Serialize();
		return -1L;
	}

	public static unsafe long InvokeUpdateAction(long instance, long* args)
	{
		StartAnimationAction action = (StartAnimationAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		// The delta time is read as a float from the first argument slot before UpdateAction is
		// called.
		float deltaTime = *(float*)args;
		action.UpdateAction(deltaTime);
		return -1L;
	}
	#endregion
}
