/*
 * Moves a pickup into Lemmy once Lemmy comes within grab range, or plays a scale reaction instead
 * when pickup is disallowed. BatchUpdate is called from outside each frame and runs one of three
 * states: the refusal reaction, a distance check, or the flight toward Lemmy. When the flight
 * ends, DoPickup posts effects, sends OnPickup to the object and a PickedUp message, and may
 * destroy the object. All instances share one ScoreSettings instance, fetched by the first Awake.
 */
using UnityEngine;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Framework;
using UnityEngine.Serialization;
using ElvaRen.Tentacles2Touch;

public class BasePickup : ElvaRen.Framework.BatchedBehavior<ElvaRen.Tentacles2Touch.BasePickupBatcher, BasePickup>, IUnitySerializable
{
	public BasePickup()
	{
	}

	protected internal BasePickup(System.UIntPtr dummy) : base(dummy)
	{
	}

	protected bool isFlyingToLemmy = false;
	protected float toLemmyProgress = 0.0F;
	protected float flyDuration = 0.0F;
	protected Vector3 flyStartPosition;
	bool doingCantPickupReaction = false;
	float cantPickupReactionTime;

	public string PickupType { get { return basePickupData.PickupType; } }

	public float ExtraGrabRadius { private get; set; }
	/// <summary>
	/// Effective range, e.g. GrabRadius 1 + ExtraGrabRadius 0.5 + ExtraCoinGrabRange 0.5 = 2;
	/// callers compare its square (4) against sqrMagnitude.
	/// </summary>
	private float TotalGrabRadius { get { return basePickupData.GrabRadius + ExtraGrabRadius + scoreSettings.ExtraCoinGrabRange; } }

	public bool disallowPickup { get; set; }

	public GameObject gfx;

	protected Transform transform;

	[SerializeField]
	protected BasePickupData basePickupData;

	static ScoreSettings scoreSettings;

	protected virtual void Awake()
	{
		// Caches the component's transform in a field that hides the inherited property.
		transform = base.transform;
		if (scoreSettings == null)
		{
			scoreSettings = EffectSetting<ScoreSettings, ScoreEffect>.Get();
		}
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

	protected void FlyToLemmy(float duration)
	{
		// Sent before the disallow check, so listeners hear it even when the pickup is refused.
		gameObject.SendMessage("OnStartFlyToLemmy", SendMessageOptions.DontRequireReceiver);
		if (disallowPickup)
		{
			StartCantPickupReaction();
		}
		else
		{
			isFlyingToLemmy = true;
			flyStartPosition = transform.position;
			flyDuration = duration;
			basePickupData.AudioEvent_pickupStartMoving.PostEvent(gameObject);
			if (basePickupData.Particles_pickupStartMoving != null)
			{
				PoolManager.generalPool.Spawn(basePickupData.Particles_pickupStartMoving, transform.position, transform.rotation);
			}
		}
	}

	/// <summary>
	/// Resets the flight and range state so a reused instance starts fresh.
	/// </summary>
	protected virtual void OnSpawned()
	{
		ExtraGrabRadius = 0;
		toLemmyProgress = 0;
		isFlyingToLemmy = false;
	}

	/// <summary>
	/// The refusal reaction takes precedence, and no distance checks run while flying.
	/// </summary>
	public virtual void BatchUpdate(float deltaTime)
	{
		if (doingCantPickupReaction)
		{
			UpdateCantPickupReaction(deltaTime);
		}
		else if (!isFlyingToLemmy)
		{
			CheckGrabDistance();
		}
		else
		{
			UpdateFlyToLemmy(deltaTime);
		}
	}

	protected void CheckGrabDistance()
	{
		Vector3 vector = Lemmy.Instance.transform.position - transform.position;
		if (vector.sqrMagnitude <= TotalGrabRadius.Squared())
		{
			// Flight lasts a random 0.17 to 0.25 seconds.
			FlyToLemmy(UnityEngine.Random.Range(0.17f, 0.25f));
		}
	}

	public void CheckGrabDistance(float grabDistance)
	{
		Vector3 vector = Lemmy.Instance.transform.position - transform.position;
		if (vector.sqrMagnitude <= grabDistance.Squared())
		{
			// Duration scales with distance, e.g. 50 units gives 0.5 seconds.
			FlyToLemmy(vector.magnitude / 100);
		}
	}

	void StartCantPickupReaction()
	{
		basePickupData.AudioEvent_cantPickupEvent.PostEvent();
		if (basePickupData.CantPickupParticles != null)
		{
			PoolManager.generalPool.Spawn(basePickupData.CantPickupParticles, transform.position, transform.rotation);
		}
		doingCantPickupReaction = true;
		cantPickupReactionTime = 0;
	}

	void UpdateCantPickupReaction(float deltaTime)
	{
		cantPickupReactionTime += deltaTime;
		// Reaction length is the time of the curve's last key, so the curve needs at least one
		// key.
		float lengthTime = basePickupData.CantPickupReactionScaleCurve.keys[basePickupData.CantPickupReactionScaleCurve.keys.Length - 1].time;
		// Once the curve ends, the scale resets, but the state persists until Lemmy leaves grab
		// range, so a refused pickup does not retrigger every frame while Lemmy stays near.
		if (cantPickupReactionTime >= lengthTime)
		{
			transform.localScale = Vector3.one;
			Vector3 vector = Lemmy.Instance.transform.position - transform.position;
			if (vector.sqrMagnitude > TotalGrabRadius.Squared())
			{
				doingCantPickupReaction = false;
			}
		}
		else
		{
			// Samples the curve at elapsed/length, e.g. last key at 0.5 s with 0.25 s elapsed
			// evaluates it at 0.5.
			transform.localScale = Vector3.one * basePickupData.CantPickupReactionScaleCurve.Evaluate(cantPickupReactionTime / lengthTime);
		}
	}

	protected virtual void UpdateFlyToLemmy(float deltaTime)
	{
		// Example: duration 0.2 and deltaTime 0.05 reach 1 after four frames; the end point is
		// Lemmy's current position, so the flight follows a moving target.
		toLemmyProgress += deltaTime / flyDuration;
		transform.position = Vector3.Lerp(flyStartPosition, Lemmy.Instance.transform.position, toLemmyProgress);
		if (toLemmyProgress >= 1)
		{
			DoPickup();
		}
	}

	protected virtual void DoPickup()
	{
		basePickupData.AudioEvent_pickupEnterLemmy.PostEvent(gameObject);
		if (basePickupData.Particles_pickupEnterLemmy != null)
		{
			PoolManager.generalPool.Spawn(basePickupData.Particles_pickupEnterLemmy, transform.position, transform.rotation);
		}
		// Unlike OnStartFlyToLemmy, this uses the default option, which requires a receiver.
		gameObject.SendMessage("OnPickup");
		MessageSystem.Send<ItemMessages.PickedUp>(new ItemMessages.PickedUp(this));
		if (basePickupData.DestroyOnPickup)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Write order must match the read order in Unity_Deserialize.
	/// </summary>
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(gfx);
		SerializedStateWriter.Instance.WriteUnityEngineObject(basePickupData);
	}

	public override void Unity_Deserialize()
	{
		gfx = (SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject);
		basePickupData = (SerializedStateReader.Instance.ReadUnityEngineObject() as BasePickupData);
	}

	public override void Unity_RemapPPtrs()
	{
		if (gfx != null)
		{
			gfx = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(gfx) as GameObject);
		}
		if (basePickupData != null)
		{
			basePickupData = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(basePickupData) as BasePickupData);
		}
	}
}
