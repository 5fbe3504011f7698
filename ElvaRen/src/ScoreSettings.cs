/*
 * Holds the current score values: Reset copies each field back from InitialSettings, and ApplyMod
 * folds one ScoreEffect in, adding counts and ranges and OR-ing flags, so the values build up
 * until the next Reset.
 */
using ElvaRen.Tentacles2Touch;
using System;

[Serializable]
[ElvaRen.Framework.Hidden]
public class ScoreSettings : EffectSetting<ScoreSettings, ScoreEffect>
{
    /// <summary>
    /// Combined by multiplication, so 1 leaves the rate unchanged.
    /// </summary>
    public float MultiplierDegenerationFactor = 1;

    public float ExtraCoinGrabRange;
    public int ScoreMultiplierBonus;
    public int CoinsOnDeath;

    public bool RollForEggAgain;
    public bool RollForHammerAgain;
    public int EggRewardChances;

    public bool DoubleCoins;

    protected override void Reset ()
	{
        ExtraCoinGrabRange = InitialSettings.ExtraCoinGrabRange;
        ScoreMultiplierBonus = InitialSettings.ScoreMultiplierBonus;
        CoinsOnDeath = InitialSettings.CoinsOnDeath;
        MultiplierDegenerationFactor = InitialSettings.MultiplierDegenerationFactor;

        RollForEggAgain = InitialSettings.RollForEggAgain;
        RollForHammerAgain = InitialSettings.RollForHammerAgain;
        EggRewardChances = InitialSettings.EggRewardChances;

        DoubleCoins = InitialSettings.DoubleCoins;
    }

	protected override void ApplyMod (ScoreEffect effect)
	{
        ExtraCoinGrabRange += effect.ExtraCoinGrabRange;
        // The effect's ExtraBaseMultiplier feeds ScoreMultiplierBonus.
        ScoreMultiplierBonus += effect.ExtraBaseMultiplier;
        CoinsOnDeath += effect.CoinsOnDeath;
        // Factors multiply rather than add: effects of 0.5 and 0.8 on a starting 1 give 0.4.
        MultiplierDegenerationFactor *= effect.MultiplierDegenerationFactor;
        RollForEggAgain |= effect.RollForEggAgain;
        RollForHammerAgain |= effect.RollForHammerAgain;
        EggRewardChances += effect.ExtraEggRewardChances;

        DoubleCoins |= effect.DoubleCoins;
    }

}
