/*
 * Tracks connected tentacle tips and is true while their count is at least
 * minimumConnectedTentacles. Only the inherited value and the threshold are serialized; the tip
 * list always starts empty.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;

public class TentaclesConnectedCondition : BaseCondition
{
	/// <summary>
	/// Example with 2: first connect gives count 1, no change; the second gives 2, true; one
	/// disconnect drops to 1, false.
	/// </summary>
	public int minimumConnectedTentacles = 1;

	private readonly System.Collections.Generic.List<TentacleTip> connectedTips = new System.Collections.Generic.List<TentacleTip>();

	private void OnTentacleConnect(TentacleTip tip)
	{
		connectedTips.Add(tip);
		
		if(connectedTips.Count >= minimumConnectedTentacles)
		{
			SetConditionStatus(true);
		}
	}

	private void OnTentacleDisconnect(TentacleTip tip)
	{
		connectedTips.Remove(tip);
		// With a threshold of 0 or less, the count can never fall below it, so this never sets
		// false.
		if (connectedTips.Count < minimumConnectedTentacles)
		{
			SetConditionStatus(false);
		}
	}

	override public void Unity_Serialize()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
		// Threshold is written after the inherited value, matching the read order.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(minimumConnectedTentacles);
	}

	override public void Unity_Deserialize()
	{
		resetOnLateUpdateAfter = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		minimumConnectedTentacles = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
	}

	override public void Unity_RemapPPtrs()
	{
	}
}
