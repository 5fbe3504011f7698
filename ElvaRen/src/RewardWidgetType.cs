/*
 * Copies a reward's icon onto the assigned sprite, doing nothing when the reward, sprite or icon
 * is null.
 */
using UnityEngine;

public class RewardWidgetType : MonoBehaviour
{
    [SerializeField] protected UISprite _rewardIcon;

    public virtual void UpdateWidget(BaseReward reward)
    {
	    if (reward == null)
		    return;
	    
	    if (_rewardIcon != null && reward.Icon != null)
		    reward.Icon.SetOnSprite(_rewardIcon);
    }
}
