using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base Object that generates rewards
/// </summary>
[System.Serializable]
public abstract class RewardGiver : ScriptableObject
{
    public abstract BaseReward GenerateReward();
    /// <summary>
    /// Implementations clear outRewards first, then add every reward they can hand out.
    /// </summary>
    public abstract void GetPossibleRewards(List<BaseReward> outRewards);
}
