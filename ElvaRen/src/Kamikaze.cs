/*
 * Drives a flying enemy that wanders around a base point, chases Lemmy once it has a clear line of
 * sight within attackDistance, and blows itself up on contact range. Start builds four FSM states
 * (idle, angry, suicide, exploding) with update, enter, exit and late-update callbacks, then
 * enters idle. The state updates only steer: they rotate the transform and write slowDownMovement,
 * moveDirection and speedMultiplier, which BatchUpdate reads to translate the object each tick.
 * Angry and suicide share MoveTowardsLemmy and one out-of-sight timer that returns the enemy to
 * idle after more than a second without sight. The Unity_ methods write, read and remap the
 * serialized fields in one fixed order.
 */
using UnityEngine;
using System;
using UnityEngine.Serialization;

public class Kamikaze : BasicEnemyBehaviour
{
	public Kamikaze()
	{
	}

	/// <summary>
	/// Forwards the pointer argument to the base constructor and initialises nothing else here.
	/// </summary>
	protected internal Kamikaze(System.UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>
	/// Range at which idle switches to angry; compared squared against the squared distance, so 125
	/// becomes 15625.
	/// </summary>
	public float attackDistance = 125f;
	/// <summary>
	/// Added to suicideDistance to form the angry-to-suicide threshold (20 + 10 = 30 with
	/// defaults), and used as the divisor for the suicide animation layer weight.
	/// </summary>
	public float kamikazeDistance = 20f;
	/// <summary>
	/// Base units per second in BatchUpdate; also sets the idle retarget interval 1 / (moveSpeed *
	/// 0.1), about 0.67 s for the default 15.
	/// </summary>
	public float moveSpeed = 15.0f;
	/// <summary>
	/// Scales the per-frame Lerp factor when turning toward Lemmy in MoveTowardsLemmy.
	/// </summary>
	public float turnSpeed = 3.0f;
	/// <summary>
	/// Speed multiplier written by MoveTowardsLemmy while chasing; idle uses 1.
	/// </summary>
	public float attackSpeedMultipier = 3.0f;
	/// <summary>
	/// Radius of the sphere around basePosition from which idle wander targets are drawn.
	/// </summary>
	public float idleMoveRadius = 25f;
	/// <summary>
	/// Delay passed to ChangeState when death switches to the exploding state.
	/// </summary>
	public float deathAnimationDuration = 0.5f;
	/// <summary>
	/// Snapped to face Lemmy during angry and suicide late updates; its local Euler angles also
	/// drive the tail.
	/// </summary>
	public Transform lookAtLemmyBone; 
	public Transform tailBone;
	public Vector3 tailLowerRotationLimit;
	public Vector3 tailUpperRotationLimit;
	/// <summary>
	/// In the suicide state, a distance below this triggers the explosion.
	/// </summary>
	public float suicideDistance = 10.0f;

	/// <summary>
	/// Serialized so a name can be set in the inspector; Start replaces each with the state
	/// returned by AddStateToList, keeping that name or a default.
	/// </summary>
	public FSMState idle = new FSMState();
	public FSMState angry = new FSMState();
	public FSMState suicide = new FSMState();
	public FSMState exploding =  new FSMState();
	public BaseEnemy baseEnemy;

	Quaternion idleTargetRotation;
	Quaternion prevTailRotation;

	Vector3 basePosition;
	Vector3 idleTargetPosition;
	Vector3 lastDirToLemmy;
	Vector3 moveDirection;

	/// <summary>
	/// Written by every state update and read by BatchUpdate to ease slowDownFactor toward 0 or 1.
	/// </summary>
	bool slowDownMovement;
	bool approachingLemmy;

	/// <summary>
	/// Shared by angry and suicide; it is reset only when a sight check succeeds.
	/// </summary>
	float lemmyOutOfSightTime;
	/// <summary>
	/// Starts at 0, so movement ramps up from rest rather than jumping to full speed.
	/// </summary>
	float slowDownFactor;
	float speedMultiplier;
	/// <summary>
	/// Time since the last idle wander target was picked; reset whenever a new target is chosen.
	/// </summary>
	float timeSinceLastTarget;
	float timeSinceLastTurnAround;

	public ParticleSystem suicideExplosion;
	public FabricAudioEventTrigger SuicideAudioEvent = new FabricAudioEventTrigger();

	/// <summary>
	/// Names are returned in the fixed order idle, angry, suicide, exploding.
	/// </summary>
	public override string[] GetStateNameList()
	{
		return new string[]
		{
			this.idle.name,
			this.angry.name,
			this.suicide.name,
			this.exploding.name
		};
	}

	protected override void Start()
	{
		base.Start();
		
		// Gives idle a random rotation to turn toward before the first wander target is picked.
		idleTargetRotation = UnityEngine.Random.rotation;

		// A name left empty in the serialized state falls back to the default string.
		idle = AddStateToList(string.IsNullOrEmpty(this.idle.name) ? "idle" : this.idle.name, new System.Action<float>(this.IdleUpdate));
		idle.onEnterState += new System.Action(this.OnEnterNormal);
		idle.onLateUpdateState += new System.Action<float>(this.ControlTail);
		this.angry = AddStateToList(string.IsNullOrEmpty(this.angry.name) ? "angry" : this.angry.name, new System.Action<float>(this.AngryUpdate));
		angry.onEnterState += new System.Action(this.OnAttackLemmyEnter);
		angry.onExitState += new System.Action(this.OnAttackLemmyExit);
		angry.onLateUpdateState += new System.Action<float>(this.LookAtLemmy);
		angry.onLateUpdateState += new System.Action<float>(this.ControlTail);
		this.suicide = AddStateToList(string.IsNullOrEmpty(this.suicide.name) ? "suicide" : this.suicide.name, new System.Action<float>(this.SuicideUpdate), null, new System.Action(this.SuicideExit));
		suicide.onLateUpdateState += new System.Action<float>(this.LookAtLemmy);
		suicide.onLateUpdateState += new System.Action<float>(this.ControlTail);
		this.exploding = AddStateToList(string.IsNullOrEmpty(this.exploding.name) ? "exploding" : this.exploding.name, new System.Action<float>(this.OnExplodingUpdate));
		// These use assignment rather than +=, so they replace any enter or exit handler already
		// on the returned state.
		exploding.onEnterState =  new System.Action(this.OnExplodingEnter);
		exploding.onExitState =  new System.Action(this.OnExplodingExit);

		// Idle is entered only after all states are wired, and its enter callback records the
		// starting base position.
		ChangeState(this.idle);
	}

	private void LookAtLemmy(float deltaTime)
	{
		if (lookAtLemmyBone == null) {
			return;
		}

		// Lerp with t of 1 returns the target, so the bone faces Lemmy outright every late update,
		// using the body's up axis.
		Quaternion targetRotation = Quaternion.LookRotation(lemmyTransform.position - lookAtLemmyBone.position, thisTransform.up);
		lookAtLemmyBone.rotation = Quaternion.Lerp(lookAtLemmyBone.rotation, targetRotation, 1.0f);
	}

	private void ControlTail(float deltaTime)
	{
		if (tailBone == null) {
			return;
		}
		// The tail is first restored to last frame's world rotation, then its local Euler angles
		// are set to the negated look bone angles, e.g. (10, -30, 0) becomes (-10, 30, 0); the
		// result is stored for the next frame.
		tailBone.rotation = prevTailRotation;
		tailBone.localEulerAngles = lookAtLemmyBone.localEulerAngles * -1.0f;

		prevTailRotation = tailBone.rotation;
	}

	void OnEnterNormal()
	{
		// Runs on every entry to idle, so the wander area centres on wherever the enemy was when a
		// chase ended.
		basePosition = thisTransform.position;
	}
	
	void IdleUpdate(float deltaTime)
	{
		Vector3 lemmyPos = lemmyTransform.position;
		Vector3 thisPos  = thisTransform.position;
		
		timeSinceLastTurnAround += deltaTime;
		timeSinceLastTarget += deltaTime;
		// Example: moveSpeed 15 gives 1 / 1.5 ≈ 0.67 s between new random targets inside
		// idleMoveRadius of basePosition.
		if (timeSinceLastTarget > (1.0f / (moveSpeed * 0.1f))) {
			idleTargetPosition = basePosition + UnityEngine.Random.insideUnitSphere * idleMoveRadius;
			idleTargetRotation = Quaternion.LookRotation(idleTargetPosition - thisPos, thisTransform.up);
			timeSinceLastTarget = 0f;
		}
		
		bool slowDownMovement = false;
		// A blocked line to Lemmy means he is hidden; only then is obstacle avoidance checked. At
		// most once per second, a forward hit closer than 3 units retargets 10 units behind and
		// requests slowdown.
		if(Physics.Linecast(thisPos, lemmyPos, 257)) {
			RaycastHit hitInfo;
			if (timeSinceLastTurnAround > 1f && Physics.Raycast(thisPos, thisTransform.forward, out hitInfo, 10f, 257) && hitInfo.distance < 3f) {
				slowDownMovement = true;
				idleTargetPosition = thisPos - thisTransform.forward * 10f;
				idleTargetRotation = Quaternion.LookRotation(idleTargetPosition - thisPos, thisTransform.up);
				timeSinceLastTarget = 0f;
				timeSinceLastTurnAround = 0.0f;
			}
		}
		else {
			// check if within lock on distance
			Vector3 vecToLemmy = lemmyPos - thisPos;
			float vecToLemmyMagSqr = vecToLemmy.sqrMagnitude;
			
			// Squared comparison avoids a square root; with a clear line and Lemmy in range, idle
			// tries to switch to angry.
			if (vecToLemmyMagSqr <= FloatExtensions.Squared(attackDistance)) {
				ChangeEnemyState(angry);
			}
			
		}
		
		// The local flag shadows the field; copying it here is what BatchUpdate sees. Idle always
		// moves along its forward at multiplier 1.
		this.slowDownMovement = slowDownMovement;
		this.moveDirection = thisTransform.forward;
		this.speedMultiplier = 1f;
		// Slerp with t = deltaTime turns a fraction of the remaining angle each frame, so turning
		// slows as the target is approached.
		thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, idleTargetRotation, deltaTime);
	}
	
