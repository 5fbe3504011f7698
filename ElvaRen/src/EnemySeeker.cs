/*
 * Enemy whose states follow named Mecanim animator states. It starts in idleOpen, which counts
 * down TimeToShoot while Lemmy is within MaxShootingDistance and then enters shoot. Shoot makes it
 * vulnerable and fires the cannon. Close and closeHurt make it invincible and stop it facing
 * Lemmy, and open turns facing back on.
 */
using System;

using UnityEngine;

[RequireComponent(typeof(FaceLemmy))]
[RequireComponent(typeof(BaseEnemy))]
public class EnemySeeker : FSMAutoMecanim
{
	public float ClosedDuration = 2f;

	public float TimeToShoot = 0.5f;

	public float MaxShootingDistance = 300f;

	private FaceLemmy lookatScript;

	private BaseEnemy baseEnemy;

	public BaseCannon cannon;

	private int takeDamageStateHash;

	private FSMMecanimState idleOpen;

	private FSMMecanimState idleClosed;

	private FSMMecanimState open;

	private FSMMecanimState shoot;

	private FSMMecanimState closeHurt;

	private LerpLookAtLemmy lerpLookatComponent;

	private float shootingTime;

	protected override void Awake()
	{
		base.Awake();
		lerpLookatComponent = base.GetComponentInChildren<LerpLookAtLemmy>();
		UsePlayInsteadOfParameters = true;
	}

	protected override void Start()
	{
		baseEnemy = GetComponent<BaseEnemy>();
		lookatScript = GetComponent<FaceLemmy>();
		idleClosed = AddStateToList("Base Layer.idleClosed", (Action<float>)null);
		idleOpen = AddStateToList("Base Layer.idleOpen", IdleOpenUpdate, IdleOpenEnter);
		open = AddStateToList("Base Layer.open", null, OpenEnter);
		shoot = AddStateToList("Base Layer.shoot", null, ShootEnter);
		AddStateToList("Base Layer.close", null, CloseEnter);
		closeHurt = AddStateToList("Base Layer.closeHurt", null, CloseHurtEnter);
		// After ClosedDuration seconds, idleClosed moves on to open.
		idleClosed.stateDuration = ClosedDuration;
		idleClosed.nextState = open;
		// Hashed once so closeHurt can play the damage animation by hash.
		takeDamageStateHash = Animator.StringToHash("damage.takeDamage");
		ChangeState(idleOpen);
	}

	private void OnEyeContainerEyeLoss(EnemyEyeContainer container)
	{
		// Losing an eye forces closeHurt, whatever the current state is.
		ChangeState(closeHurt);
	}

	private void IdleOpenEnter()
	{
		// Reset on every entry, so each visit to idleOpen waits the full TimeToShoot.
		shootingTime = TimeToShoot;
	}

	private void IdleOpenUpdate(float deltaTime)
	{
		float sqrMagnitude = (Lemmy.Transform.position - base.transform.position).sqrMagnitude;
		// Because of the &&, the timer counts down only while Lemmy is in range; out-of-range
		// frames pause it but don't reset it. With 0.5s and 0.1s frames, shoot comes on about the
		// sixth in-range frame.
		if (sqrMagnitude < MaxShootingDistance.Squared() && !((shootingTime -= deltaTime) >= 0f))
		{
			ChangeState(shoot);
		}
	}

	private void CloseEnter()
	{
		lookatScript.enabled = false;
		baseEnemy.SetInvincible(invincible: true);
		lerpLookatComponent.Deactivate();
	}

	private void CloseHurtEnter()
	{
		animator.Play(takeDamageStateHash);
		lookatScript.enabled = false;
		baseEnemy.SetInvincible(invincible: true);
		lerpLookatComponent.Deactivate();
	}

	private void OpenEnter()
	{
		lookatScript.enabled = true;
		lerpLookatComponent.Activate();
	}

	private void ShootEnter()
	{
		// Only shooting clears invincibility, so the enemy can be damaged from the shot until it
		// closes.
		baseEnemy.SetInvincible(invincible: false);
		cannon.Fire();
	}
}
