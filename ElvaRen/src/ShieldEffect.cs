/*
 * Describes one shield mod whose values PowerShieldSettings.ApplyMod adds or ORs into the shield
 * settings; it is restricted until the save game marks the shield unlocked.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Tentacles2Touch;
using System;
using UnityEngine;

[Serializable]
public class ShieldEffect : ItemEffect
{
    public float durationAdd;
    public float hitsAdd;
    
    public bool damageOnContactAdd;

    public float extraCoinGrabRange;

    public bool killForCoins;
    public bool killForHealth;

    public float cooldownDurationMod;

    public override bool IsRestricted()
    {
        return !SessionHandler.Instance.SaveGame.ShieldUnlocked;
    }

    public override string GetDefaultEffectValue()
    {
        // A positive duration is shown, otherwise hits, e.g. durationAdd 0 and hitsAdd 2 give "2".
        if (durationAdd > 0)
        {
            return durationAdd.ToString();
        }
        else
        {
            return hitsAdd.ToString();
        }
    }
}
