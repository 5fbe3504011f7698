/*
 * Shows a gear reward: the base icon update runs, then all four part sprites are hidden and only
 * the one matching the reward's category is shown.
 */
using System;
using UnityEngine;

public class RewardWidgetTypeGear : RewardWidgetType
{
    [SerializeField] protected UISprite _body;
    [SerializeField] protected UISprite _eye;
    [SerializeField] protected UISprite _tentacles;
    [SerializeField] protected UISprite _trail;

    public override void UpdateWidget(BaseReward reward)
    {
		base.UpdateWidget(reward);
		
	    // The base method's null return does not stop this method, so the check is repeated.
	    if (reward == null)
		    return;
	    
        // Every part sprite must be assigned, or these calls fail.
        _body.gameObject.SetActive(false);
        _eye.gameObject.SetActive(false);
        _tentacles.gameObject.SetActive(false);
        _trail.gameObject.SetActive(false);
	    
        switch (reward.AwardCategory)
        {
            case ItemCategory.Eye: 
                _eye.gameObject.SetActive(true);
                break;

            case ItemCategory.Tentacle:
                _tentacles.gameObject.SetActive(true);
                break;

            case ItemCategory.Body: 
                _body.gameObject.SetActive(true);
                break;

            case ItemCategory.Trail:
                _trail.gameObject.SetActive(true);
                break;

            // Other categories throw with every part already hidden.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
