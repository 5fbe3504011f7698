/*
 * Abstract base for enemies run by a finite state machine. Start caches Lemmy's transform and this
 * object's own. ChangeEnemyState switches states, records the state being left in prevState,
 * resets lemmyOutOfRangeTime, and mirrors the switch into animator bools named after the states.
 */
using UnityEngine;

public abstract class BasicEnemyBehaviour : FSMMonoBehaviour
{
	public BasicEnemyBehaviour()
	{
	}

	protected internal BasicEnemyBehaviour(System.UIntPtr dummy) : base(dummy)
	{
	}

	public Animator animator;

	public ParticleSystem deathParticles;

	protected float lemmyOutOfRangeTime;

	protected Transform lemmyTransform;

	protected Transform thisTransform;

	protected FSMState prevState;

	public abstract string[] GetStateNameList();

	protected virtual void Start()
	{
		lemmyTransform = Lemmy.Instance.transform;
		thisTransform = base.transform;
	}

	protected virtual void ChangeEnemyState(FSMState newState)
	{
		// A request is dropped while the current state is younger than 0.2s; for example, one made
		// 0.1s after entering is ignored.
		if (!(currentState.stateTime < 0.2f))
		{
			lemmyOutOfRangeTime = 0f;
			prevState = currentState;
			ChangeState(newState);
			if (animator != null)
			{
				animator.SetBool(prevState.name, false);
				animator.SetBool(newState.name, true);
			}
		}
	}
}
