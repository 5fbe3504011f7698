/*
 * Awards the referenced achievement when an enemy dies while no power has counted as used during
 * the fight. Power messages arrive through the message system, registered at Start with this
 * component as owner and unregistered on destroy; they set HasUsedPower and track whether the
 * shield or claw is currently on. Eye-loss events then decide, together with those flags, what the
 * death check sees.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;
using UnityEngine;

public class AchievementCheckerBullfighter : AchievementChecker
{
	private bool _shieldActive;
	private bool _clawActive;
	private bool FightHasStarted;
	private bool HasUsedPower;

	/// <summary>
	/// Registers the power message handlers when Unity calls Start.
	/// </summary>
	private void Start()
	{
		MessageSystem.Register<BombActivated>(BombActivated, this);
		MessageSystem.Register<ShieldActivated>(ShieldActivated, this);
		MessageSystem.Register<BezerkActivated>(ClawActivated, this);
		MessageSystem.Register<ShieldDeactivated>(ShieldDeactivated, this);
		MessageSystem.Register<BezerkDeactivated>(ClawDeactivated, this);
	}

	private void OnDestroy()
	{
		MessageSystem.UnRegister<BombActivated>(BombActivated);
		MessageSystem.UnRegister<ShieldActivated>(ShieldActivated);
		MessageSystem.UnRegister<BezerkActivated>(ClawActivated);
		MessageSystem.UnRegister<ShieldDeactivated>(ShieldDeactivated);
		MessageSystem.UnRegister<BezerkDeactivated>(ClawDeactivated);
	}

	private void OnEnemyDeath(BaseEnemy enemy)
	{
		if (!HasUsedPower)
		{
			AchievementReference.AwardAchievement();
		}
	}

	private void OnEyeContainerEyeLoss(EnemyEyeContainer eyeContainer)
	{
        // A hit counts as power use if the shield or claw is on or the damage came from a power
        // bomb. Otherwise the first eye loss clears HasUsedPower, so a power used and ended before
        // the fight started is forgiven; later hits without power leave the flag as it is.
        if (_clawActive || _shieldActive || eyeContainer.LastDamageData.damageType == EnemyDamageData.DamageType.PowerBomb)
		{
			HasUsedPower = true;
		}
		else if (!FightHasStarted)
		{
			HasUsedPower = false;
		}
		FightHasStarted = true;
	}

	private void BombActivated(BombActivated message)
	{
		HasUsedPower = true;
	}

	private void ShieldActivated(ShieldActivated message)
	{
		_shieldActive = true;
		HasUsedPower = true;
	}

	private void ClawActivated(BezerkActivated message)
	{
		_clawActive = true;
		HasUsedPower = true;
	}

	private void ShieldDeactivated(ShieldDeactivated message)
	{
		_shieldActive = false;
	}

	private void ClawDeactivated(BezerkDeactivated message)
	{
		_clawActive = false;
	}
}
