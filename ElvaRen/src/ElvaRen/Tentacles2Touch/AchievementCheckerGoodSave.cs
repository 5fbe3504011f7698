/*
 * On each revive, awards the achievement if the session's ripped-eyes count is exactly one short
 * of the current tier's required eyes.
 */
using UnityEngine;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Framework;

using UnityEngine.Serialization;

namespace ElvaRen.Tentacles2Touch {
public class AchievementCheckerGoodSave : AchievementChecker
{
	void Start()
	{
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyRevive>(OnRevive);
	}

	private void OnRevive(ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyRevive message)
	{
		// For example, with 10 required eyes, 9 ripped awards, while 8 or 10 do not.
		if (SessionHandler.GameSession.RippedEyes == SprintTier.CurrentTier.RequiredEyesToComplete - 1)
		{
			AchievementReference.AwardAchievement();
		}
	}
}
}