	void OnAttackLemmyEnter()
	{
	}

	bool IsLemmyInSight()
	{
		// cast a ray towards lemmy to see if we still see him
		if(!Physics.Linecast(thisTransform.position, lemmyTransform.position, 257)) {
			// True when no collider on layer mask 257 lies between this enemy and Lemmy.
			return true;
		}
		return false;
	}

	float MoveTowardsLemmy(bool isLemmyInSight, float deltaTime)
	{
		Vector3 dirToLemmy = (lemmyTransform.position - thisTransform.position);
		float distToLemmy = dirToLemmy.magnitude;
		// Normalizes in place; the unsmoothed length is kept as the returned distance.
		dirToLemmy /= distToLemmy;

		float angleDelta = Vector3.Angle(dirToLemmy, lastDirToLemmy);
		// Bigger changes in bearing are damped harder: 30 degrees at deltaTime 0.01 gives 0.9,
		// clamped to 0.8, so the new direction is 80 percent last frame's.
		float lerpT = Mathf.Clamp(angleDelta * deltaTime * 3.0f, 0.0f, 0.8f);
		dirToLemmy = Vector3.Lerp(dirToLemmy, lastDirToLemmy, lerpT);
		dirToLemmy.Normalize();

		// Losing sight requests slowdown; motion still follows the body's forward, not dirToLemmy
		// directly.
		this.slowDownMovement = !isLemmyInSight;
		this.moveDirection = thisTransform.forward;
		this.speedMultiplier = attackSpeedMultipier;

		// The camera's up axis is used as the roll reference while chasing.
		Quaternion targetRotation = Quaternion.LookRotation(dirToLemmy, MainCamera.Instance.InputCam.transform.up);
		thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, targetRotation, deltaTime * turnSpeed);
		
