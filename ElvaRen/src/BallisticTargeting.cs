/*
 * Launches projectiles at a target along a gravity arc, either on a timer or on demand. Update
 * drops destroyed or inactive shots from its list, advances a timer, and calls Fire when the
 * interval has passed and the cap on live shots allows it. Fire builds an aim point, picks a
 * launch velocity by targeting mode, then spawns a shot from the general pool, launches it and
 * calls the OnFire hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BallisticTargeting : MonoBehaviour {
	public enum BallisticTargetingMode {
		fixedSpeedLowAngle,
		fixedSpeedHighAngle,
		fixedAngle,
		fixedSpeedAndAngle
	}
	
	public Transform target;
	public Vector3 targetOffset = Vector3.up;
	public Vector3 random = Vector3.one;
	public bool useVelocityLead = true;
	public float velocityLeadModifier = 1.25f;
	public float fixedSpeed = 40;
	public float fixedAngle = 45;
	public float gravity = 10;
	public BallisticShot shot;
	/// <summary>
	/// -1 means no cap on live shots; otherwise the cap is compared with the culled list count in
	/// Update.
	/// </summary>
	public int maxActiveObjects = -1;
	/// <summary>
	/// -1 turns off timed firing in Update; Fire can still be called directly.
	/// </summary>
	public float fireInterval = -1;
	
	float fireIntervalCounter;
	
	public BallisticTargetingMode targetingMode;
	
	List<BallisticShot> spawnedObjects = new List<BallisticShot>();
	
	void OnEnable () {
		// start the interval
		fireIntervalCounter = fireInterval;
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		// cull nulls from list
		if (spawnedObjects.Count > 0) {
			for (int i = spawnedObjects.Count - 1; i >= 0; i--) {
				if (spawnedObjects[i] == null || !spawnedObjects[i].gameObject.activeInHierarchy) {
					// cull missing/inactive objects
					spawnedObjects.RemoveAt(i);
				}
			}
		}
		
		// fire at interval
		fireIntervalCounter += Time.deltaTime;
		if (maxActiveObjects == -1 || spawnedObjects.Count < maxActiveObjects) {
			if (fireInterval != -1 && fireIntervalCounter > fireInterval) {
				if (Fire() != null) {
					// The modulo keeps the overshoot, so an interval of 2 with the counter at 2.5
					// leaves 0.5. The timer resets only on a successful shot, so a failed solution
					// is retried every frame.
					fireIntervalCounter = fireIntervalCounter % fireInterval;
				}
			}
		}
	}
	
	public BallisticShot Fire () {
		return Fire(transform.position);
	}
	
	public BallisticShot Fire (Vector3 startPosition) {
		// no target
		if (target == null) {
			return null;
		}
		
		// target offset
		Vector3 targetPosition = target.position + targetOffset;
		
		// target velocity lead
		if (useVelocityLead && (bool)target.rigidbody) {
			// get predicted time it will take shot to arrive at target
			float distance = (transform.position - targetPosition).magnitude;
			// With a distance of 40, a modifier of 1.25 and a speed of 40, the lead time is 1.25
			// seconds, so a target moving at 4 units per second is aimed 5 units ahead.
			float leadTime = distance * velocityLeadModifier / fixedSpeed;
			// get predicted distance target will travel in that time
			Vector3 offset = target.rigidbody.velocity * leadTime;
			// predict target position
			targetPosition += offset;
		}
		
		// random targeting
		targetPosition += new Vector3(UnityEngine.Random.Range(-random.x, random.x), UnityEngine.Random.Range(-random.y, random.y), UnityEngine.Random.Range(-random.z, random.z));
		
		// calculate launch velocity
		Vector3 velocity = Vector3.zero;
		switch (targetingMode) {
		case BallisticTargetingMode.fixedSpeedLowAngle:
			velocity = Ballistics.VelocityToHitTarget_LowAngle(startPosition, targetPosition, gravity, fixedSpeed);
			break;
		case BallisticTargetingMode.fixedSpeedHighAngle:
			velocity = Ballistics.VelocityToHitTarget_HighAngle(startPosition, targetPosition, gravity, fixedSpeed);
			break;
		case BallisticTargetingMode.fixedAngle:
			velocity = Ballistics.VelocityToHitTargetWithAngle(startPosition, targetPosition, gravity, fixedAngle * Mathf.Deg2Rad);
			break;
		case BallisticTargetingMode.fixedSpeedAndAngle:
			// calculate x-z direction and combine with specified angle and magnitude
			Vector3 direction = targetPosition - startPosition;
			direction.y = 0;
			// At 45 degrees the tangent is 1, so the flat unit direction gains a vertical part of
			// 1, and normalizing gives a 45 degree elevation.
			Vector3 angleVector = new Vector3(0, Mathf.Tan(fixedAngle * Mathf.Deg2Rad), 0);
			direction = direction.normalized + angleVector;
			// apply speed modifier
			velocity = direction.normalized * fixedSpeed;
			break;
		}
		
		// fire or return null if launch velocity not succesful
		if (velocity == Vector3.zero || Single.IsNaN(velocity.x) || Single.IsNaN(velocity.y) || Single.IsNaN(velocity.z)) {
			return null;
		}
		BallisticShot ballisticShot = PoolManager.generalPool.Spawn(shot.transform, startPosition, transform.rotation).GetComponent<BallisticShot>(); 
		// The shot is tracked so that maxActiveObjects counts it until it is destroyed or
		// deactivated.
		spawnedObjects.Add(ballisticShot);
		ballisticShot.Fire(velocity, gravity);
		
		OnFire(ballisticShot);

		return ballisticShot;
	}
	
	public virtual void OnFire (BallisticShot recentlyFired) {
	}
}
