/*
 * Runs Lemmy's revive sequence, started by a StartReviveSequence message, as a chain of states
 * registered with the FSM base class, each given a duration and a next state. The chain goes
 * floatingInvisible, then materializing, then bodyAnimation, then spawningClaw. An
 * InvincibleFilter with infinite duration is sent as a Lemmy damage filter on entering
 * floatingInvisible and destroyed on entering spawningClaw.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using UnityEngine;

public class LemmyReviveSequence : FSMMonoBehaviour
{
	public LemmyReviveSequence()
	{
	}

	protected internal LemmyReviveSequence(System.UIntPtr dummy) : base(dummy)
	{
	}


	public LemmyTentacleLogic tentacleLogic;
	
	public LemmyAnimator animator;
	
	public LemmyHealthLogic healthLogic;
	
	public Transform spawnTrailsPrefab;
	
	private Transform spawnTrails;
	
	private FSMState floatingInvisible;
	
	private FSMState materializing;
	
	private FSMState bodyAnimation;
	
	private FSMState spawningClaw;
	
	public FabricAudioEventTrigger spawnSequenceStarted;
	
	public FabricAudioEventTrigger materializingStarted;
	
	public FabricAudioEventTrigger bodyAnimStarted;
	
	public float FloatingInvisibleDuration = 1.75f;

	private InvincibleFilter damageFilter;

	private void Awake()
	{
		floatingInvisible = AddStateToList("floatingInvisible", null, FloatingEnter);
		// UpdateTrailsPosition dereferences spawnTrails, which is only assigned in
		// MaterializingEnter, so it is attached only to states entered after the trails are
		// spawned.
		materializing = AddStateToList("materializing", UpdateTrailsPosition, MaterializingEnter);
		bodyAnimation = AddStateToList("bodyAnimation", UpdateTrailsPosition, BodyAnimationEnter);
		spawningClaw = AddStateToList("spawningClaw", null, SpawnClawEnter);
		floatingInvisible.nextState = materializing;
		// The duration is copied here in Awake, so later changes to FloatingInvisibleDuration
		// don't affect this state.
		floatingInvisible.stateDuration = FloatingInvisibleDuration;
		materializing.nextState = bodyAnimation;
		materializing.stateDuration = 0.95f;
		bodyAnimation.nextState = spawningClaw;
		bodyAnimation.stateDuration = 1.2f;
		MessageSystem.Register<StartReviveSequence>(OnStartReviveSequence, null);
	}

	private void OnStartReviveSequence(StartReviveSequence message)
	{
		ChangeState(floatingInvisible);
	}

	private void FloatingEnter()
	{
		spawnSequenceStarted.PostEvent();
		healthLogic.HideLemmyMeshes();
		damageFilter = new InvincibleFilter(float.PositiveInfinity);
		MessageSystem.Send(new AddLemmyDamageFilter(damageFilter), null);
	}

	private void MaterializingEnter()
	{
		healthLogic.HideLemmyMeshes();
		materializingStarted.PostEvent();
		spawnTrails = PoolManager.generalPool.Spawn(spawnTrailsPrefab, base.transform.position, base.transform.rotation);
	}

	private void UpdateTrailsPosition(float deltaTime)
	{
		spawnTrails.position = base.transform.position;
		spawnTrails.rotation = base.transform.rotation;
	}

	private void BodyAnimationEnter()
	{
		bodyAnimStarted.PostEvent();
		tentacleLogic.PopOutClaw();
		healthLogic.ShowLemmyMeshes();
		animator.Spawn();
		// The push along the death normal is skipped when ignoreNormalPush is set, but extraPush
		// below is applied in both cases.
		if (!Lemmy.Instance.healthLogic.deathDamageData.ignoreNormalPush)
		{
			base.rigidbody.AddForce(Lemmy.Instance.healthLogic.deathDamageData.Normal * Lemmy.Instance.healthLogic.deathDamageData.push);
		}
		base.rigidbody.AddForce(Lemmy.Instance.healthLogic.deathDamageData.extraPush);
		LemmyPowers.Instance.ActivateBomb();
		LemmyPowers.Instance.EndAllCooldowns();
	}

	private void SpawnClawEnter()
	{
		// damageFilter is assigned only in FloatingEnter, so this relies on the sequence having
		// passed through floatingInvisible first.
		damageFilter.Destroy();
	}
}
