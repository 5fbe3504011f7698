/*
 * Holds the claw's live range and rip-time multiplier. Reset rebuilds them from InitialSettings,
 * and each ClawEffect then adjusts them through ApplyMod.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework.Localization;
using ElvaRen.Tentacles2Touch;

using System;
using Microsoft.Lift.Services;



[Serializable]
public class ClawSettings : EffectSetting<ClawSettings, ClawEffect>, IUnitySerializable
{
    /// <summary>
    /// Range limits only the inspector slider, so ApplyMod can still push the value past 1.
    /// </summary>
    [Range(0, 1)]
    public float extraRange;
    public float ripDurationModifier;

    protected override void Reset()
    {
        extraRange = InitialSettings.extraRange;
        ripDurationModifier = InitialSettings.ripDurationModifier;
    }

    protected override void ApplyMod(ClawEffect mod)
    {
        extraRange += mod.rangeAdd;
        // Factors compound: 1.0 times 0.5 gives 0.5, and another 0.5 gives 0.25, which the floor
        // below lifts to 0.3.
        ripDurationModifier *= mod.ripDurationModifier;
        if (ripDurationModifier < 0.3f)
        {
            ripDurationModifier = 0.3f;
        }
    }

    public override void Unity_Serialize() {
		SerializedStateWriter.Instance.WriteSingle(extraRange);
        SerializedStateWriter.Instance.WriteSingle(ripDurationModifier);
    }

    public override void Unity_Deserialize() {
        extraRange = SerializedStateReader.Instance.ReadSingle();
        ripDurationModifier = SerializedStateReader.Instance.ReadSingle();
    }

    public override void Unity_RemapPPtrs() {
    }
}
