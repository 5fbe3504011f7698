/*
 * Simulates straight-flying bullets, which a batcher steps through BatchUpdate instead of
 * per-object Update. Fire starts a bullet and adds it to a shared static list. Each step moves the
 * bullet, checks for walls along the segment it just covered, and checks whether it is within
 * Radius of the given player position. Despawn removes the bullet from the list and returns it to
 * the pool. Explode optionally spawns an effect and then despawns.
 */
using System.Collections.Generic;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using UnityEngine;

public class BaseBullet : BatchedBehavior<BaseBulletBatcher,BaseBullet>, IBombTarget
{
	public LayerMask wallsToHit;
	public ParticleSystem explosion;
	
	public float lifetime = -1;
	[System.NonSerialized]
	public float lifetimeCounter;
	
	[System.NonSerialized]
	public Vector3 velocity = Vector3.zero;
	[System.NonSerialized]
	public bool isFlying;
	
	public float Radius = 5;
	
	private bool isTutorialBullet;
	
	private Transform transform;
	private Rigidbody rigidbody;
	
	public FabricAudioEventTrigger instantiateAudioEvent;
	public FabricAudioEventTrigger timeoutAudioEvent;
	public FabricAudioEventTrigger destroyAudioEvent;
	
	/// <summary>
	/// Holds every bullet between Fire and Despawn, and other code reads it through ActiveBullets.
	/// </summary>
	private static readonly List<BaseBullet> activeBullets = new List<BaseBullet>(100);
	public static List<BaseBullet> ActiveBullets
	{
		get
		{
			return activeBullets;
		}
	}

	int IBombTarget.Explode ()
	{
		Explode();
		return 0;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	void Awake()
	{
		// Caches the components in private fields that hide the inherited properties.
		transform = base.transform;
		rigidbody = base.rigidbody;
	}

	public void Fire (Vector3 startPosition, Vector3 velocity, bool isTutorialBullet = false)
	{
		this.velocity = velocity;
		this.isTutorialBullet = isTutorialBullet;
		lifetimeCounter = 0;

		// Kinematic bodies are moved through the transform instead, so their physics settings are
		// left alone.
		if(rigidbody && !rigidbody.isKinematic)
		{
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
		}
		isFlying = true;
		instantiateAudioEvent.PostEvent(gameObject);
		activeBullets.Add(this);
	}

	public void BatchUpdate (float deltaTime, ref Vector3 lemmyPosition)
	{
		lifetimeCounter += deltaTime;
		// A lifetime of -1 means the bullet never times out.
		if(lifetime != -1 && lifetimeCounter > lifetime)
		{
			Despawn();
		} else {//if still alive
			if(isFlying)
			{
				Vector3 oldPosition = transform.position;
				if(!rigidbody || rigidbody.isKinematic)
				{
					transform.position = oldPosition + velocity * deltaTime;
				}
				else if(!rigidbody.useGravity)
				{
					rigidbody.velocity = velocity;
				}
				transform.rotation = Quaternion.LookRotation(velocity);
				
				RaycastHit hit;
				// A mask of 0 skips the wall test. The linecast covers the path from last position
				// to new position, so fast bullets cannot pass through thin walls unseen.
				if (wallsToHit != 0 && Physics.Linecast(oldPosition, transform.position, out hit, wallsToHit))
				{
					Explode(hit.point, transform.rotation);
					return;
				}
				
				var diff = transform.position - lemmyPosition;
				var distanceSq = diff.sqrMagnitude;
				// Comparing squared values avoids a square root. With Radius 5 the limit is 25, so
				// a bullet 4 units away (16) hits.
				if(distanceSq < Radius.Squared())
				{
					// Tutorial bullets deal only 0.001 damage instead of 1, but still push the
					// player.
					DamageData damageData = new DamageData(gameObject, diff.normalized, isTutorialBullet ? 0.001f : 1);
					damageData.push = 1000;
					BaseDamager.DamageFromTo(gameObject, Lemmy.Instance.gameObject, damageData);
					Explode();
				}
			}
		}
	}
	
	public void Despawn()
	{
		activeBullets.RemoveSwapLast(this);
		isFlying = false;
		timeoutAudioEvent.PostEvent(gameObject);
		PoolManager.generalPool.Despawn(transform);
	}

	public void Explode()
	{
		Explode(transform.position, transform.rotation);
	}

	/// <summary>
	/// The effect and destroy sound play only if an explosion prefab is set, while despawning
	/// always happens.
	/// </summary>
	void Explode(Vector3 position, Quaternion rotation)
	{
		if(explosion != null)
		{
			destroyAudioEvent.PostEvent(gameObject);
			PoolManager.generalPool.Spawn(explosion, position, rotation);
		}
		Despawn();
	}
}
