/*
 * Turns this object each frame, after other updates, to face the assigned target, optionally using
 * the target's up direction.
 */
using UnityEngine.Serialization;
using UnityEngine;

namespace ElvaRen {
	public class LookAt : MonoBehaviour {

		public Transform lookAt;
		public bool copyUpFromTarget = true;
		
		void LateUpdate () {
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
}
