/*
 * Awards the achievement on entering a pit stop if no enemy died since the previous pit stop. One
 * flag is set true by enemy deaths and by Lemmy spawning, and it is cleared at each pit stop
 * entry. Because of this, the first pit stop after a spawn never qualifies.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.EnemyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using UnityEngine;
using UnityEngine.Serialization;

public class AchievementCheckerPacifist : AchievementChecker
{
	//===== private variables =====

	private bool _enemyDiedSinceLastPitstop = true;

	//===== unity callbacks/messages =====

	void Start()
	{
		MessageSystem.Register<EnemyDeath>(OnEnemyDeath, this);
		MessageSystem.Register<EnterPitStop>(OnEnterPitStop, this);
		MessageSystem.Register<LemmySpawned>(OnLemmySpawned, this);
	}

	//===== event handlers =====

	void OnLemmySpawned(LemmySpawned message)
	{
		// Spawning counts like a kill, so the stretch from a spawn to the first pit stop cannot
		// earn the award.
		_enemyDiedSinceLastPitstop = true;
	}

	void OnEnemyDeath(EnemyDeath message)
	{
		_enemyDiedSinceLastPitstop = true;
	}

	void OnEnterPitStop(EnterPitStop message)
	{
		// For example, pit stop A clears the flag and no EnemyDeath arrives. Pit stop B then sees
		// false and awards.
		if (!_enemyDiedSinceLastPitstop)
		{
			AchievementReference.AwardAchievement();
		}

		// The flag is cleared after the check, so the next stretch is measured from this pit stop.
		_enemyDiedSinceLastPitstop = false;
	}

	//===== unity serializaiton things =====

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(AchievementReference);
	}

	public override void Unity_Deserialize()
	{
		AchievementReference = SerializedStateReader.Instance.ReadUnityEngineObject() as AchievementReference;
	}

	public override void Unity_RemapPPtrs()
	{
		if (AchievementReference != null)
		{
			AchievementReference = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(AchievementReference) as AchievementReference;
		}
	}
}
