/*
 * Each frame, points this object at Lemmy and, within floatDistance, drives its rigidbody toward
 * Lemmy at a fixed speed.
 */
using UnityEngine;

public class FloatTowardsLemmy : MonoBehaviour
{
	public FloatTowardsLemmy()
	{
	}

	protected internal FloatTowardsLemmy(System.UIntPtr dummy) : base(dummy)
	{
	}

	public float floatDistance = 50;
	public float speed = 1;

	void Update()
	{
		var dir = Lemmy.Instance.transform.position - transform.position;

		if (dir.magnitude < floatDistance)
		{
			// Outside floatDistance the velocity is left as it was, not zeroed.
			rigidbody.velocity = dir.normalized * speed;
		}

		transform.rotation = Quaternion.LookRotation(dir);
	}
}
