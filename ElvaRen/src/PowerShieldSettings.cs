/*
 * Holds the current shield values: Reset copies each field back from InitialSettings, and ApplyMod
 * folds one ShieldEffect on top, so the values are the initial settings plus every mod applied
 * since the last Reset.
 */
using ElvaRen.Tentacles2Touch;
using System;

[Serializable]
public class PowerShieldSettings : EffectSetting<PowerShieldSettings, ShieldEffect>
{
    public float duration;
    public float hits;

    public float extraCoinGrabRange;

    public bool killForCoins;
    public bool killForHealth;

    public bool DamageOnContact;

    public float cooldownDuration = 3;

    protected override void Reset()
    {
        duration = InitialSettings.duration;
        hits = InitialSettings.hits;
        extraCoinGrabRange = InitialSettings.extraCoinGrabRange;

        killForCoins = InitialSettings.killForCoins;
        killForHealth = InitialSettings.killForHealth;

        DamageOnContact = InitialSettings.DamageOnContact;
        cooldownDuration = InitialSettings.cooldownDuration;
    }

    protected override void ApplyMod(ShieldEffect mod)
    {
        // Numbers add up, e.g. duration 5 with a durationAdd of 2 gives 7.
        duration += mod.durationAdd;
        hits += mod.hitsAdd;

        // Flags are OR-ed, so once any mod sets one it stays true until Reset.
        DamageOnContact |= mod.damageOnContactAdd; 
        extraCoinGrabRange += mod.extraCoinGrabRange;

        killForCoins |= mod.killForCoins;
        killForHealth |= mod.killForHealth;

        cooldownDuration += mod.cooldownDurationMod;
    }

}
