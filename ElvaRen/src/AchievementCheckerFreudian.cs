/*
 * Awards the achievement when a new-tier-reached message carries tier number 7.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;

using UnityEngine.Serialization;

public class AchievementCheckerFreudian : AchievementChecker
{
	void Start()
	{
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LevelMessages.NewTierReached>(OnNewTierReached);
	}

	private void OnNewTierReached(ElvaRen.Messages.Tentacles2Touch.LevelMessages.NewTierReached message)
	{
		// Exact match only: tiers 6 or 8 award nothing here.
		if( message.Tier.TierNumber == 7 )
		{
			AchievementReference.AwardAchievement();
		}
	}
}
