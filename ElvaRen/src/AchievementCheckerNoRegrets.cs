/*
 * Awards the achievement when a new-tier-reached message carries tier number 12. This is the same
 * check as the tier-7 checker with a different target.
 */
using UnityEngine;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Framework;

using UnityEngine.Serialization;

public class AchievementCheckerNoRegrets : AchievementChecker
{
	void Start()
	{
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LevelMessages.NewTierReached>(OnNewTierReached);
	}

	private void OnNewTierReached(ElvaRen.Messages.Tentacles2Touch.LevelMessages.NewTierReached message)
	{
		if( message.Tier.TierNumber == 12 )
		{
			AchievementReference.AwardAchievement();
		}
	}
}
