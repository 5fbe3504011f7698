/*
 * Each LateUpdate, blends this object's rotation toward facing Lemmy by a weight set by a small
 * state machine. Activate and Deactivate restart the timer and ramp the weight between 0 and
 * lerpPower over activationTime. In the active state the full lerpPower is used, and in the
 * inactive state nothing is changed.
 */
using UnityEngine;

public class LerpLookAtLemmy : MonoBehaviour
{
	public LerpLookAtLemmy()
	{
	}

	protected internal LerpLookAtLemmy(System.UIntPtr dummy) : base(dummy)
	{
	}

	public enum State { inactive, activating, active, deactivating }
	[ReadOnly]
	public State state = State.active;

	float stateTime = 0;

	[Range(0, 1)]
	public float lerpPower = 0.5f;
	public bool useCameraUp = true;
	public float activationTime = 0.5f;

	public void Activate()
	{
		state = State.activating;
		stateTime = 0;
	}

	public void Deactivate()
	{
		state = State.deactivating;
		stateTime = 0;
	}

	void LateUpdate()
	{
		switch (state)
		{
			case State.activating:
				stateTime += Time.deltaTime;
				// The weight grows linearly: with lerpPower 0.5 and activationTime 0.5, stateTime
				// 0.25 gives 0.25. Mathf.Lerp clamps its factor, so an overshooting frame still
				// uses exactly lerpPower.
				LerpLookAt(Mathf.Lerp(0, lerpPower, stateTime / activationTime));
				if (stateTime >= activationTime) state = State.active;
				break;
			case State.active:
				LerpLookAt(lerpPower);
				break;
			case State.deactivating:
				stateTime += Time.deltaTime;
				LerpLookAt(Mathf.Lerp(lerpPower, 0, stateTime / activationTime));
				// Once inactive, no case matches and the rotation is left alone.
				if (stateTime >= activationTime) state = State.inactive;
				break;
		}
	}

	void LerpLookAt(float power)
	{
		var relativePos = Lemmy.Instance.transform.position - transform.position;
		// The up axis comes from the main camera or from this object's own up.
		var rotation = Quaternion.LookRotation(relativePos, useCameraUp ? MainCamera.Instance.transform.up : transform.up);
		// Each frame moves the given fraction of the remaining rotation, so with power 0.5 the gap
		// halves every frame.
		transform.rotation = Quaternion.Lerp(transform.rotation, rotation, power);
	}
}
