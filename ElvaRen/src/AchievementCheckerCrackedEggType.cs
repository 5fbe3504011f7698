using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using UnityEngine;

/// <summary>
/// Checks for egg cracked with a partiular egg item and then awards the specified achievement.
/// </summary>

public class AchievementCheckerCrackedEggType: AchievementChecker
{
	public ItemTypeEgg Egg;

	private void Start()
	{
		// Registered with a null owner, so nothing removes this handler when the object is
		// destroyed.
		MessageSystem.Register<CrackEgg>(OnCrackEgg, null);
	}

	private void OnCrackEgg(CrackEgg message)
	{
		// Awards whenever an egg of the chosen item key is cracked, as often as that happens.
		if (message.EggItemKey == Egg.Key)
		{
			AchievementReference.AwardAchievement();
		}
	}
}
