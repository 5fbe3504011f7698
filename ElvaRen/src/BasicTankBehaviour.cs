/*
 * Adds cannon fire timing to the enemy base. ShootIfPossible fires only while fireZeeCannon is set
 * and more than fireRate seconds have passed since the last shot, and it clears that flag after a
 * single shot or a completed burst. It then sets stateChangeTime to the current state's time plus
 * stateDelayAfterLastShot.
 */
using UnityEngine;

public abstract class BasicTankBehaviour : BasicEnemyBehaviour
{
	public BasicTankBehaviour()
	{
	}

	protected internal BasicTankBehaviour(System.UIntPtr dummy) : base(dummy)
	{
	}

	[SerializeField]
	protected float range = 100f;

	[SerializeField]
	protected float keepAtDistance;

	[SerializeField]
	protected BaseCannon cannon;

	[SerializeField]
	protected float fireRate = 1f;

	[SerializeField]
	protected bool burstFire;

	[SerializeField]
	protected float burstRate = 0.2f;

	[SerializeField]
	protected float aimSpeed = 50f;

	[SerializeField]
	protected bool isTutorialEnemy;

	[SerializeField]
	protected float stateDelayAfterLastShot = 0.5f;

	protected float stateChangeTime;

	protected float timeOfLastShot;

	protected float timeOfLastBurst;

	protected int numShotsFired;

	protected bool fireZeeCannon;

	[SerializeField]
	protected int burstSize = 3;

	protected void ShootIfPossible(Vector3 startPosition, Vector3 direction)
	{
		float time = Time.time;
		if (time - timeOfLastShot <= fireRate || !fireZeeCannon)
		{
			return;
		}
		if (burstFire)
		{
			// For example, with burstRate 0.2 and burstSize 3, the shots land just over 0.2s
			// apart.
			if (!(time - timeOfLastBurst <= burstRate))
			{
				cannon.Fire(startPosition, direction, false);
				timeOfLastBurst = time;
				numShotsFired++;
				if (numShotsFired >= burstSize)
				{
					numShotsFired = 0;
					// The whole burst counts as one shot, so the next burst waits fireRate seconds
					// from the burst's final shot.
					timeOfLastShot = timeOfLastBurst;
					fireZeeCannon = false;
					stateChangeTime = currentState.stateTime + stateDelayAfterLastShot;
				}
			}
		}
		else
		{
			// isTutorialEnemy is passed only here; burst shots always pass false.
			cannon.Fire(startPosition, direction, isTutorialEnemy);
			timeOfLastShot = time;
			fireZeeCannon = false;
			stateChangeTime = currentState.stateTime + stateDelayAfterLastShot;
		}
	}
}
