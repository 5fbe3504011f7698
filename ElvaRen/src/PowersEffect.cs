using System;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// An upgrade that shortens the cooldown of every power; PowersSettings adds it up.
/// </summary>
[Serializable]
public class PowersEffect : ItemEffect, IUnitySerializable
{
	/// <summary>
	/// Seconds taken off each power's cooldown.
	/// </summary>
	public float cooldownReductionAdd;

	public PowersEffect()
	{
	}

	public override string GetDefaultEffectValue()
	{
		return cooldownReductionAdd.ToString();
	}

	public override void Unity_Serialize()
	{
		base.Unity_Serialize();
		SerializedStateWriter.Instance.WriteSingle(cooldownReductionAdd);
	}

	public override void Unity_Deserialize()
	{
		base.Unity_Deserialize();
		cooldownReductionAdd = SerializedStateReader.Instance.ReadSingle();
	}

	protected internal PowersEffect(UIntPtr dummy) : base(dummy)
	{
	}
}
