/*
 * Holds one item's modifiers to the berserk ability and streams them through the custom
 * serializer. BezerkSettings.ApplyMod adds each number onto its base values and ORs in each flag.
 * Unity_Serialize and Unity_Deserialize must handle the description and the fields in the same
 * order, with Align after each boolean, or every later value is read from the wrong offset.
 */
using System;
using Microsoft.Lift.Services;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class BezerkEffect : ItemEffect, IUnitySerializable
{
    public float rangeAdd; //between 0 - 1
    public float durationAdd; //In seconds
    public float ripsPerSecondAdd;
    public float healBonus; //Multiplier
	public float cooldownDurationMod;
	public bool ghostClaw;
	public bool doubleClaw;
	public bool extendDurationOnRip;
	public bool halfDamage;
    
    public override bool IsRestricted()
    {
        // The effect stays restricted until the save game's berserk unlock flag is set.
        return !MonoSingleton<SessionHandler>.Instance.SaveGame.BezerkUnlocked;
    }
	
	public override string GetDefaultEffectValue() {
		// Picks the number to display: ripsPerSecondAdd when it is positive, otherwise
		// durationAdd. An item with ripsPerSecondAdd 0.5 shows "0.5", and one with 0 and
		// durationAdd 2 shows "2".
		if(ripsPerSecondAdd > 0) {
			return ripsPerSecondAdd.ToString();
		} else {
			return durationAdd.ToString();
		}
	}
	
	public override void Unity_Serialize () {
		// Creates an empty description when none is set, so the stream always begins with a
		// description block and the next call does not dereference null.
		if(_description == null) {
			_description = new LocalizedString(); 
		}
		_description.Unity_Serialize();
		SerializedStateWriter.Instance.WriteSingle(rangeAdd);
		SerializedStateWriter.Instance.WriteSingle(durationAdd);
		SerializedStateWriter.Instance.WriteSingle(ripsPerSecondAdd);
		SerializedStateWriter.Instance.WriteSingle(healBonus);
		SerializedStateWriter.Instance.WriteSingle(cooldownDurationMod);
		SerializedStateWriter.Instance.WriteBoolean(ghostClaw);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(doubleClaw);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(extendDurationOnRip);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(halfDamage);
		SerializedStateWriter.Instance.Align();
	}
	
	public override void Unity_Deserialize () {
		if(_description == null) {
			_description = new LocalizedString(); 
		}
		_description.Unity_Deserialize();
		rangeAdd = SerializedStateReader.Instance.ReadSingle();
		durationAdd = SerializedStateReader.Instance.ReadSingle();
		ripsPerSecondAdd = SerializedStateReader.Instance.ReadSingle();
		healBonus = SerializedStateReader.Instance.ReadSingle();
		cooldownDurationMod = SerializedStateReader.Instance.ReadSingle();
		ghostClaw = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		doubleClaw = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		extendDurationOnRip = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		halfDamage = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
	}
	
	public override void Unity_RemapPPtrs () {
		if(_description != null) {
			_description.Unity_RemapPPtrs();
		}
	}
}