		lastDirToLemmy = dirToLemmy;

		return distToLemmy;
	}
	
	void AngryUpdate(float deltaTime)
	{
		bool isLemmyInSight = IsLemmyInSight();
		if (isLemmyInSight){
			lemmyOutOfSightTime = 0f;
		}else{
			//wait a little before abandoning lemmy
			lemmyOutOfSightTime += deltaTime;
		}
		// More than one second cumulative without sight drops back to idle and skips the move.
		if (lemmyOutOfSightTime > 1f){
			//lost sight of lemmy
			ChangeEnemyState(idle);
			return;
		}		
		
		float distToLemmy = MoveTowardsLemmy(isLemmyInSight, deltaTime);

		// Default threshold 30 units; ChangeEnemyState may refuse within 0.2 s of the current
		// state starting, so this is retried each frame.
		if (distToLemmy < kamikazeDistance + suicideDistance) {
			if (!approachingLemmy) {
				approachingLemmy = true;
			}
			ChangeEnemyState(suicide);
		}
	}

	void OnAttackLemmyExit()
	{
	}

	void SuicideUpdate(float deltaTime)
	{
		bool isLemmyInSight = IsLemmyInSight();
		if (isLemmyInSight) {
			lemmyOutOfSightTime = 0f;
		} else {
			//wait a little before abandoning lemmy
			lemmyOutOfSightTime += deltaTime;
		}
		if (lemmyOutOfSightTime > 1.0f) {
			ChangeEnemyState(idle);
			return;
		}

		float distToLemmy = MoveTowardsLemmy(isLemmyInSight, deltaTime);

		// The unnormalized vector to Lemmy is passed on as the damage direction.
		if (distToLemmy < suicideDistance) {
			Vector3 dirToLemmy = (lemmyTransform.position - thisTransform.position);
			DamageLemmyExplosion(dirToLemmy);
		}
		// Blends animator layer 1 as Lemmy nears: kamikazeDistance 20 and distance 15 give 0.25;
		// distance 20 or more gives 0, distance 0 gives 1.
		float suicideSlowDownLerp = Mathf.Clamp01(1.0f - distToLemmy / kamikazeDistance);
		animator.SetLayerWeight(1, suicideSlowDownLerp);
	}

	void SuicideExit()
	{
		// Clears the layer weight that SuicideUpdate raised, whichever state follows.
		animator.SetLayerWeight(1, 0.0f);
	}
	
	void OnEnemyDeath()
	{
		// Uses ChangeState directly, bypassing the 0.2 s guard in ChangeEnemyState, with
		// deathAnimationDuration as the second argument.
		this.ChangeState(this.exploding, this.deathAnimationDuration);
	}
	
	void OnExplodingEnter()
	{
	}
	
	void OnExplodingUpdate(float deltaTime)
	{
	}
	
	void OnExplodingExit()
	{
		// Leaving exploding spawns the death particles at the current pose from the general pool,
		// then destroys the object.
		PoolManager.generalPool.Spawn(deathParticles, thisTransform.position, thisTransform.rotation);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	protected override void ChangeEnemyState(FSMState newState)
	{
		// Any transition requested through this method is ignored until the current state has run
		// for 0.2 s.
		if (currentState.stateTime < 0.2f) {
			return;
		}
		base.ChangeEnemyState(newState);
	}

	public override void BatchUpdate()
	{
        base.BatchUpdate();

        if ( this.slowDownMovement )
        {
            // t = deltaTime * 3 moves the factor part of the way each tick, e.g. 6 percent of the
            // gap at deltaTime 0.02.
            this.slowDownFactor = Mathf.Lerp( this.slowDownFactor, 0f, Time.deltaTime * 3f );
        }
        else
        {
            this.slowDownFactor = Mathf.Lerp( this.slowDownFactor, 1f, Time.deltaTime * 3f );
        }
        // Example while chasing at full factor: 15 * 3 * 1 * 0.02 = 0.9 units of movement in one
        // tick.
        thisTransform.position += this.moveDirection * (this.moveSpeed * this.speedMultiplier * this.slowDownFactor * Time.deltaTime);  

	}

	protected virtual void DamageLemmyExplosion(Vector3 dirToLemmy)
	{
		// The pooled explosion effect is optional; audio, damage to Lemmy and destruction of this
		// object still happen without it.
		if (suicideExplosion) {
			PoolManager.generalPool.Spawn(suicideExplosion, base.transform.position, base.transform.rotation);
		}
		SuicideAudioEvent.PostEvent(base.gameObject);
		// Damage carries this object as source, the direction toward Lemmy, and the value 1.
		BaseDamager.DamageFromTo(base.gameObject, Lemmy.Instance.gameObject, new DamageData(base.gameObject, dirToLemmy, 1f));
		UnityEngine.Object.Destroy(base.gameObject);
	}

	protected virtual void DamageLemmyExplosion()
	{
		if (suicideExplosion) {
			PoolManager.generalPool.Spawn(suicideExplosion, base.transform.position, base.transform.rotation);
		}
		SuicideAudioEvent.PostEvent(base.gameObject);
		// Same sequence as the directional overload, but the damage data is built from the source
		// object alone.
		BaseDamager.DamageFromTo(base.gameObject, Lemmy.Instance.gameObject, new DamageData(base.gameObject));
		UnityEngine.Object.Destroy(base.gameObject);
	}

	#region IUnitySerializable implementation

	public override void Unity_Serialize ()
	{
		// Field order here must match Unity_Deserialize exactly; an Align follows each boolean and
		// each Vector3.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.useRealDeltaTime);
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.ignoreMaxDeltaTime);
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.realDeltaTimePauseOnTimestop);
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.animator);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.deathParticles);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.attackDistance);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.kamikazeDistance);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.lookAtLemmyBone);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.tailBone);
		this.tailLowerRotationLimit.Unity_Serialize();
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		this.tailUpperRotationLimit.Unity_Serialize();
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.moveSpeed);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.turnSpeed);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.attackSpeedMultipier);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.idleMoveRadius);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.suicideDistance);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.deathAnimationDuration);
		// A null state or audio trigger is replaced before writing, so the stream always contains
		// an entry for each.
		if(this.idle == null)
			this.idle = new FSMState();
		this.idle.Unity_Serialize();
		if(this.angry == null)
			this.angry = new FSMState();
		this.angry.Unity_Serialize();
		if(this.suicide == null)
			this.suicide = new FSMState();
		this.suicide.Unity_Serialize();
		if(this.exploding == null)
			this.exploding = new FSMState();
		this.exploding.Unity_Serialize();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.baseEnemy);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.suicideExplosion);
		if(this.SuicideAudioEvent == null)
			this.SuicideAudioEvent = new FabricAudioEventTrigger((UnityEngine.IUnitySerializable)null);
		this.SuicideAudioEvent.Unity_Serialize();
	}

	public override void Unity_Deserialize ()
	{
		// Reads back in the same order Unity_Serialize wrote, creating nested objects first when
		// they are null.
		this.useRealDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.ignoreMaxDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.realDeltaTimePauseOnTimestop = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.animator = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Animator;
		this.deathParticles = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.ParticleSystem;
		this.attackDistance = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.kamikazeDistance = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.lookAtLemmyBone = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Transform;
		this.tailBone = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Transform;
		this.tailLowerRotationLimit.Unity_Deserialize();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.tailUpperRotationLimit.Unity_Deserialize();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		this.moveSpeed = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.turnSpeed = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.attackSpeedMultipier = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.idleMoveRadius = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.suicideDistance = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.deathAnimationDuration = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		if(this.idle == null)
			this.idle = new FSMState();
		this.idle.Unity_Deserialize();
		if(this.angry == null)
			this.angry = new FSMState();
		this.angry.Unity_Deserialize();
		if(this.suicide == null)
			this.suicide = new FSMState();
		this.suicide.Unity_Deserialize();
		if(this.exploding == null)
			this.exploding = new FSMState();
		this.exploding.Unity_Deserialize();
		this.baseEnemy = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseEnemy;
		this.suicideExplosion = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.ParticleSystem;
		if(this.SuicideAudioEvent == null)
			this.SuicideAudioEvent = new FabricAudioEventTrigger((UnityEngine.IUnitySerializable)null);
		this.SuicideAudioEvent.Unity_Deserialize();
	}

	public override void Unity_RemapPPtrs ()
	{
		// Each object reference is swapped for its replacement instance; nested states and the
		// audio trigger remap their own references.
		if(this.animator is UnityEngine.Object)
			this.animator = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.animator) as UnityEngine.Animator;
		if(this.deathParticles is UnityEngine.Object)
			this.deathParticles = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.deathParticles) as UnityEngine.ParticleSystem;
		if(this.lookAtLemmyBone is UnityEngine.Object)
			this.lookAtLemmyBone = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.lookAtLemmyBone) as UnityEngine.Transform;
		if(this.tailBone is UnityEngine.Object)
			this.tailBone = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.tailBone) as UnityEngine.Transform;
		if(this.idle != null)
			this.idle.Unity_RemapPPtrs();
		if(this.angry != null)
			this.angry.Unity_RemapPPtrs();
		if(this.suicide != null)
			this.suicide.Unity_RemapPPtrs();
		if(this.exploding != null)
			this.exploding.Unity_RemapPPtrs();
		if(this.baseEnemy is UnityEngine.Object)
			this.baseEnemy = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.baseEnemy) as BaseEnemy;
		if(this.suicideExplosion is UnityEngine.Object)
			this.suicideExplosion = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.suicideExplosion) as UnityEngine.ParticleSystem;
		if(this.SuicideAudioEvent != null)
			this.SuicideAudioEvent.Unity_RemapPPtrs();
	}

	#endregion
}
