/*
 * Drives a turret-like enemy with a head and a pair of eyes through five states: idle, angry,
 * prepareShoot, shoot and jumpTurn. Start registers each state's late-update handler and enters
 * idle. Idle watches for an unobstructed line to Lemmy within range and then switches to angry.
 * Every state after idle first calls LookAtLemmy, which keeps the head and eye rotations across
 * frames. When the head nears its turn limit, the body yaws 45 degrees in jumpTurn. BatchUpdate
 * snaps the body to the ground once and fades a damage animation layer that OnEyeContainerEyeLoss
 * starts, while the static wrappers and the Unity_* methods move the fields in and out by GC
 * handle and by a fixed serialization order.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class SpitterTwoEyes : BasicTankBehaviour, IUnitySerializable
{
	/// <summary>
	/// The static accessors cast the untyped instance to SpitterTwoEyes, so passing any other type
	/// throws InvalidCastException.
	/// </summary>
	public static float GetHeadMaxLookAtAngle(object instance)
	{
		return ((SpitterTwoEyes)instance).headMaxLookAtAngle;
	}

	public static void SetHeadMaxLookAtAngle(object instance, float value)
	{
		((SpitterTwoEyes)instance).headMaxLookAtAngle = value;
	}

	public static float GetEyeMaxLookAtAngle(object instance)
	{
		return ((SpitterTwoEyes)instance).eyeMaxLookAtAngle;
	}

	public static void SetEyeMaxLookAtAngle(object instance, float value)
	{
		((SpitterTwoEyes)instance).eyeMaxLookAtAngle = value;
	}

	public static float GetJumpTurnTimeSec(object instance)
	{
		return ((SpitterTwoEyes)instance).jumpTurnTimeSec;
	}

	public static void SetJumpTurnTimeSec(object instance, float value)
	{
		((SpitterTwoEyes)instance).jumpTurnTimeSec = value;
	}

	public static float GetPrepareShootTimeSec(object instance)
	{
		return ((SpitterTwoEyes)instance).prepareShootTimeSec;
	}

	public static void SetPrepareShootTimeSec(object instance, float value)
	{
		((SpitterTwoEyes)instance).prepareShootTimeSec = value;
	}

	/// <summary>
	/// Each Invoke wrapper resolves the instance from its GC handle and reads any float argument
	/// from the first slot of args. Wrappers for void methods return -1.
	/// </summary>
	public unsafe static long InvokeAngryLateUpdate(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).AngryLateUpdate(*(float*)args);
		return -1L;
	}

	public unsafe static long InvokeBatchUpdate(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).BatchUpdate();
		return -1L;
	}

	public unsafe static long InvokeGetStateNameList5(long instance, long* args)
	{
		// Results go back as a new GC handle rather than as a raw value.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).GetStateNameList());
	}

	public unsafe static long InvokeIdleLateUpdate(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).IdleLateUpdate(*(float*)args);
		return -1L;
	}

	public unsafe static long InvokeJumpTurnLateUpdate(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).JumpTurnLateUpdate(*(float*)args);
		return -1L;
	}

	public unsafe static long InvokeLookAtLemmy(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LookAtLemmy();
		return -1L;
	}

	public unsafe static long InvokeOnEyeContainerEyeLoss(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEyeContainerEyeLoss((EnemyEyeContainer)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public unsafe static long InvokePrepareShootLateUpdate(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).PrepareShootLateUpdate(*(float*)args);
		return -1L;
	}

	public unsafe static long InvokeShootLateUpdate(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ShootLateUpdate(*(float*)args);
		return -1L;
	}

	public unsafe static long InvokeShouldStartTurnJump(long instance, long* args)
	{
		// The bool result is handed to ObjectToGCHandle like an object result. Calling this also
		// sets jumpBegin and jumpEnd when it returns true.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ShouldStartTurnJump());
	}

	public unsafe static long InvokeStart8(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1L;
	}

	public unsafe static long InvokeUnity_Deserialize(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}

	public unsafe static long InvokeUnity_RemapPPtrs(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}

	public unsafe static long InvokeUnity_Serialize(long instance, long* args)
	{
		((SpitterTwoEyes)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}

	public SpitterTwoEyes()
	{
	}

	/// <summary>
	/// Reads each state's name, so all five states must be non-null. The order is idle, angry,
	/// prepareShoot, shoot, jumpTurn.
	/// </summary>
	public override string[] GetStateNameList()
	{
		return new string[]
		{
			this.idle.name,
			this.angry.name,
			this.prepareShoot.name,
			this.shoot.name,
			this.jumpTurn.name
		};
	}

	protected override void Start()
	{
		base.Start();
		// A name set on the serialized state is kept; an empty one falls back to the default. The
		// field is then replaced by whatever AddStateToList returns, so this.idle.name is read
		// before that replacement and must not be null here.
		this.idle = base.AddStateToList(string.IsNullOrEmpty(this.idle.name) ? "idle" : this.idle.name, null);
		this.idle.onLateUpdateState += this.IdleLateUpdate;
		this.angry = base.AddStateToList(string.IsNullOrEmpty(this.angry.name) ? "angry" : this.angry.name, null);
		this.angry.onLateUpdateState += this.AngryLateUpdate;
		this.prepareShoot = base.AddStateToList(string.IsNullOrEmpty(this.prepareShoot.name) ? "prepareShoot" : this.prepareShoot.name, null);
		this.prepareShoot.onLateUpdateState += this.PrepareShootLateUpdate;
		this.shoot = base.AddStateToList(string.IsNullOrEmpty(this.shoot.name) ? "shoot" : this.shoot.name, null);
		this.shoot.onLateUpdateState += this.ShootLateUpdate;
		this.jumpTurn = base.AddStateToList(string.IsNullOrEmpty(this.jumpTurn.name) ? "jumpTurn" : this.jumpTurn.name, null);
		this.jumpTurn.onLateUpdateState += this.JumpTurnLateUpdate;
		// Cached hash of the "takeDamage" animator bool, set by OnEyeContainerEyeLoss and cleared
		// by BatchUpdate.
		this.damageHash = Animator.StringToHash("takeDamage");
		base.ChangeState(this.idle);
		if (this.animator != null)
		{
			// Sets the animator bool named after the idle state, using the name held after the
			// state was registered.
			this.animator.SetBool(string.IsNullOrEmpty(this.idle.name) ? "idle" : this.idle.name, true);
		}
	}

	private void IdleLateUpdate(float deltaTime)
	{
		RaycastHit raycastHit;
		// The linecast starts 3 units ahead of the head along the eyes' forward direction.
		// RaycastHit.distance is measured from that offset start, not from the head.
		Vector3 direction = this.eyes.TransformDirection(Vector3.forward);
		if (Physics.Linecast(this.head.position + direction * 3f, this.lemmyTransform.position, out raycastHit, 769))
		{
			// Only counts when the first collider hit on mask 769 is Lemmy's own collider.
			// Anything in between blocks detection.
			if (raycastHit.collider == Lemmy.Instance.collider)
			{
				if (raycastHit.distance < this.range)
				{
					this.fireZeeCannon = true;
					base.ChangeEnemyState(this.angry);
				}
			}
		}
	}

	private void AngryLateUpdate(float deltaTime)
	{
		// Aims first so the head angles tested below reflect this frame.
		this.LookAtLemmy();
		// A jump turn is only considered before any shot is fired. The && short-circuits, so
		// ShouldStartTurnJump and its side effects run only when numShotsFired is 0.
		if (this.numShotsFired == 0 && this.ShouldStartTurnJump())
		{
			base.ChangeEnemyState(this.jumpTurn);
		}
		else if (this.lemmyOutOfRangeTime > 1f)
		{
			base.ChangeEnemyState(this.idle);
		}
		else
		{
			Vector3 vector = this.lemmyTransform.position;
			// Same 95% threshold as ShouldStartTurnJump. With headMaxLookAtAngle 30 it matches
			// local yaw in [28.5, 180] or (180, 331.5].
			if ((this.head.localEulerAngles.y >= this.headMaxLookAtAngle * 0.95 && this.head.localEulerAngles.y <= 180f) || (this.head.localEulerAngles.y <= 360f - this.headMaxLookAtAngle * 0.95f && this.head.localEulerAngles.y > 180f))
			{
				// With the head at its limit, the test line runs 1000 units along the head's
				// forward instead of to Lemmy. A hit on Lemmy then means the head is actually
				// pointing at Lemmy.
				vector = this.thisTransform.position + this.head.forward * 1000f;
			}
			RaycastHit raycastHit;
			Vector3 direction = this.eyes.TransformDirection(Vector3.forward);
			if (Physics.Linecast(this.head.position + direction * 3f, vector, out raycastHit, 769))
			{
				// A blocking collider adds to the out-of-range timer and returns, skipping the
				// shoot check for this frame. If the linecast hits nothing at all, neither the
				// timer nor fireZeeCannon changes.
				if (!(raycastHit.collider == Lemmy.Instance.collider))
				{
					this.lemmyOutOfRangeTime += deltaTime;
					return;
				}
				if (raycastHit.distance >= this.range)
				{
					this.fireZeeCannon = false;
					this.lemmyOutOfRangeTime += deltaTime;
				}
				else
				{
					this.lemmyOutOfRangeTime = 0f;
					this.fireZeeCannon = true;
				}
			}
			// Shooting needs three things: fireRate seconds since timeOfLastShot, a clear in-range
			// hit, and more than one second spent in the current state.
			if (Time.time - this.timeOfLastShot > this.fireRate && this.fireZeeCannon && this.currentState.stateTime > 1f)
			{
				base.ChangeEnemyState(this.prepareShoot);
			}
		}
	}

	private void PrepareShootLateUpdate(float deltaTime)
	{
		this.LookAtLemmy();
		// Holds for prepareShootTimeSec (0.7 s by default) while still tracking, then fires.
		if (this.currentState.stateTime > this.prepareShootTimeSec)
		{
			base.ChangeEnemyState(this.shoot);
		}
	}

	private void ShootLateUpdate(float deltaTime)
	{
		this.LookAtLemmy();
		Vector3 direction = this.lemmyTransform.position - this.head.position;
		// If Lemmy is more than 60 degrees off the head's forward, the shot goes along the eyes'
		// forward instead.
		if (Vector3.Angle(direction, this.head.forward) > 60f)
		{
			direction = this.eyes.forward;
		}
		this.ShootIfPossible(this.cannonDummy.position, direction);
		// Leaves shooting only when fireZeeCannon is false and the state has lasted longer than
		// stateChangeTime; neither is set in this method.
		if (!this.fireZeeCannon && this.currentState.stateTime > this.stateChangeTime)
		{
			base.ChangeEnemyState(this.angry);
		}
	}

	private void JumpTurnLateUpdate(float deltaTime)
	{
		this.LookAtLemmy();
		// t is the fraction of the turn done. Quaternion.Lerp clamps t to [0,1], so the body holds
		// jumpEnd after the time is up. For example, 0.1 s into a 0.2 s turn gives t 0.5, about
		// 22.5 of the 45 degrees.
		float t = this.currentState.stateTime / this.jumpTurnTimeSec;
		this.thisTransform.rotation = Quaternion.Lerp(this.jumpBegin, this.jumpEnd, t);
		if (this.currentState.stateTime > this.jumpTurnTimeSec)
		{
			// Returns to the state that started the turn (angry, in the code shown). If prevState
			// is jumpTurn itself, it drops to idle instead.
			if (this.prevState != this.jumpTurn)
			{
				base.ChangeEnemyState(this.prevState);
			}
			else
			{
				base.ChangeEnemyState(this.idle);
			}
		}
	}

	private void LookAtLemmy()
	{
		// Restores the rotations saved at the end of the last call. The Slerp below then continues
		// from the previously aimed pose rather than from whatever the transforms hold now.
		this.head.rotation = this.prevHeadRotation;
		this.eyes.rotation = this.prevEyesRotation;
		// The target is aimed from the body position, not the eyes, and keeps the body's up. Each
		// frame the eyes move aimSpeed * Time.deltaTime of the remaining angle. For example,
		// aimSpeed 5 at 0.02 s covers 10%, and the float deltaTime passed to the state handlers is
		// not used here.
		Quaternion quaternion = Quaternion.LookRotation(this.lemmyTransform.position - this.thisTransform.position, this.thisTransform.up);
		this.eyes.rotation = Quaternion.Slerp(this.eyes.rotation, quaternion, this.aimSpeed * Time.deltaTime);
		// localEulerAngles.y lies in [0, 360), so values up to 180 mean a turn to one side and
		// values above 180 mean a turn to the other. When the eyes pass eyeMaxLookAtAngle they are
		// pinned there and the head eases toward its own limit. For example, with a limit of 30,
		// eye yaw 40 becomes 30.
		if (this.eyes.localEulerAngles.y >= this.eyeMaxLookAtAngle)
		{
			if (this.eyes.localEulerAngles.y <= 180f)
			{
				this.eyes.localEulerAngles = new Vector3(this.eyes.localEulerAngles.x, this.eyeMaxLookAtAngle, this.eyes.localEulerAngles.z);
				this.head.localRotation = Quaternion.Slerp(this.head.localRotation, Quaternion.Euler(new Vector3(this.head.localEulerAngles.x, this.headMaxLookAtAngle, this.head.localEulerAngles.z)), this.aimSpeed * Time.deltaTime);
			}
		}
		// This is the mirror case for the other side. With a limit of 30, eye yaw 300 is pinned to
		// 330 and the head eases toward 360 - headMaxLookAtAngle.
		if (this.eyes.localEulerAngles.y <= 360f - this.eyeMaxLookAtAngle)
		{
			if (this.eyes.localEulerAngles.y > 180f)
			{
				this.eyes.localEulerAngles = new Vector3(this.eyes.localEulerAngles.x, 360f - this.eyeMaxLookAtAngle, this.eyes.localEulerAngles.z);
				this.head.localRotation = Quaternion.Slerp(this.head.localRotation, Quaternion.Euler(new Vector3(this.head.localEulerAngles.x, 360f - this.headMaxLookAtAngle, this.head.localEulerAngles.z)), this.aimSpeed * Time.deltaTime);
			}
		}
		// Saved in world space for the restore at the start of the next call.
		this.prevHeadRotation = this.head.rotation;
		this.prevEyesRotation = this.eyes.rotation;
	}

	/// <summary>
	/// Returns true when the head is within 95% of its yaw limit on either side. It also records
	/// the start and end rotations for JumpTurnLateUpdate, a 45-degree yaw about the body's own up
	/// axis toward the side the head is turned.
	/// </summary>
	private bool ShouldStartTurnJump()
	{
		if (this.head.localEulerAngles.y >= this.headMaxLookAtAngle * 0.95 && this.head.localEulerAngles.y <= 180f)
		{
			this.jumpBegin = this.thisTransform.rotation;
			this.jumpEnd = this.thisTransform.rotation * Quaternion.Euler(new Vector3(0f, 45f, 0f));
			return true;
		}
		if (this.head.localEulerAngles.y <= 360f - this.headMaxLookAtAngle * 0.95f && this.head.localEulerAngles.y > 180f)
		{
			this.jumpBegin = this.thisTransform.rotation;
			this.jumpEnd = this.thisTransform.rotation * Quaternion.Euler(new Vector3(0f, -45f, 0f));
			return true;
		}
		return false;
	}

	private void OnEyeContainerEyeLoss(EnemyEyeContainer container)
	{
		// Needs at least two animator layers because the damage pose is blended on layer 1. The
		// layer starts at weight 0 for BatchUpdate to fade in. Clearing damageEndTime cancels any
		// fade-out still running.
		if (this.animator != null && this.animator.layerCount > 1)
		{
			this.animator.SetLayerWeight(1, 0f);
			this.animator.SetBool(this.damageHash, true);
			this.damageStartTime = Time.time;
			this.damageEndTime = 0f;
		}
	}

	public override void BatchUpdate()
	{
		RaycastHit raycastHit;
		// Drops a 100-unit ray on mask 257 from 2 units above the body and moves the body to the
		// hit point. This happens once; if nothing is hit, the ray is tried again on every batch
		// update.
		if (!this.hasBeenAdjusted && Physics.Raycast(this.thisTransform.position + this.thisTransform.up * 2f, -this.thisTransform.up, out raycastHit, 100f, 257))
		{
			this.hasBeenAdjusted = true;
			this.thisTransform.position = raycastHit.point;
		}
		base.BatchUpdate();
		// Zero means a phase is inactive. Layer 1 fades in over 0.2 s, so 0.1 s after the hit, t
		// is 0.5 and the weight is 0.5. At the end the fade-out is scheduled 0.5 s later. Only
		// OnEyeContainerEyeLoss starts a phase, after checking that animator is not null.
		if (this.damageStartTime > 0f)
		{
			float t = (Time.time - this.damageStartTime) / 0.2f;
			this.animator.SetLayerWeight(1, Mathf.Lerp(0f, 1f, t));
			if (t >= 1f)
			{
				this.damageEndTime = Time.time + 0.5f;
				this.damageStartTime = 0f;
			}
		}
		if (this.damageEndTime > 0f)
		{
			// While Time.time is still before damageEndTime, t2 is negative and Mathf.Lerp clamps
			// it, so the weight holds at 1. After that it fades to 0 over 0.2 s and the damage
			// bool clears, about 0.9 s after the hit in total.
			float t2 = (Time.time - this.damageEndTime) / 0.2f;
			this.animator.SetLayerWeight(1, Mathf.Lerp(1f, 0f, t2));
			if (t2 >= 1f)
			{
				this.animator.SetBool(this.damageHash, false);
				this.damageStartTime = 0f;
				this.damageEndTime = 0f;
			}
		}
	}

	public override void Unity_Serialize()
	{
		// Inherited fields are written first, then this class's, then the five states.
		// Unity_Deserialize must read them in exactly this order, with an Align after each
		// boolean.
		SerializedStateWriter.Instance.WriteBoolean(this.useRealDeltaTime);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(this.ignoreMaxDeltaTime);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(this.realDeltaTimePauseOnTimestop);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.animator);
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.deathParticles);
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.cannon);
		SerializedStateWriter.Instance.WriteSingle(this.keepAtDistance);
		SerializedStateWriter.Instance.WriteSingle(this.range);
		SerializedStateWriter.Instance.WriteSingle(this.fireRate);
		SerializedStateWriter.Instance.WriteBoolean(this.burstFire);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteInt32(this.burstSize);
		SerializedStateWriter.Instance.WriteSingle(this.burstRate);
		SerializedStateWriter.Instance.WriteSingle(this.aimSpeed);
		SerializedStateWriter.Instance.WriteBoolean(this.isTutorialEnemy);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteSingle(this.stateDelayAfterLastShot);
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.cannonDummy);
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.head);
		SerializedStateWriter.Instance.WriteUnityEngineObject(this.eyes);
		SerializedStateWriter.Instance.WriteSingle(this.headMaxLookAtAngle);
		SerializedStateWriter.Instance.WriteSingle(this.eyeMaxLookAtAngle);
		SerializedStateWriter.Instance.WriteSingle(this.jumpTurnTimeSec);
		SerializedStateWriter.Instance.WriteSingle(this.prepareShootTimeSec);
		// Missing states are created so each nested state can write its own data.
		if (this.idle == null)
		{
			this.idle = new FSMState();
		}
		this.idle.Unity_Serialize();
		if (this.angry == null)
		{
			this.angry = new FSMState();
		}
		this.angry.Unity_Serialize();
		if (this.prepareShoot == null)
		{
			this.prepareShoot = new FSMState();
		}
		this.prepareShoot.Unity_Serialize();
		if (this.shoot == null)
		{
			this.shoot = new FSMState();
		}
		this.shoot.Unity_Serialize();
		if (this.jumpTurn == null)
		{
			this.jumpTurn = new FSMState();
		}
		this.jumpTurn.Unity_Serialize();
	}

	public override void Unity_Deserialize()
	{
		this.useRealDeltaTime = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.ignoreMaxDeltaTime = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.realDeltaTimePauseOnTimestop = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		// An as-cast yields null when the stored object is not of the expected type.
		this.animator = (SerializedStateReader.Instance.ReadUnityEngineObject() as Animator);
		this.deathParticles = (SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem);
		this.cannon = (SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCannon);
		this.keepAtDistance = SerializedStateReader.Instance.ReadSingle();
		this.range = SerializedStateReader.Instance.ReadSingle();
		this.fireRate = SerializedStateReader.Instance.ReadSingle();
		this.burstFire = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.burstSize = SerializedStateReader.Instance.ReadInt32();
		this.burstRate = SerializedStateReader.Instance.ReadSingle();
		this.aimSpeed = SerializedStateReader.Instance.ReadSingle();
		this.isTutorialEnemy = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.stateDelayAfterLastShot = SerializedStateReader.Instance.ReadSingle();
		this.cannonDummy = (SerializedStateReader.Instance.ReadUnityEngineObject() as Transform);
		this.head = (SerializedStateReader.Instance.ReadUnityEngineObject() as Transform);
		this.eyes = (SerializedStateReader.Instance.ReadUnityEngineObject() as Transform);
		this.headMaxLookAtAngle = SerializedStateReader.Instance.ReadSingle();
		this.eyeMaxLookAtAngle = SerializedStateReader.Instance.ReadSingle();
		this.jumpTurnTimeSec = SerializedStateReader.Instance.ReadSingle();
		this.prepareShootTimeSec = SerializedStateReader.Instance.ReadSingle();
		if (this.idle == null)
		{
			this.idle = new FSMState();
		}
		this.idle.Unity_Deserialize();
		if (this.angry == null)
		{
			this.angry = new FSMState();
		}
		this.angry.Unity_Deserialize();
		if (this.prepareShoot == null)
		{
			this.prepareShoot = new FSMState();
		}
		this.prepareShoot.Unity_Deserialize();
		if (this.shoot == null)
		{
			this.shoot = new FSMState();
		}
		this.shoot.Unity_Deserialize();
		if (this.jumpTurn == null)
		{
			this.jumpTurn = new FSMState();
		}
		this.jumpTurn.Unity_Deserialize();
	}

	public override void Unity_RemapPPtrs()
	{
		// Casting to object compares the reference itself, bypassing UnityEngine.Object's
		// overloaded equality.
		if ((object)this.animator != null)
		{
			this.animator = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.animator) as Animator);
		}
		if ((object)this.deathParticles != null)
		{
			this.deathParticles = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.deathParticles) as ParticleSystem);
		}
		if ((object)this.cannon != null)
		{
			this.cannon = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.cannon) as BaseCannon);
		}
		if ((object)this.cannonDummy != null)
		{
			this.cannonDummy = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.cannonDummy) as Transform);
		}
		if ((object)this.head != null)
		{
			this.head = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.head) as Transform);
		}
		if ((object)this.eyes != null)
		{
			this.eyes = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.eyes) as Transform);
		}
		// FSMState is checked with a plain null test before it remaps its own references.
		if (this.idle != null)
		{
			this.idle.Unity_RemapPPtrs();
		}
		if (this.angry != null)
		{
			this.angry.Unity_RemapPPtrs();
		}
		if (this.prepareShoot != null)
		{
			this.prepareShoot.Unity_RemapPPtrs();
		}
		if (this.shoot != null)
		{
			this.shoot.Unity_RemapPPtrs();
		}
		if (this.jumpTurn != null)
		{
			this.jumpTurn.Unity_RemapPPtrs();
		}
	}

	protected internal SpitterTwoEyes(UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>
	/// The position that ShootIfPossible fires from.
	/// </summary>
	public Transform cannonDummy;

	public Transform head;

	public Transform eyes;

	/// <summary>
	/// The largest local yaw in degrees the head may reach to either side. 95% of it triggers a
	/// jump turn.
	/// </summary>
	public float headMaxLookAtAngle = 30f;

	/// <summary>
	/// The largest local yaw the eyes may reach relative to the head before the head starts
	/// turning.
	/// </summary>
	public float eyeMaxLookAtAngle = 30f;

	/// <summary>
	/// Each state's name, when set, overrides the default name used in Start.
	/// </summary>
	public FSMState idle;

	public FSMState angry;

	public FSMState prepareShoot;

	public FSMState shoot;

	public FSMState jumpTurn;

	/// <summary>
	/// The length of the 45-degree jumpTurn rotation and of the jumpTurn state.
	/// </summary>
	public float jumpTurnTimeSec = 0.2f;

	public float prepareShootTimeSec = 0.7f;

	/// <summary>
	/// World rotations saved by LookAtLemmy and restored at its next call.
	/// </summary>
	private Quaternion prevEyesRotation;

	private Quaternion prevHeadRotation;

	/// <summary>
	/// Set by ShouldStartTurnJump and interpolated by JumpTurnLateUpdate.
	/// </summary>
	private Quaternion jumpBegin;

	private Quaternion jumpEnd;

	/// <summary>
	/// Time.time marks for the damage layer fade; zero means inactive.
	/// </summary>
	private float damageStartTime;

	private float damageEndTime;

	/// <summary>
	/// Set once the ground snap in BatchUpdate has succeeded.
	/// </summary>
	private bool hasBeenAdjusted;

	private int damageHash;
}
