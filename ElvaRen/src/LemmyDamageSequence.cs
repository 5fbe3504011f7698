/*
 * Plays an object's hit and death reactions as a small timed state machine. Start subscribes to
 * LemmyDamage messages and builds four states: generalDamage and onlyPush last 1 s, generalDeath
 * lasts 0.2 s, and each of these three hands over to a 0.3 s cooldown. An incoming message or
 * StartKillSequence first stores its DamageData in a shared field and then changes state, so the
 * Enter callbacks read the hit that triggered them. The serialize methods keep the inspector
 * fields in a fixed stream order. The static Call* and Get* entry points let outside code reach
 * the same members through an object handle.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;
public class LemmyDamageSequence : FSMMonoBehaviour, IUnitySerializable
{
	private FSMState generalDamage;
	private FSMState onlyPush;
	private FSMState generalDeath;
	private FSMState damageCooldown;
	public ParticleSystem shieldParticlesPrefab;
	public ParticleSystem damageParticlesPrefab;
	public ParticleSystem deathParticlesPrefab;
	/// <summary>
	/// Holds the most recent hit, shared by OnLemmyDamage, StartKillSequence and the Enter
	/// callbacks. Each new hit overwrites it.
	/// </summary>
	private DamageData damageData;
	public FabricAudioEventTrigger audioEvent_generalDamage;
	public FabricAudioEventTrigger audioEvent_Death;

	public LemmyDamageSequence()
	{
	}

	private void Start()
	{
		// The handler is registered with this component as its owner, so each LemmyDamage message
		// runs OnLemmyDamage on this instance.
		MessageSystem.Register<LemmyDamage>(delegate(LemmyDamage message)
		{
			this.OnLemmyDamage(message);
		}, this);
		// Cooldown has no callbacks. It is registered first so the three reaction states below can
		// point their nextState at it.
		this.damageCooldown = base.AddStateToList("cooldown", null);
		this.damageCooldown.stateDuration = 0.3f;
		// Expiry chain as set here: generalDamage runs for 1 s, then cooldown runs for 0.3 s.
		this.generalDamage = base.AddStateToList("generalDamage", (float f) => this.GeneralDamageUpdate(f), () => this.GeneralDamageEnter(), () => this.GeneralDamageExit());
		this.generalDamage.stateDuration = 1f;
		this.generalDamage.nextState = this.damageCooldown;
		this.onlyPush = base.AddStateToList("onlyPush", null, () => this.OnlyPushEnter());
		this.onlyPush.stateDuration = 1f;
		this.onlyPush.nextState = this.damageCooldown;
		this.generalDeath = base.AddStateToList("generalDeath", (float f) => this.GeneralDeathUpdate(f), () => this.GeneralDeathEnter(), () => this.GeneralDeathExit());
		this.generalDeath.stateDuration = 0.2f;
		this.generalDeath.nextState = this.damageCooldown;
	}

	/// <summary>
	/// True while any state is current, cooldown included. A hit therefore still reads as taking
	/// damage for about 1.3 s after it lands.
	/// </summary>
	public bool isTakingDamage
	{
		get
		{
			return this.currentState != null;
		}
	}

    public void StartKillSequence(DamageData damageData)
	{
        // Stored before ChangeState, because GeneralDeathEnter runs inside the state change. It
        // must already see this data.
        this.damageData = damageData;
		this.ChangeState(this.generalDeath);
	}

	private void OnLemmyDamage(LemmyDamage message)
	{
        this.damageData = message.Damage;
		// Exact comparison with zero: damage 0 only pushes, while any other value, such as 0.001
		// or a negative amount, plays the full damage reaction.
		if (this.damageData.damage == 0f)
		{
			this.ChangeState(this.onlyPush);
		}
		else
		{
			this.ChangeState(this.generalDamage);
		}
	}

    public void StartDamageSequence(DamageData damageData)
	{

	}

    private void GeneralDamageEnter()
	{
		// Unity's object-to-bool test is false for an unassigned or destroyed prefab, so no
		// particles spawn in that case.
		if (this.damageParticlesPrefab)
		{
			PoolManager.generalPool.Spawn(this.damageParticlesPrefab, base.transform.position, base.transform.rotation);
		}
		MainCamera.Instance.ShakeCamera();
        if (!this.damageData.ignoreNormalPush)
        {
			// Example: with Normal (0,0,1) and push 1000, this adds a force of (0,0,1000) in the
			// rigidbody's default force mode.
			base.rigidbody.AddForce(this.damageData.Normal * this.damageData.push);
        }
		// Unlike the normal push, the extra push is applied even when ignoreNormalPush is set.
		base.rigidbody.AddForce(this.damageData.extraPush);
		audioEvent_generalDamage.PostEvent(this.gameObject);
	}

    private void GeneralDamageUpdate(float deltaTime)
	{
	}

    private void GeneralDamageExit()
	{
	}

    private void OnlyPushEnter()
	{
        // A push-only hit applies half of every force the full damage reaction would apply.
        // Example: Normal (0,0,1), push 1000 and extraPush (0,200,0) give (0,0,500) plus
        // (0,100,0).
        if (!this.damageData.ignoreNormalPush)
        {
			this.rigidbody.AddForce(this.damageData.Normal * this.damageData.push * 0.5f);
        }
		this.rigidbody.AddForce(this.damageData.extraPush * 0.5f);
	}

    private void GeneralDeathEnter()
	{
		// The velocity reset is skipped for kinematic bodies. A non-kinematic body stops its
		// current motion before the death effects play.
		if (!base.rigidbody.isKinematic)
        {
			base.rigidbody.velocity = Vector3.zero;
		}

		if (this.deathParticlesPrefab)
		{
			PoolManager.generalPool.Spawn(this.deathParticlesPrefab, base.transform.position, base.transform.rotation);
		}
		audioEvent_Death.PostEvent(this.gameObject);
	}

    private void GeneralDeathUpdate(float deltaTime)
	{
	}

    private void GeneralDeathExit()
	{
	}

	/// <summary>
	/// The write order is three booleans, each followed by Align, then three object references,
	/// then two nested triggers. Unity_Deserialize reads in exactly this order, so a change here
	/// must be mirrored there.
	/// </summary>
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteBoolean(this.useRealDeltaTime);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(this.ignoreMaxDeltaTime);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(this.realDeltaTimePauseOnTimestop);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.shieldParticlesPrefab);
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.damageParticlesPrefab);
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.deathParticlesPrefab);
		// A missing trigger is created first so that its nested serialize call always writes its
		// data. The stream layout then stays the same whether the field was set or not.
		if (this.audioEvent_generalDamage == null)
		{
			this.audioEvent_generalDamage = new FabricAudioEventTrigger((IUnitySerializable)null);
		}
		this.audioEvent_generalDamage.Unity_Serialize();
		if (this.audioEvent_Death == null)
		{
			this.audioEvent_Death = new FabricAudioEventTrigger((IUnitySerializable)null);
		}
		this.audioEvent_Death.Unity_Serialize();
	}

	/// <summary>
	/// Mirror of Unity_Serialize. Each read consumes the slot that the matching write produced.
	/// </summary>
	public override void Unity_Deserialize()
	{
		this.useRealDeltaTime = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.ignoreMaxDeltaTime = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.realDeltaTimePauseOnTimestop = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.shieldParticlesPrefab = SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem;
		this.damageParticlesPrefab = SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem;
		this.deathParticlesPrefab = SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem;
		if (this.audioEvent_generalDamage == null)
		{
			this.audioEvent_generalDamage = new FabricAudioEventTrigger((IUnitySerializable)null);
		}
		this.audioEvent_generalDamage.Unity_Deserialize();
		if (this.audioEvent_Death == null)
		{
			this.audioEvent_Death = new FabricAudioEventTrigger((IUnitySerializable)null);
		}
		this.audioEvent_Death.Unity_Deserialize();
	}

	public override void Unity_RemapPPtrs()
	{
		// The cast to object compares the reference alone and skips Unity's overloaded equality. A
		// reference to a destroyed object is therefore still remapped.
		if ((object)this.shieldParticlesPrefab != null)
		{
			this.shieldParticlesPrefab = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.shieldParticlesPrefab) as ParticleSystem;
		}
		if ((object)this.damageParticlesPrefab != null)
		{
			this.damageParticlesPrefab = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.damageParticlesPrefab) as ParticleSystem;
		}
		if ((object)this.deathParticlesPrefab != null)
		{
			this.deathParticlesPrefab = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.deathParticlesPrefab) as ParticleSystem;
		}
		if (this.audioEvent_generalDamage != null)
		{
			this.audioEvent_generalDamage.Unity_RemapPPtrs();
		}
		if (this.audioEvent_Death != null)
		{
			this.audioEvent_Death.Unity_RemapPPtrs();
		}
	}

	protected internal LemmyDamageSequence(UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>
	/// Turns a numeric handle back into the component that every static entry point below acts on.
	/// </summary>
	private static LemmyDamageSequence FromHandle(long instance)
	{
		return (LemmyDamageSequence)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
	}

	public static unsafe long CallGeneralDamageEnter(long instance, long* args)
	{
		FromHandle(instance).GeneralDamageEnter();
		// The value -1 is returned by the entry points whose target method returns nothing.
		return -1L;
	}

	public static unsafe long CallGeneralDamageExit(long instance, long* args)
	{
		FromHandle(instance).GeneralDamageExit();
		return -1L;
	}

	public static unsafe long CallGeneralDamageUpdate(long instance, long* args)
	{
		// The first argument slot is read as a float and passed on as the frame's delta time.
		FromHandle(instance).GeneralDamageUpdate(*(float*)args);
		return -1L;
	}

	public static unsafe long CallGeneralDeathEnter(long instance, long* args)
	{
		FromHandle(instance).GeneralDeathEnter();
		return -1L;
	}

	public static unsafe long CallGeneralDeathExit(long instance, long* args)
	{
		FromHandle(instance).GeneralDeathExit();
		return -1L;
	}

	public static unsafe long CallGeneralDeathUpdate(long instance, long* args)
	{
		FromHandle(instance).GeneralDeathUpdate(*(float*)args);
		return -1L;
	}

	public static unsafe long GetIsTakingDamageHandle(long instance, long* args)
	{
		// The result is boxed and returned as a new handle, not as a raw 0 or 1.
		bool takingDamage = FromHandle(instance).isTakingDamage;
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(takingDamage);
	}

	public static unsafe long CallOnLemmyDamage(long instance, long* args)
	{
		// The first argument slot holds a handle to the message object. It is resolved before the
		// call.
		LemmyDamage message = (LemmyDamage)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
		FromHandle(instance).OnLemmyDamage(message);
		return -1L;
	}

	public static unsafe long CallOnlyPushEnter(long instance, long* args)
	{
		FromHandle(instance).OnlyPushEnter();
		return -1L;
	}

	public static unsafe long CallStart(long instance, long* args)
	{
		FromHandle(instance).Start();
		return -1L;
	}

	public static unsafe long CallStartDamageSequence(long instance, long* args)
	{
		DamageData data = (DamageData)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
		FromHandle(instance).StartDamageSequence(data);
		return -1L;
	}

	public static unsafe long CallStartKillSequence(long instance, long* args)
	{
		DamageData data = (DamageData)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
		FromHandle(instance).StartKillSequence(data);
		return -1L;
	}

	public static unsafe long CallUnityDeserialize(long instance, long* args)
	{
		FromHandle(instance).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long CallUnityRemapPPtrs(long instance, long* args)
	{
		FromHandle(instance).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long CallUnitySerialize(long instance, long* args)
	{
		FromHandle(instance).Unity_Serialize();
		return -1L;
	}
}
