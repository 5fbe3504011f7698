using System;
using System.Collections.Generic;
using UnityEngine;
using ElvaRen.Framework;

/// <summary>
/// Reward Giver that always returns back the same gift
/// </summary>
[System.Serializable]
[Category("Rewards")]
public class SingleRewardGiver : RewardGiver
{
    //Fields
    public BaseReward reward;

    public override BaseReward GenerateReward()
    {
        // Returns the same instance on every call, with no copy.
        return reward;
    }

    public override void GetPossibleRewards(List<BaseReward> outRewards)
    {
        outRewards.Clear();
        // Always exactly one entry, even when reward is null.
        outRewards.Add(reward);
    }
}
