/*
 * Points this object at the first object found with the given tag, retrying the tag lookup each
 * frame until one is found, optionally matching the target's up direction.
 */
using UnityEngine.Serialization;
using UnityEngine;

public class LookAtTaggedTarget : MonoBehaviour {
	public LookAtTaggedTarget()
	{
	}

	protected internal LookAtTaggedTarget(System.UIntPtr dummy) : base(dummy)
	{
	}

	
	public string lookAtTagged;
	private Transform lookAt;
	public bool copyUpFromTarget = true;
	
	void Start () {
		GameObject go = GameObject.FindGameObjectWithTag (lookAtTagged);
		if (go != null) {
			lookAt = go.transform;
		}
	}
	
	void LateUpdate () {
		// Searches again when the target is missing or destroyed.
		if (lookAt == null) {
			GameObject go = GameObject.FindGameObjectWithTag (lookAtTagged);
			if (go != null) {
				lookAt = go.transform;
			}
		}
		if (lookAt == null) {
			return;
		}
		if (copyUpFromTarget == true) {
			transform.LookAt (lookAt, lookAt.up);	
		}
		else {
			transform.LookAt (lookAt);
		}
	}
}
