/*
 * Moves a projectile along an arc by applying its own gravity to a stored velocity each frame, and
 * returns it to the general pool when its lifetime runs out. The Fire overloads feed into one
 * another: the target overload turns a target point into a launch velocity, the next places the
 * object, and the last two store velocity, reset the timer and set isFlying. While flying, Update
 * moves the transform, or drives a rigidbody that has its gravity turned off. The first collision
 * gives the body back to Unity physics.
 */
using UnityEngine;

public class BallisticShot : MonoBehaviour
{
	private float lifetimeCounter;
	
	/// <summary>
	/// A value of -1 means the shot never expires.
	/// </summary>
	public float lifetime = -1;
	public Vector3 velocity = Vector3.zero;
	public float gravity = 30;
	public bool isFlying;
	
	public void Fire (Vector3 startPosition, Vector3 targetPosition, float speed, float gravity)
	{
		// The vertical offset becomes the height, and the rest becomes a flat horizontal distance.
		var diff = targetPosition - startPosition;
		var height = diff.y;
		diff.y = 0;
		var dist = diff.magnitude;
		
		var angle = Ballistics.AnglesToHitCoord(dist, height, gravity, speed);
		// Taking the smaller of the two angles chooses the flatter of the two solutions.
		var min = Mathf.Min(angle.x, angle.y);
		
		if(!float.IsNaN(min))
		{
			// A horizontal unit vector plus up times tan(angle) rises at that angle, because
			// Mathf.Tan takes radians. For example, an angle of 0.5 gives about 27 degrees of
			// elevation.
			Fire(startPosition, (diff.normalized + Vector3.up*Mathf.Tan(min)).normalized * speed, gravity);
		}
		else
		{
			// With no usable angle, horizontal plus up fires at 45 degrees.
			Fire(startPosition, (diff.normalized + Vector3.up).normalized * speed, gravity);
		}
	}
	
	public void Fire (Vector3 startPosition, Vector3 velocity, float gravity)
	{
		transform.position = startPosition;
		Fire(velocity, gravity);
	}

	public void Fire (Vector3 velocity, float gravity) //from prefabs position
	{
		this.velocity = velocity;
		this.gravity = gravity;
		lifetimeCounter = 0;
		
		if(rigidbody)
		{
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
		}
		
		isFlying = true;
	}
				
	/// <summary>
	/// Keeps whatever gravity value was set before.
	/// </summary>
	public void Fire (Vector3 velocity) //from prefabs position
	{
		this.velocity = velocity;
		lifetimeCounter = 0;
		
		if(rigidbody)
		{
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
		}
		
		isFlying = true;
	}

	public virtual void Update ()
	{
		lifetimeCounter += Time.deltaTime;
		if(lifetime != -1 && lifetimeCounter > lifetime)
		{
			PoolManager.generalPool.Despawn(transform);
		} else {//if still alive
			if(isFlying)
			{
				// Gravity is added to velocity before moving, so this frame's step already
				// includes it.
				velocity += Vector3.down * gravity * Time.deltaTime;
				if(!rigidbody)
				{
					transform.position += velocity * Time.deltaTime;
				}
				else if(!rigidbody.useGravity)
				{
					rigidbody.velocity = velocity;
				}
			}
		}
	}
	
	protected virtual void DoOnCollision (Collider col) {}

	void OnCollisionEnter (Collision collision)
	{
		// Turns physics gravity on and hands over the current velocity, so the body falls
		// naturally from this point.
		if(isFlying && rigidbody)
		{
			rigidbody.useGravity = true;
			rigidbody.velocity = velocity;
			isFlying = false;
		}
		DoOnCollision(collision.collider);
	}

	void CollisionWithLemmy ()
	{
		PoolManager.generalPool.Despawn(transform);
	}
}
