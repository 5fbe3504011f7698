/*
 * Makes this object trail its own movement by covering only part of each frame's change.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class LaggyMovement : MonoBehaviour {
	public LaggyMovement()
	{
	}

	protected internal LaggyMovement(System.UIntPtr dummy) : base(dummy)
	{
	}


	public float lag = 10;

	Vector3 lastPosition;
	Vector3 lastPosBeforeLag;

	void Start () {	
		lastPosition = transform.position;
	}

	void ForceMovement () {
		transform.position = lastPosBeforeLag;
	}

	void LateUpdate () {	
		lastPosBeforeLag = transform.position;
		Vector3 deltaPosition = transform.position - lastPosition;
		// With lag 10 and a 0.05 s frame, frac is 0.5, so a 2-unit move becomes 1 unit.
		float frac = Mathf.Clamp01 (lag * Time.deltaTime);
		Vector3 additionalMovement = deltaPosition * frac;
		transform.position = lastPosition + additionalMovement;
		lastPosition = transform.position;
	}
}
