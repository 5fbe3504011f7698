/*
 * Holds one item's claw modifiers and their localized description, all streamed in a fixed order.
 * ClawSettings adds the range increment and multiplies in the rip-time factor.
 */
using System;
using ElvaRen.Framework.Localization;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class ClawEffect : ItemEffect, IUnitySerializable
{
    public float rangeAdd; //between 0 - 1
    public float ripDurationModifier; //multiplier on ripping time,

    /// <summary>
    /// Leaves ripDurationModifier at 0 unless deserialization fills it. ClawSettings.ApplyMod would
    /// multiply that 0 in and then lift the result to its 0.3 floor.
    /// </summary>
    public ClawEffect() { }

    public ClawEffect(float rangeAdd, float ripDurationAdd)
    {
        this.rangeAdd = rangeAdd;
        // The second argument is stored directly as the multiplier.
        ripDurationModifier = ripDurationAdd;
    }
	
	public override string GetDefaultEffectValue() {
		if(rangeAdd > 0) {
			return rangeAdd.ToString();
		} else {
			return ripDurationModifier.ToString();
		}
	}
	
	public override void Unity_Serialize () {
		if(_description == null) {
			_description = new LocalizedString(); 
		}
		_description.Unity_Serialize();
		SerializedStateWriter.Instance.WriteSingle(rangeAdd);
		SerializedStateWriter.Instance.WriteSingle(ripDurationModifier);
	}
	
	public override void Unity_Deserialize () {
		if(_description == null) {
			_description = new LocalizedString(); 
		}
		_description.Unity_Deserialize();
		rangeAdd = SerializedStateReader.Instance.ReadSingle();
		ripDurationModifier = SerializedStateReader.Instance.ReadSingle();
	}
	
	public override void Unity_RemapPPtrs () {
		if(_description != null) {
			_description.Unity_RemapPPtrs();
		}
	}
}
