/*
 * Awards the achievement on every crack-egg message, with no further condition.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;

using UnityEngine.Serialization;

public class AchievementCheckerHumptyDumpty : AchievementChecker
{	

	void Start()
	{
		MessageSystem.Register<CrackEgg>(OnCrackEgg);
	}

	private void OnCrackEgg(CrackEgg message)
	{
		AchievementReference.AwardAchievement();
	}
}
