/*
 * Holds one item's modifiers to the bomb ability. PowerBombSettings.ApplyMod adds them onto its
 * kill range, row-based clear range and cooldown, and ORs them into its collect flags. The
 * description and fields are written and read in one fixed order with an Align after each boolean,
 * and the two methods must stay in step.
 */
using System;
using Microsoft.Lift.Services;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class BombEffect : ItemEffect, IUnitySerializable
{
	public float killRangeAdd; //between 0 - 1
    public int clearRangeAdd; //In rows
    public bool collectCoins;
	public float cooldownDurationMod;
	public bool collectHealth;

    public override bool IsRestricted()
    {
        // The effect stays restricted until the save game's bombs unlock flag is set.
        return !MonoSingleton<SessionHandler>.Instance.SaveGame.BombsUnlocked;
    }
	
	public override string GetDefaultEffectValue() {
		// Shows killRangeAdd when it is positive, otherwise the integer clearRangeAdd, so
		// killRangeAdd 0 with clearRangeAdd 2 displays "2".
		if(killRangeAdd > 0) {
			return killRangeAdd.ToString();
		} else {
			return clearRangeAdd.ToString();
		}
	}
	
	public override void Unity_Serialize () {
		if(_description == null) {
			_description = new LocalizedString(); 
		}
		_description.Unity_Serialize();
		SerializedStateWriter.Instance.WriteSingle(killRangeAdd);
		// Unlike the other numbers, this is written as a 32-bit integer, so the reader must use
		// ReadInt32 at this point.
		SerializedStateWriter.Instance.WriteInt32(clearRangeAdd);
		SerializedStateWriter.Instance.WriteBoolean(collectCoins);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteSingle(cooldownDurationMod);
		SerializedStateWriter.Instance.WriteBoolean(collectHealth);
		SerializedStateWriter.Instance.Align();
	}
	
	public override void Unity_Deserialize () {
		if(_description == null) {
			_description = new LocalizedString(); 
		}
		_description.Unity_Deserialize();
		killRangeAdd = SerializedStateReader.Instance.ReadSingle();
		clearRangeAdd = SerializedStateReader.Instance.ReadInt32();
		collectCoins = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		cooldownDurationMod = SerializedStateReader.Instance.ReadSingle();
		collectHealth = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
	}
	
	public override void Unity_RemapPPtrs () {
		if(_description != null) {
			_description.Unity_RemapPPtrs();
		}
	}
}
