/*
 * Pins this object's world position and/or rotation to stored values after other updates; while a
 * lock is off, the stored value follows the transform, so turning a lock on freezes the current
 * pose.
 */
using UnityEngine;


public class LockWorldTransform : MonoBehaviour {
	public LockWorldTransform()
	{
	}

	protected internal LockWorldTransform(System.UIntPtr dummy) : base(dummy)
	{
	}


	public bool lockPosition = false;
	public bool lockRotation = false;

	public Vector3 position = new Vector3 ();
	public Quaternion rotation = new Quaternion ();

	void Awake () {
		position = transform.position;
		rotation = transform.rotation;
	}

	void LateUpdate () {
		if (lockPosition == true) {
			transform.position = position;
		}
		else {
			position = transform.position;
		}

		if (lockRotation == true) {
			transform.rotation = rotation;
		}
		else {
			rotation = transform.rotation;
		}
	}
}
