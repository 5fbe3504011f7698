/*
 * Sends a ReleaseAllTentacles message through MessageSystem when the action activates, and holds
 * no settings of its own. Its serialize, deserialize and remap overrides handle only the fields it
 * shares with other actions, in one fixed order that writer and reader must both follow. The
 * static bridge methods turn a handle into the instance and forward to those overrides.
 */
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Framework;
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Serialization;


public class ReleaseAllTentaclesAction : BaseAction
{

	public ReleaseAllTentaclesAction()
	{
	}

	/// <summary>
	/// Passes its argument straight to the matching base constructor and does nothing else.
	/// </summary>
	protected internal ReleaseAllTentaclesAction(UIntPtr dummy) : base(dummy)
	{
	}

	#region basic action methods

	/// <summary>
	/// A new message object is built on every activation, and the second argument to Send is null.
	/// </summary>
	protected override void DoOnActivate()
	{
		MessageSystem.Send(new ReleaseAllTentacles(), null);
	}

	/// <summary>
	/// Writes the shared action fields. Unity_Deserialize must read them back in exactly this
	/// order, with the same Align calls, or every later value is read from the wrong position.
	/// </summary>
	public override void Unity_Serialize()
	{
		// A null list is written as a count of 0, so after a round trip it comes back as an empty
		// list, not null.
		if(this.conditions == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(this.conditions.Count);
			for (int i = 0; i < this.conditions.Count; i++)
			{
				SerializedStateWriter.Instance.WriteUnityEngineObject(this.conditions[i]);
			}
		}
		SerializedStateWriter.Instance.WriteInt32( (int) this.logic );
		SerializedStateWriter.Instance.WriteSingle( this.activationDelay );
		SerializedStateWriter.Instance.WriteSingle( this.reactivationTime );
		SerializedStateWriter.Instance.WriteBoolean( this.addAllConditions );
		// Each boolean is followed by Align, which the reader mirrors, so the next value starts at
		// the same position on both sides.
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean( this.resetOnRespawn );
		SerializedStateWriter.Instance.Align();
	}
	
	public override void Unity_Deserialize()
	{
		int num = SerializedStateReader.Instance.ReadInt32();
		// A new list sized to the stored count is always allocated, replacing whatever list was
		// there before.
		this.conditions = new List<BaseCondition>(num);
		for (int i = 0; i < num; i++)
		{
			// A stored object that is not a BaseCondition becomes a null entry through the as
			// cast.
			conditions.Add(SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition);
		}
		// The stored integer is cast to the enum without any range check.
		this.logic = (BaseAction.ActivatorBool) SerializedStateReader.Instance.ReadInt32();
		this.activationDelay = SerializedStateReader.Instance.ReadSingle();
		this.reactivationTime = SerializedStateReader.Instance.ReadSingle();
		this.addAllConditions = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.resetOnRespawn = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
	}
	
	public override void Unity_RemapPPtrs()
	{
		// Each condition is replaced by the instance the remapper returns for it. A result that is
		// not a BaseCondition is stored as null.
		if (this.conditions != null)
		{
			for (int i = 0; i < this.conditions.Count; i++)
			{
				this.conditions[i] = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.conditions[i]) as BaseCondition);
			}
		}
	}
	#endregion

	#region bridge methods

	public static unsafe long InvokeDoOnActivate(long instance, long* args)
	{
		// Each bridge method resolves the object behind the handle and casts it to this type, so a
		// handle to another type throws InvalidCastException. It then calls one override, ignores
		// args and returns -1.
		ReleaseAllTentaclesAction action = (ReleaseAllTentaclesAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.DoOnActivate();
		return -1L;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		ReleaseAllTentaclesAction action = (ReleaseAllTentaclesAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_Deserialize();
		return -1L;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		ReleaseAllTentaclesAction action = (ReleaseAllTentaclesAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		ReleaseAllTentaclesAction action = (ReleaseAllTentaclesAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_Serialize();
		return -1L;
	}
	#endregion
}
