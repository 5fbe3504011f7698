/*
 * Gates a rule set at random: each CanUseRuleSet call passes with probability InvokeChance, and
 * that float is the only serialized state.
 */
using System;
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;

[Category("Shop")]
public class ChanceFilter : RuleSetFilter, IUnitySerializable
{
	[Range(0f, 1f)]
	[SerializeField]
	protected float InvokeChance;

	public override bool CanUseRuleSet(ShopItemSelector selector)
	{
		// Unity's float Random.Range includes both ends, so a chance of 1 always passes and 0
		// passes only on an exact 0 roll.
		return UnityEngine.Random.Range(0f, 1f) <= InvokeChance;
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteSingle(InvokeChance);
	}

	public override void Unity_Deserialize()
	{
		InvokeChance = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
	}
}
