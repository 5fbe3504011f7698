/*
 * Awards the achievement once the save game shows bombs, shield and bezerk all unlocked. It checks
 * at startup, after each power unlock and on leaving the pit stop.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;

using UnityEngine.Serialization;

public class AchievementCheckerExplosiveLove : AchievementChecker
{
	void Start()
	{
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.PowerMessages.PowerUnlocked>(PowerUnlocked, this);
		MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LevelMessages.ExitPitStop>(OnExitPistop, this);
		// The startup check covers a save that already has all three unlocked when this component
		// starts.
		CheckforAchievement();
	}

	private void OnExitPistop(ElvaRen.Messages.Tentacles2Touch.LevelMessages.ExitPitStop obj)
	{
		CheckforAchievement();
	}

	private void PowerUnlocked(ElvaRen.Messages.Tentacles2Touch.PowerMessages.PowerUnlocked obj)
	{
		CheckforAchievement();
	}

	private void CheckforAchievement()
	{
		// Reads the flags from the session's save on every check, so each call sees the current
		// unlock state.
		SaveGame saveGame = MonoSingleton<SessionHandler>.Instance.SaveGame;
		if( saveGame.BombsUnlocked && saveGame.ShieldUnlocked && saveGame.BezerkUnlocked )
		{
			AchievementReference.AwardAchievement();
		}
	}
}
