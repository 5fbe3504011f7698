/*
 * Keeps the live berserk values, made from a base set plus the modifiers of every applied effect.
 * Reset copies each field back from InitialSettings, and ApplyMod then folds in one BezerkEffect
 * at a time. ApplyMod adds onto whatever is current, so calling it again without a Reset stacks
 * the same mod twice. The fields are serialized in a fixed order with cooldownDuration last, and
 * the reader must mirror that order exactly.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework.Localization;
using ElvaRen.Tentacles2Touch;

using System;
using Microsoft.Lift.Services;



[Serializable]
public class BezerkSettings : EffectSetting<BezerkSettings, BezerkEffect>, IUnitySerializable
{
	public float range;
	public float duration;
	public float ripsPerSecond;
	public float healBonus; //Multiplier
	public bool ghostClaw;
	public bool doubleClaw;
	public bool extendDurationOnRip;
	public bool halfDamage;
	/// <summary>
	/// This is the value before any Reset, which replaces it with the InitialSettings value.
	/// </summary>
	public float cooldownDuration = 3; //Seconds

    protected override void Reset()
    {
        range = InitialSettings.range;
        duration = InitialSettings.duration;
        ripsPerSecond = InitialSettings.ripsPerSecond;
        healBonus = InitialSettings.healBonus;
        ghostClaw = InitialSettings.ghostClaw;
        doubleClaw = InitialSettings.doubleClaw;
        extendDurationOnRip = InitialSettings.extendDurationOnRip;
        halfDamage = InitialSettings.halfDamage;
		cooldownDuration = InitialSettings.cooldownDuration;
    }

    /// <summary>
    /// Numbers are summed, healBonus included even though it is a multiplier, so two mods with
    /// healBonus 0.25 on a base of 1 give 1.5, not 1.5625. Flags are ORed, so once any mod turns
    /// one on, no later mod can turn it off.
    /// </summary>
    protected override void ApplyMod(BezerkEffect mod) {
		range += mod.rangeAdd;
		duration += mod.durationAdd;
		ripsPerSecond += mod.ripsPerSecondAdd;
		healBonus += mod.healBonus;
		ghostClaw |= mod.ghostClaw;
		doubleClaw |= mod.doubleClaw;
		extendDurationOnRip |= mod.extendDurationOnRip;
		halfDamage |= mod.halfDamage;
		cooldownDuration += mod.cooldownDurationMod;
    }

    public override void Unity_Serialize() {
        SerializedStateWriter.Instance.WriteSingle(range);
        SerializedStateWriter.Instance.WriteSingle(duration);
        SerializedStateWriter.Instance.WriteSingle(ripsPerSecond);
        SerializedStateWriter.Instance.WriteSingle(healBonus);
        SerializedStateWriter.Instance.WriteBoolean(ghostClaw);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(doubleClaw);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(extendDurationOnRip);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(halfDamage);
        SerializedStateWriter.Instance.Align();
        // The cooldown is written after the booleans here but before them in BezerkEffect, so each
        // class needs its own matching reader.
        SerializedStateWriter.Instance.WriteSingle(cooldownDuration);
    }

    public override void Unity_Deserialize() {
        range = SerializedStateReader.Instance.ReadSingle();
        duration = SerializedStateReader.Instance.ReadSingle();
        ripsPerSecond = SerializedStateReader.Instance.ReadSingle();
        healBonus = SerializedStateReader.Instance.ReadSingle();
        ghostClaw = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        doubleClaw = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        extendDurationOnRip = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        halfDamage = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        cooldownDuration = SerializedStateReader.Instance.ReadSingle();
    }

    /// <summary>
    /// No field here references a Unity object, so there is nothing to remap.
    /// </summary>
    public override void Unity_RemapPPtrs() {
    }
}
