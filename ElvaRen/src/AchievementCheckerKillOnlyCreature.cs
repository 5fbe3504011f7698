/*
 * Counts consecutive deaths of enemies whose type is in KillTypes and awards the achievement once
 * KillCount is reached. Any other enemy's death resets the streak to zero.
 */
using UnityEngine;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.EnemyMessages;

using UnityEngine.Serialization;

public class AchievementCheckerKillOnlyCreature : AchievementChecker
{
	public EnemyType[] KillTypes;
	public int KillCount = 10;
	private int counter;

	void Start()
	{
		MessageSystem.Register<EnemyDeath>(OnEnemyDeath, this);
	}

	private void OnEnemyDeath(EnemyDeath message)
	{
		bool contains = false;

		// With an empty KillTypes array nothing matches, so every death resets the counter.
		for( int i=0; i<KillTypes.Length; i++ )
		{
			if( message.Enemy.connectedType == KillTypes[i] )
			{
				contains = true;
				break;
			}
		}

		if( contains )
		{
			counter++;

			// The counter is not reset after awarding, so every further matching kill awards
			// again.
			if( counter >= KillCount )
			{
				AchievementReference.AwardAchievement();
			}
		}
		else
		{
			counter = 0;
		}
	}
}
