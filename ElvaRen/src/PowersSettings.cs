using ElvaRen.Tentacles2Touch;
using System;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Values shared by all powers: InitialSettings plus every active PowersEffect.
/// </summary>
[Serializable]
public class PowersSettings : EffectSetting<PowersSettings, PowersEffect>, IUnitySerializable
{
	/// <summary>
	/// Seconds taken off each power's cooldown; the powers keep at least 0.1 s.
	/// </summary>
	public float cooldownReduction;

	public PowersSettings()
	{
	}

	protected override void Reset()
	{
		cooldownReduction = InitialSettings.cooldownReduction;
	}

	protected override void ApplyMod(PowersEffect mod)
	{
		cooldownReduction += mod.cooldownReductionAdd;
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteSingle(cooldownReduction);
	}

	public override void Unity_Deserialize()
	{
		cooldownReduction = SerializedStateReader.Instance.ReadSingle();
	}

	protected internal PowersSettings(UIntPtr dummy) : base(dummy)
	{
	}
}
