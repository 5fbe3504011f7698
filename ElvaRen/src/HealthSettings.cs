/*
 * Keeps the running health values. Reset copies MaxLife and HealingFromEyesBonus from
 * InitialSettings, ApplyMod folds one HealthEffect into them, and the Unity_ pair writes and reads
 * both fields in one fixed order.
 */
using ElvaRen.Tentacles2Touch;
using System;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Running health values: InitialSettings plus every active HealthEffect.
/// </summary>
[Serializable]
public class HealthSettings : EffectSetting<HealthSettings, HealthEffect>, IUnitySerializable
{
	public int MaxLife = 3;
	/// <summary>
	/// Multiplies healing from eyes; effects multiply into it.
	/// </summary>
	public float HealingFromEyesBonus = 1f;

	public HealthSettings()
	{
	}

	protected override void Reset()
	{
		MaxLife = InitialSettings.MaxLife;
		HealingFromEyesBonus = InitialSettings.HealingFromEyesBonus;
	}

	protected override void ApplyMod(HealthEffect mod)
	{
		// Lives add and healing multiplies: starting from 3 and 1, effects of +1 with 1.5 and +2
		// with 2 give 6 and 3, in either order.
		MaxLife += mod.maxLifeAdd;
		HealingFromEyesBonus *= mod.healingFromEyesMultiplier;
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteInt32(MaxLife);
		SerializedStateWriter.Instance.WriteSingle(HealingFromEyesBonus);
	}

	public override void Unity_Deserialize()
	{
		MaxLife = SerializedStateReader.Instance.ReadInt32();
		HealingFromEyesBonus = SerializedStateReader.Instance.ReadSingle();
	}

	protected internal HealthSettings(UIntPtr dummy) : base(dummy)
	{
	}
}
