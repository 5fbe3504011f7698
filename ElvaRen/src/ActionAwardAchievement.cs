using UnityEngine;
using ElvaRen.Framework;

/// <summary>
/// Awards the specified achievement when this behaviour gets triggered.
/// </summary>
[RequireComponent(typeof(BaseCondition))]
public class ActionAwardAchievement : BaseAction
{
    public AchievementReference AchievementRef;
    
    protected override void DoOnActivate()
    {
        base.DoOnActivate();
        // Runs when the required condition activates this action.
        AchievementRef.AwardAchievement();
    }
}
