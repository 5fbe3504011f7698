/*
 * Tracks connected tentacle tips in a list and is true while that list is non-empty. Every connect
 * adds a tip and sets true; a disconnect removes one entry and sets false when none remain. The
 * list is serialized as a count followed by object references, and those references are remapped
 * after loading.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;

public class OnTentacleConnectCondition : BaseCondition
{
	public OnTentacleConnectCondition()
	{
	}

	protected internal OnTentacleConnectCondition(System.UIntPtr dummy) : base(dummy)
	{
	}

	public List<TentacleTip> connectedTips = new List<TentacleTip>();

	void OnTentacleConnect(TentacleTip tip)
	{
		// List.Add accepts duplicates, so a tip connected twice needs two disconnects before it is
		// gone.
		connectedTips.Add(tip);
		
		SetConditionStatus(true);
	}

	void OnTentacleDisconnect(TentacleTip tip)
	{
		connectedTips.Remove(tip);
		// Remove of a tip not in the list changes nothing, so the count check then sees the
		// previous size.
		if (connectedTips.Count == 0)
		{
			SetConditionStatus(false);
		}
	}
	
	override public void Unity_Serialize()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
		// A null list is stored as count 0, so Unity_Deserialize rebuilds it as an empty list
		// rather than null.
		if(connectedTips == null)
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(connectedTips.Count);
			for(int i=0;i<connectedTips.Count;i++)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(connectedTips[i]);
			}
		}
	}

	override public void Unity_Deserialize()
	{
		resetOnLateUpdateAfter = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		int i2=UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		// The stored count is used as the initial capacity, then exactly that many references are
		// read back.
		connectedTips = new System.Collections.Generic.List<TentacleTip>( i2);
		
		for(int i1=0;i1<i2;i1++)
		{
			connectedTips.Add(UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as TentacleTip);
		}
	}

	override public void Unity_RemapPPtrs()
	{
		if(connectedTips != null)
		{
			for(int i1=0;i1<connectedTips.Count;i1++)
			{
				// Each stored reference is replaced in place by whatever instance the remapper
				// maps it to.
				connectedTips[i1] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(connectedTips[i1]) as TentacleTip;
			}
		}
	}
}
