/*
 * Sends a SetCameraAngle message carrying a configured angle index when the action activates,
 * after the base activation logic has run. The index is its only setting of its own. It is
 * serialized after all the shared action fields and read back from the same position. The pointer
 * remap covers only the condition list, because the index is a plain number. Static bridge methods
 * resolve an instance from a handle and forward to the overrides.
 */
using System;
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;
using System.Collections.Generic;
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;



public class SetCamAngleAction : BaseAction
{

	/// <summary>
	/// Copied into the message unchanged. No range check happens here, so a value such as -1 is
	/// sent as it is.
	/// </summary>
	public int camAngleIndex;

	public SetCamAngleAction()
	{
	}

	protected internal SetCamAngleAction(UIntPtr dummy) : base(dummy)
	{
	}

	#region basic action methods

	protected override void DoOnActivate()
	{
		// The base activation runs first, and the message is sent only after it returns.
		base.DoOnActivate();
		MessageSystem.Send(new SetCameraAngle(this.camAngleIndex), null);
	}

	/// <summary>
	/// Uses the same layout as the shared action fields and appends the index after the final
	/// Align. Unity_Deserialize must read the index last as well.
	/// </summary>
	public override void Unity_Serialize()
	{
		// A null condition list is written as a count of 0 and is read back as an empty list.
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
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean( this.resetOnRespawn );
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteInt32( this.camAngleIndex );
	}
	
	public override void Unity_Deserialize()
	{
		int num = SerializedStateReader.Instance.ReadInt32();
		// The condition list is always rebuilt from the stored count, replacing the current list.
		this.conditions = new List<BaseCondition>(num);
		for (int i = 0; i < num; i++)
		{
			// Entries whose stored object is not a BaseCondition become null.
			conditions.Add(SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition);
		}
		// The enum value is taken from the raw integer without validation.
		this.logic = (BaseAction.ActivatorBool) SerializedStateReader.Instance.ReadInt32();
		this.activationDelay = SerializedStateReader.Instance.ReadSingle();
		this.reactivationTime = SerializedStateReader.Instance.ReadSingle();
		this.addAllConditions = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.resetOnRespawn = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		// Read last to mirror the writer. Reading it earlier would shift every value that follows.
		this.camAngleIndex = SerializedStateReader.Instance.ReadInt32();
	}
	
	public override void Unity_RemapPPtrs()
	{
		// Only the conditions hold object references, so the index is left as it is. Remapped
		// entries of the wrong type become null.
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
		// Resolves the handle to this type, calls the override, ignores args and returns -1. The
		// other bridge methods follow the same pattern.
		SetCamAngleAction action = (SetCamAngleAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.DoOnActivate();
		return -1L;
	}

	public static unsafe long InvokeUnityDeserialize(long instance, long* args)
	{
		SetCamAngleAction action = (SetCamAngleAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_Deserialize();
		return -1L;
	}

	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
	{
		SetCamAngleAction action = (SetCamAngleAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long InvokeUnitySerialize(long instance, long* args)
	{
		SetCamAngleAction action = (SetCamAngleAction)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
		action.Unity_Serialize();
		return -1L;
	}
	#endregion
}
