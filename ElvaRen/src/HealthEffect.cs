using System;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// One health upgrade; HealthSettings.ApplyMod adds the extra lives and multiplies the healing.
/// </summary>
[Serializable]
public class HealthEffect : ItemEffect, IUnitySerializable
{
	public int maxLifeAdd;
	/// <summary>
	/// Multiplies healing from eyes; 1 means no change.
	/// </summary>
	public float healingFromEyesMultiplier = 1f;

	public HealthEffect()
	{
	}

	public override string GetDefaultEffectValue()
	{
		return maxLifeAdd > 0 ? maxLifeAdd.ToString() : healingFromEyesMultiplier.ToString();
	}

	public override void Unity_Serialize()
	{
		base.Unity_Serialize();
		SerializedStateWriter.Instance.WriteInt32(maxLifeAdd);
		SerializedStateWriter.Instance.WriteSingle(healingFromEyesMultiplier);
	}

	public override void Unity_Deserialize()
	{
		base.Unity_Deserialize();
		maxLifeAdd = SerializedStateReader.Instance.ReadInt32();
		healingFromEyesMultiplier = SerializedStateReader.Instance.ReadSingle();
	}

	protected internal HealthEffect(UIntPtr dummy) : base(dummy)
	{
	}
}
