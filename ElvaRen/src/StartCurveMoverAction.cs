/*
 * Restarts a set of CurveMover components when the action activates, stops them on reset, and
 * posts an audio event on each start. Start can extend the configured mover list with every
 * CurveMover that GetComponentsInChildren finds, so the later activation and reset loops cover
 * both sets. Serialization writes the shared action fields, then the movers, the child flag, the
 * nested audio trigger and its target object, in the order Unity_Deserialize reads them back.
 */
using System;
using ElvaRen.Framework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;


public class StartCurveMoverAction : BaseAction
{
	/// <summary>
	/// Movers driven by this action. Null entries are skipped when activating and when resetting.
	/// </summary>
	public CurveMover[] movers;
	/// <summary>
	/// When true, Start appends the movers found below this object to the movers array.
	/// </summary>
	public bool addChildMovers = false;
	
	/// <summary>
	/// Posted on each activation and serialized as a nested object within this action's data.
	/// </summary>
	[SerializeField]
	protected FabricAudioEventTrigger _startMoverAudioEvent;
	/// <summary>
	/// Target object passed to the start audio event.
	/// </summary>
	[SerializeField]
	protected GameObject              _audioEventGameObject;

	public StartCurveMoverAction()
	{
	}

	protected internal StartCurveMoverAction(UIntPtr dummy) : base(dummy)
	{
	}
	
	#region basic action methods

	protected override void Start()
	{
		base.Start ();
		if (addChildMovers)
		{
			// GetComponentsInChildren also returns components on this object itself. A mover that
			// is already listed in movers therefore appears twice in the combined array.
			CurveMover[] childMovers = this.GetComponentsInChildren<CurveMover>();
			// For example, 2 configured movers and 3 found movers give an array of 5: the
			// configured ones at indices 0–1 and the found ones at 2–4.
			CurveMover[] all = new CurveMover[childMovers.Length + this.movers.Length];
	
			for (int i = 0; i < movers.Length; i++)
			{
				all[i] = movers[i];
			}

			for (int i = 0; i < childMovers.Length; i++)
			{
				all[i + movers.Length] = childMovers[i];
			}
			// The combined array replaces movers, so any serialization after Start writes the
			// combined list.
			movers = all;
		}
	}
	

	protected override void DoOnActivate()
	{
		base.DoOnActivate();
		for (int i = 0; i < movers.Length; i++)
		{
			if (movers[i] != null)
			{
				// Each non-null mover has DoMove turned on and then Restart called, so every
				// activation runs it again.
				movers[i].DoMove = true;
				movers[i].Restart();
			}
		}

		_startMoverAudioEvent.PostEvent(_audioEventGameObject);
	}

	protected override void DoOnReset()
	{
		// Reset only clears DoMove on each non-null mover. Restart is left for the next
		// activation.
		base.DoOnReset();
		for (int i = 0; i < movers.Length; i++)
		{
			if (movers[i] != null)
			{
				movers[i].DoMove = false;
			}
		}
	}

	#endregion
	#region IUnitySerializable members

	/// <summary>
	/// Writes the shared fields, then movers, addChildMovers, the audio trigger and its target
	/// object. Unity_Deserialize reads them in the same order.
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
		// A null mover array is written as a count of 0 and comes back as an empty array.
		if(this.movers == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(this.movers.Length);
			i = 0;
			while (i < this.movers.Length)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(this.movers[i]);
				i++;
			}
		}
		SerializedStateWriter.Instance.WriteBoolean( this.addChildMovers );
		SerializedStateWriter.Instance.Align();
		// A missing trigger is created before it writes its own fields, so serializing also fills
		// in a null trigger on this instance.
		if (this._startMoverAudioEvent == null) 
		{
			this._startMoverAudioEvent = new FabricAudioEventTrigger();
		}
		this._startMoverAudioEvent.Unity_Serialize();
		SerializedStateWriter.Instance.WriteUnityEngineObject(this._audioEventGameObject);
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
		// The array is sized from the stored count and replaces the current movers. Entries that
		// are not a CurveMover become null.
		this.movers = new CurveMover[SerializedStateReader.Instance.ReadInt32()];
		i = 0;
		while (i < this.movers.Length)
		{
			this.movers[i] = (SerializedStateReader.Instance.ReadUnityEngineObject() as CurveMover);
			i++;
		}
		this.addChildMovers = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		// Reuses an existing trigger or creates one, then lets it read its own fields from this
		// point in the stream.
		if (this._startMoverAudioEvent == null) 
		{
			this._startMoverAudioEvent = new FabricAudioEventTrigger();
		}
		this._startMoverAudioEvent.Unity_Deserialize();
		this._audioEventGameObject = (SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject);
	}
	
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
		// Each mover is replaced by its remapped instance. A result that is not a CurveMover
		// becomes null.
		if (this.movers != null)
		{
			i = 0;
			while (i < this.movers.Length)
			{
				this.movers[i] = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.movers[i]) as CurveMover);
				i++;
			}
		}
		if (this._startMoverAudioEvent != null)
		{
			this._startMoverAudioEvent.Unity_RemapPPtrs();
		}
		if (this._audioEventGameObject != null)
		{
			this._audioEventGameObject = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this._audioEventGameObject) as GameObject);
		}
	}
	#endregion

	#region bridge methods

	/// <summary>
	/// Casts the object argument to this type and reads or writes addChildMovers directly.
	/// </summary>
	public static bool GetAddChildMovers(object instance)
	{
		return ((StartCurveMoverAction)instance).addChildMovers;
	}

	public static void SetAddChildMovers(object instance, bool value)
	{
		((StartCurveMoverAction)instance).addChildMovers = value;
	}

	public static unsafe long InvokeDoOnActivate(long instance, long* args)
	{
		StartCurveMoverAction action = (StartCurveMoverAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.DoOnActivate();
		return -1L;
	}

	/// <summary>
	/// Resolves the handle to this type, calls DoOnReset, ignores args and returns -1. The other
	/// Invoke methods follow the same pattern.
	/// </summary>
	public static unsafe long InvokeDoOnReset(long instance, long* args)
	{
		StartCurveMoverAction action = (StartCurveMoverAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.DoOnReset();
		return -1L;
	}

	public static unsafe long InvokeStart(long instance, long* args)
	{
		StartCurveMoverAction action = (StartCurveMoverAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Start();
		return -1L;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		StartCurveMoverAction action = (StartCurveMoverAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_Deserialize();
		return -1L;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		StartCurveMoverAction action = (StartCurveMoverAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		StartCurveMoverAction action = (StartCurveMoverAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_Serialize();
		return -1L;
	}
	#endregion
}
