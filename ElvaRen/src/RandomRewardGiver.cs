/*
 * Picks a reward by weighted random draw over chance/reward pairs, repeating the draw as many
 * times as the score settings give and keeping the draw with the highest rarity field.
 */
using System;
using System.Collections.Generic;
using ElvaRen.Framework;
using UnityEngine;
using ElvaRen.Tentacles2Touch;

/// <summary>
/// Reward object that uses a table to return a random assortment of rewards
/// </summary>
[System.Serializable]
[Category("Rewards")]
public class RandomRewardGiver : RewardGiver
{
    public List<RandomRewardHolder> rewards;
    public override BaseReward GenerateReward()
    {
        ScoreSettings inScoreSettings = MonoRSCSingleton<ItemEffectManager, ItemEffectManager.Creator>.Instance.GetSettings<ScoreSettings>();

        int totalChance = 0;
        foreach (var r in rewards)
        {
            totalChance += r.chance;
        }

        BaseReward quantityHolder = null;

        // With zero draws the result is null; a later draw replaces the held one only when its
        // rarity field is strictly greater, so ties keep the earlier draw.
        for (int i = 0; i < inScoreSettings.EggRewardChances; i++)
        {
            BaseReward r = GetBestRandomReward(totalChance);
            if (quantityHolder != null)
            {
                if (r.rarity > quantityHolder.rarity)
                {
                    quantityHolder = r;
                }
            }
            else
            {
                quantityHolder = r;
            }
        }
        return quantityHolder;
    }

    BaseReward GetBestRandomReward(int totalChance)
    {
        // The integer Range excludes totalChance, so with chances 3 and 1 (total 4) a roll of 0 to
        // 2 lands on the first entry and 3 on the second.
        int random = UnityEngine.Random.Range(0, totalChance);

        int sum = 0;
        foreach (var r in rewards)
        {
            sum += r.chance;
            if (random < sum)
            {
                if (r.reward == null)
                {
                    Debug.LogError("RandomRewardGiver: Reward was null!!!!");
                    return null;

                }
                return r.reward;
            }
        }
        return null;
    }

    public override void GetPossibleRewards(List<BaseReward> outRewards)
    {
        // Clears first, so the caller's list holds only this table's rewards, including null
        // entries.
        outRewards.Clear();
        for (int i = 0; i < rewards.Count; ++i)
        {
            outRewards.Add(rewards[i].reward);
        }
    }
}

[System.Serializable]
public class RandomRewardHolder
{
    public int chance;
    public BaseReward reward;
}
