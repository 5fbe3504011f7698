/*
 * Drives a chasing, ramming enemy as a state machine: it idles until Lemmy is within activation
 * range, chases him, then at ramming range aims while invincible. After the aim timer it winds up
 * and rams with thrust shaped by an animation curve, then returns to aiming. Losing an eye forces
 * it into the aim state.
 */
using UnityEngine;

public class Ramstine : FSMMecanim
{
	protected FSMMecanimState idleState;
	protected FSMMecanimState moveState;
	protected FSMMecanimState aimState;
	protected FSMMecanimState ramState;
	protected FSMMecanimState ramPrepareState;

	public FabricAudioEventTrigger OnAim;
	public FabricAudioEventTrigger OnAttackCharge;

	public AnimationCurve attackCurve;
	/// <summary>
	/// Set when the wind-up starts and read by both the prepare and ram updates, so one curve clock
	/// spans both states.
	/// </summary>
	private float timeOfAttack;

	public float moveSpeed;
	public float turnSpeed;

	public float aimMoveSpeed;
	public float aimTurnSpeed;

	public float ramSpeed;
	public float ramTurnSpeed;

	public float lemmyActivationDistance = 50f;

	public float aimDuration;
	public float ramDistance;
	public float ramDuration;
	public float eyeStretchDistanceMod = 0.15f;

	private BaseEnemy baseEnemy;

	protected override void Start()
	{
		// Initialize States
		idleState = AddStateToList("idle", IdleUpdate);
		moveState = AddStateToList("move", MoveUpdate);
		aimState = AddStateToList("aim", AimUpdate, AimEnter);
		ramPrepareState = AddStateToList("ramPrepare", RamPrepareUpdate, RamPrepareEnter);
		ramState = AddStateToList("ram", RamUpdate);

		// Set State timers and Next State ids
		aimState.stateDuration = aimDuration;
		// Aim is timed and hands over to the wind-up, and ram is timed and hands back to aim, so
		// the enemy keeps charging while Lemmy stays close.
		aimState.nextState = ramPrepareState;

		ramState.stateDuration = ramDuration;
		ramState.nextState = aimState;

		baseEnemy = GetComponent<BaseEnemy>();

		// Default State
		ChangeState(idleState);
	}

	public void OnEyeContainerEyeLoss(EnemyEyeContainer container)
	{
		ChangeState(aimState);
	}

	void IdleUpdate(float deltaTime)
	{
		// Change to Move state if lemmy is close enough
		if (Lemmy.SqrDistanceTo(transform) < lemmyActivationDistance.Squared())
		{
			ChangeState(moveState);
		}
	}


	void MoveUpdate(float deltaTime)
	{
		// Chase Lemmy
		LookAtLemmy(turnSpeed * deltaTime);
		MoveForward(moveSpeed * deltaTime);

		// Change to Aim state if lemmy is close enough
		if (AtRammingDistance())
		{
			ChangeState(aimState);
		}
	}


	void AimEnter()
	{
		OnAim.PostEvent(gameObject);
		// Invincible only while aiming, because the wind-up entry turns it back off.
		baseEnemy.SetInvincible(true);
	}

	void AimUpdate(float deltaTime)
	{
		// Keep Chaing Lemmy
		LookAtLemmy(aimTurnSpeed * deltaTime);
		MoveForward(aimMoveSpeed * deltaTime);

		// If lemmy moved away then we want to reset
		if (AtRammingDistance() == false)
		{
			ChangeState(moveState);
		}
	}

	void RamPrepareEnter()
	{
		OnAttackCharge.PostEvent(gameObject);
		timeOfAttack = Time.time;
		baseEnemy.SetInvincible(false);
	}

	void RamPrepareUpdate(float deltaTime)
	{
		// The curve is sampled at elapsed time over ramDuration; with ramDuration 2, one second
		// after the wind-up starts it is read at 0.5.
		var speedPct = attackCurve.Evaluate((Time.time - timeOfAttack) / ramDuration);

		// Keep Chasing Lemmy
		LookAtLemmy(ramTurnSpeed * deltaTime);
		MoveForward(ramSpeed * speedPct * deltaTime);

		// We added a MOVING time 
		if (speedPct > 0f)
		{
			// The wind-up ends on the first frame the curve is positive, so a curve that starts
			// above zero goes straight to the ram.
			ChangeState(ramState);
		}
	}

	void RamUpdate(float deltaTime)
	{
		var speedPct = attackCurve.Evaluate((Time.time - timeOfAttack) / ramDuration);

		// Keep Chasing Lemmy
		LookAtLemmy(ramTurnSpeed * deltaTime);
		MoveForward(ramSpeed * speedPct * deltaTime);
	}

	#region Helpers

	bool AtRammingDistance()
	{
		var sqrdist = (transform.position - Lemmy.Transform.position).sqrMagnitude;
		if (sqrdist < ramDistance.Squared())
		{
			return true;
		}
		return false;
	}

	void LookAtLemmy(float speed)
	{
		Quaternion lookRotation = Quaternion.LookRotation(Lemmy.Transform.position - transform.position, Vector3.up);
		// Quaternion.Lerp clamps its factor to 0..1, so a factor of 1 or more faces Lemmy at once.
		transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, speed * Time.deltaTime);									// was getting snapping when doing hard lookat, changed it to interpolate
	}

	void MoveForward(float speed)
	{
		// VelocityChange ignores mass and adds to velocity, so repeated calls build up speed.
		rigidbody.AddForce(transform.forward * speed, ForceMode.VelocityChange);
	}

	#endregion
}
