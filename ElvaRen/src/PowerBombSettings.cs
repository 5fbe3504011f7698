/*
 * Holds the live bomb values. Reset copies the kill range, clear rows, collect flags and cooldown
 * from InitialSettings, and ApplyMod adds each BombEffect's numbers and ORs in its flags.
 * Serialization writes them in a fixed order that Unity_Deserialize mirrors, with an Align after
 * each boolean.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework.Localization;
using ElvaRen.Tentacles2Touch;

using System;
using Microsoft.Lift.Services;



[Serializable]
public class PowerBombSettings : EffectSetting<PowerBombSettings, BombEffect>, IUnitySerializable
{
	public float killRange;
    public int clearRange;
    public bool collectHealth;
    public bool collectCoins;
	/// <summary>
	/// This is the value before Reset overwrites it. A negative cooldownDurationMod lowers it, and
	/// no floor is applied here.
	/// </summary>
	public float cooldownDuration = 3; //Seconds

    protected override void Reset()
    {
        killRange = InitialSettings.killRange;
        clearRange = InitialSettings.clearRange;
        collectCoins = InitialSettings.collectCoins;
        collectHealth = InitialSettings.collectHealth;
		cooldownDuration = InitialSettings.cooldownDuration;
    }

    protected override void ApplyMod(BombEffect mod) {
        killRange += mod.killRangeAdd;
        // Integer rows add exactly: a base of 1 with two mods of clearRangeAdd 1 gives 3.
        clearRange += mod.clearRangeAdd;
        collectCoins |= mod.collectCoins;
        collectHealth |= mod.collectHealth;
		cooldownDuration += mod.cooldownDurationMod;
    }

    public override void Unity_Serialize() {
		SerializedStateWriter.Instance.WriteSingle(killRange);
        SerializedStateWriter.Instance.WriteInt32(clearRange);
        // collectHealth is written before collectCoins here, the reverse of BombEffect's order, so
        // the reader below keeps this same order.
        SerializedStateWriter.Instance.WriteBoolean(collectHealth);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(collectCoins);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteSingle(cooldownDuration);
    }

    public override void Unity_Deserialize() {
        killRange = SerializedStateReader.Instance.ReadSingle();
        clearRange = SerializedStateReader.Instance.ReadInt32();
        collectHealth = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        collectCoins = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        cooldownDuration = SerializedStateReader.Instance.ReadSingle();
    }

    public override void Unity_RemapPPtrs() {
    }
}
