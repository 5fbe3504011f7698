/*
 * Each LateUpdate, turns this object's local rotation toward Lemmy at a capped angular speed,
 * optionally keeping the turn horizontal.
 */
using UnityEngine;

public class FaceLemmy : MonoBehaviour
{
	public float Speed = 100;
	public bool lookVertical = true;

	void LateUpdate()
	{
		var lookVector = Lemmy.Transform.position - transform.position;
		// The target is put into the parent's space because the result is applied to
		// localRotation.
		lookVector = transform.parent.InverseTransformDirection(lookVector);
		
		if (!lookVertical)
		{
			lookVector.y = 0;
		}
		
		var lemmyRotation = Quaternion.LookRotation(lookVector, Vector3.up);
		// Speed is degrees per second: with Speed 100 and a 0.02 s frame, the turn is at most 2
		// degrees.
		var currentRotation = Quaternion.RotateTowards(transform.localRotation, lemmyRotation, Time.deltaTime * Speed);
		transform.localRotation = currentRotation;
	}
}
