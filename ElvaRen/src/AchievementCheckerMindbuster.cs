/*
 * Awards the achievement when a bomb-roundoff message reports five or more deaths.
 */
using UnityEngine;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;

using UnityEngine.Serialization;

public class AchievementCheckerMindbuster : AchievementChecker
{
	void Start()
	{
		MessageSystem.Register<BombRoundoff>(OnBombRoundoff, this);
	}

	private void OnBombRoundoff(BombRoundoff message)
	{
		// For example, a DeathCount of 4 does nothing, while 5 awards.
		if( message.DeathCount >= 5 )
		{
			AchievementReference.AwardAchievement();
		}
	}
}
