/*
 * Drives an enemy through four states: idle bobbing along its up axis, angry aiming at Lemmy,
 * shoot firing a fan of shots from cannonDummy, and exploding on death. Start registers the
 * per-state update, enter and exit methods. Those methods steer rotation and set moveDirection and
 * slowDownMovement, and BatchUpdate turns those fields into translation. Shot timing is shared
 * through lastShotTime and stateChangeTime, and every ChangeEnemyState clears stateChangeTime. The
 * serialize and deserialize methods handle the inspector fields in one fixed order, so the two
 * must change together.
 */
using System;
using UnityEngine;

public class FlyBurst : BasicEnemyBehaviour
{
    public FlyBurst()
    {
    }

    protected internal FlyBurst(System.UIntPtr dummy) : base(dummy)
    {
    }

    public float rotateSpeed = 1f;
    public float attackSpeed = 9f;
    public float secondsBetweenShots = 2.0f;
    /// <summary>
    /// Angle between neighbouring shots in the fan. With shotCount 7 and 15 degrees, the shots span
    /// -45 to +45 degrees around forward.
    /// </summary>
    public float degreesBetweenShots = 15f;
    public int shotCount = 7;
    /// <summary>
    /// Minimum time spent in the shoot state before a volley may fire, compared with that state's
    /// stateTime.
    /// </summary>
    public float delayShotSec = 1f;
    public float stateDelayAfterShotSec = 0.5f;
    public float deathAnimationDuration = 0.5f;
    public Transform cannonDummy;

    public FSMState idle;
    public FSMState angry;
    public FSMState shoot;
    public FSMState exploding;

    public BaseEnemy baseEnemy;

    private bool slowDownMovement;
    private BaseCannon cannon;
    private float lemmyOutOfSightTime;
    /// <summary>
    /// Eased toward 0 or 1 by BatchUpdate and multiplied into every translation, so movement fades
    /// in and out instead of stopping at once.
    /// </summary>
    private float slowDownFactor;
    private float speedMultiplier;
    /// <summary>
    /// State time at which shoot hands back to angry. Zero means no volley has fired during this
    /// visit to shoot.
    /// </summary>
    private float stateChangeTime;
    private float lastIdleTargetPositionTime;
    private int idleTargetDirection = 1;
    private float lastShotTime;
    private Vector3 basePosition;
    private Vector3 lastDirToLemmy;
    /// <summary>
    /// Set to the current forward by MoveTowardsLemmy and applied in BatchUpdate. Idle leaves it
    /// unchanged, so the last heading keeps drifting while slowDownFactor decays.
    /// </summary>
    private Vector3 moveDirection;
    private int damageHash;

    /// <summary>
    /// Returns the four state names in the same order that Start registers the states.
    /// </summary>
    public override string[] GetStateNameList()
    {
        return new string[]
        {
            idle.name,
            angry.name,
            shoot.name,
            exploding.name
        };
    }

    protected override void Start()
    {
        base.Start();

        // Every volley goes through this component, so a BaseCannon must sit on the same
        // GameObject.
        this.cannon = base.GetComponent<BaseCannon>();

        // Keeps each state's inspector name unless it is null or empty, then uses a fixed
        // fallback. The returned state replaces the field. The exploding state passes only its
        // last delegate, OnExplodingExit.
        this.idle = base.AddStateToList(!string.IsNullOrEmpty(this.idle.name) ? this.idle.name : "idle", new Action<float>(IdleLateUpdate), new Action(OnEnterIdle), null);
        this.angry = base.AddStateToList(!string.IsNullOrEmpty(this.angry.name) ? this.angry.name : "angry", new Action<float>(AngryLateUpdate), new Action(OnAttackLemmyEnter), null);
        this.shoot = base.AddStateToList(!string.IsNullOrEmpty(this.shoot.name) ? this.shoot.name : "shoot", new Action<float>(ShootLateUpdate), null, null);
        this.exploding = base.AddStateToList(!string.IsNullOrEmpty(this.exploding.name) ? this.exploding.name : "exploding", null, null, new Action(OnExplodingExit));

        // Hashed once here so that the damage animation can be played by int.
        damageHash = Animator.StringToHash("damage.damage");

        // Idle is entered only after all four states exist, because ChangeState needs the
        // registered instance.
        this.ChangeState(this.idle);
    }

    private void OnEyeContainerEyeLoss(EnemyEyeContainer container)
    {
        this.animator.Play(damageHash);
    }

    private void OnEnterIdle()
    {
        // Turning slowdown on lets BatchUpdate fade out any drift left from attacking. The current
        // position becomes the centre of the bob.
        this.slowDownMovement = true;
        this.basePosition = this.thisTransform.position;
        // Starts the sweep halfway through, where the lerp lands on basePosition itself.
        this.lastIdleTargetPositionTime = Time.time - 0.5f;
    }

    private void IdleLateUpdate(float deltaTime)
    {
        float t = Time.time;

        if (this.IsLemmyInSight())
        {
            this.ChangeEnemyState(this.angry);
        }

        // Flips the sweep direction every second. Because of the offset set in OnEnterIdle, the
        // first flip comes 0.5 s after entering idle.
        if (t - this.lastIdleTargetPositionTime > 1f)
        {
            this.lastIdleTargetPositionTime = t;
            this.idleTargetDirection *= -1;
        }

        // The lerp runs one unit either side of basePosition along up, and Vector3.Lerp clamps t
        // to 0..1. Example: with direction 1 and 0.25 s elapsed, the position is basePosition - up
        // + 2·up·0.25 = basePosition - 0.5·up.
        Vector3 dir = this.thisTransform.up;
        this.thisTransform.position = Vector3.Lerp(this.basePosition + dir * -this.idleTargetDirection, this.basePosition + dir * this.idleTargetDirection, t - this.lastIdleTargetPositionTime);
    }

    private void OnAttackLemmyEnter()
    {
    }

    private bool IsLemmyInSight()
    {
        // Linecast is true when anything in the mask lies between this enemy and Lemmy, which
        // counts as out of sight.
        if (Physics.Linecast(this.thisTransform.position, lemmyTransform.position, 257))
        {
            return false;
        }

        return true;
    }

    private float MoveTowardsLemmy(bool isLemmyInSight, float deltaTime)
    {
        Vector3 a = Vector3.zero;
        // Aim is measured from cannonDummy, so the fan leaves the muzzle pointed at Lemmy.
        a = this.cannonDummy.position;

        Vector3 vector = this.lemmyTransform.position - a;
        float magnitude = vector.magnitude;
        // Turns the offset into a unit direction, keeping the distance as the return value.
        vector /= magnitude;

        float current = Vector3.Angle(vector, this.lastDirToLemmy);
        // Larger swings are smoothed harder, up to 0.8. Example: a 10 degree change at deltaTime
        // 0.02 gives 10·0.02·3 = 0.6, so the result is 40% new direction and 60% the previous one.
        float num = Mathf.Clamp(current * deltaTime * 3f, 0f, 0.8f);
        vector = Vector3.Lerp(vector, this.lastDirToLemmy, num);
        vector.Normalize();

        // When Lemmy is in sight, slowdown is off and BatchUpdate eases slowDownFactor back toward
        // 1.
        this.slowDownMovement = !isLemmyInSight;
        this.moveDirection = this.thisTransform.forward;
        this.speedMultiplier = 1f;

        // The camera's up is used as the roll reference, so the enemy stays upright relative to
        // the view.
        Quaternion to = Quaternion.LookRotation(vector, MainCamera.Instance.InputCam.transform.up);
        this.thisTransform.rotation = Quaternion.Lerp(this.thisTransform.rotation, to, deltaTime * this.rotateSpeed);
        this.lastDirToLemmy = vector;

        return magnitude;
    }

    private void AngryLateUpdate(float deltaTime)
    {
        bool lemmyInSight = this.IsLemmyInSight();

        // The out-of-sight timer only counts continuous time without a clear line to Lemmy.
        if (lemmyInSight)
        {
            this.lemmyOutOfSightTime = 0f;
        }
        else
        {
            this.lemmyOutOfSightTime += deltaTime;
        }

        this.MoveTowardsLemmy(true, deltaTime);

        // The cooldown is checked first, so angry switches to shoot once the cooldown has passed,
        // even while Lemmy is out of sight.
        if (Time.time - this.lastShotTime > this.secondsBetweenShots)
        {
            this.ChangeEnemyState(this.shoot);
        }
        else if (this.lemmyOutOfSightTime > 1f)
        {
            this.ChangeEnemyState(this.idle);
        }
    }

    private void OnAttackLemmyExit()
    {
    }

    private void ShootLateUpdate(float deltaTime)
    {
        this.MoveTowardsLemmy(true, deltaTime);
        // Fires only after delayShotSec in this state and once the cooldown has passed. Setting
        // lastShotTime below then blocks a second volley in the same visit.
        if (this.currentState.stateTime > this.delayShotSec && Time.time - this.lastShotTime > this.secondsBetweenShots)
        {
            // Steps i symmetrically around zero. With shotCount 7, i runs -3..3 and fires seven
            // shots at -45, -30, ..., +45 degrees about the enemy's up.
            for (int i = -(this.shotCount / 2); i <= this.shotCount / 2; i++)
            {
                Quaternion rotation = Quaternion.AngleAxis((float)i * this.degreesBetweenShots, this.thisTransform.up);
                Vector3 effectiveDir = rotation * this.thisTransform.forward;

                this.cannon.Fire(this.cannonDummy.position, effectiveDir, false);

                this.lastShotTime = Time.time;
                // Every shot in the volley writes the same value. The state returns to angry
                // stateDelayAfterShotSec after the volley, for example at 1.02 + 0.5 = 1.52.
                this.stateChangeTime = this.currentState.stateTime + this.stateDelayAfterShotSec;
            }
        }

        // The zero guard keeps shoot from leaving before its first volley. stateChangeTime is
        // cleared on entry by ChangeEnemyState.
        if (this.stateChangeTime > 0f && this.currentState.stateTime > this.stateChangeTime)
        {
            this.ChangeEnemyState(this.angry);
        }
    }

    private void OnEnemyDeath()
    {
        // Passes deathAnimationDuration to ChangeState for the exploding state, whose exit
        // callback finishes the enemy.
        this.ChangeState(this.exploding, this.deathAnimationDuration, null);
    }

    private void OnExplodingExit()
    {
        // Particles are spawned at the current pose before the GameObject is destroyed.
        PoolManager.generalPool.Spawn(this.deathParticles, this.thisTransform.position, this.thisTransform.rotation);
        UnityEngine.Object.Destroy(base.gameObject);
    }

    protected override void ChangeEnemyState(FSMState newState)
    {
        base.ChangeEnemyState(newState);

        // Clearing after the base switch stops a value left from an earlier shoot visit from
        // ending the next one early.
        this.stateChangeTime = 0f;
    }

    public override void BatchUpdate()
    {
        base.BatchUpdate();

        if (this.slowDownMovement)
        {
            // Exponential easing at rate 3 per second. Example: from 0 at deltaTime 0.02, the
            // factor reaches 0.06 after one call to this method, and it approaches 1 gradually.
            this.slowDownFactor = Mathf.Lerp(this.slowDownFactor, 0f, Time.deltaTime * 3f);
        }
        else
        {
            this.slowDownFactor = Mathf.Lerp(this.slowDownFactor, 1f, Time.deltaTime * 3f);
        }
        // Translation is the only movement outside idle's direct position writes. It combines
        // heading, speed, multiplier and the eased factor, scaled by frame time.
        this.thisTransform.position += this.moveDirection * this.attackSpeed * this.speedMultiplier * this.slowDownFactor * Time.deltaTime;
    }

    public override void Unity_Serialize()
    {
        // Values are written in a fixed order that Unity_Deserialize reads back in exactly the
        // same order. Each boolean is followed by an Align.
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(base.useRealDeltaTime);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(base.ignoreMaxDeltaTime);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(base.realDeltaTimePauseOnTimestop);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(base.animator);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(base.deathParticles);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.rotateSpeed);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.attackSpeed);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.secondsBetweenShots);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.degreesBetweenShots);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.shotCount);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.delayShotSec);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.stateDelayAfterShotSec);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.cannonDummy);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.deathAnimationDuration);
        // Creates a missing state before its nested serialize, so that call always has an instance
        // to write from.
        if ((global::System.Object)this.idle == (global::System.Object)null)
        {
            this.idle = new global::FSMState();
        }
        this.idle.Unity_Serialize();
        if ((global::System.Object)this.angry == (global::System.Object)null)
        {
            this.angry = new global::FSMState();
        }
        this.angry.Unity_Serialize();
        if ((global::System.Object)this.shoot == (global::System.Object)null)
        {
            this.shoot = new global::FSMState();
        }
        this.shoot.Unity_Serialize();
        if ((global::System.Object)this.exploding == (global::System.Object)null)
        {
            this.exploding = new global::FSMState();
        }
        this.exploding.Unity_Serialize();
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.baseEnemy);
    }

    public override void Unity_Deserialize()
    {
        base.useRealDeltaTime = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        base.ignoreMaxDeltaTime = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        base.realDeltaTimePauseOnTimestop = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        global::UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        base.animator = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Animator;
        base.deathParticles = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.ParticleSystem;
        this.rotateSpeed = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.attackSpeed = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.secondsBetweenShots = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.degreesBetweenShots = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.shotCount = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        this.delayShotSec = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.stateDelayAfterShotSec = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.cannonDummy = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Transform;
        this.deathAnimationDuration = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        // Mirrors the write order, creating any missing state so its nested deserialize has an
        // instance to fill.
        if ((global::System.Object)this.idle == (global::System.Object)null)
        {
            this.idle = new global::FSMState();
        }
        this.idle.Unity_Deserialize();
        if ((global::System.Object)this.angry == (global::System.Object)null)
        {
            this.angry = new global::FSMState();
        }
        this.angry.Unity_Deserialize();
        if ((global::System.Object)this.shoot == (global::System.Object)null)
        {
            this.shoot = new global::FSMState();
        }
        this.shoot.Unity_Deserialize();
        if ((global::System.Object)this.exploding == (global::System.Object)null)
        {
            this.exploding = new global::FSMState();
        }
        this.exploding.Unity_Deserialize();
        this.baseEnemy = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::BaseEnemy;
    }

    public override void Unity_RemapPPtrs()
    {
        // Each non-null object reference is swapped for its replacement instance. The state fields
        // remap their own references through their Unity_RemapPPtrs.
        if ((global::System.Object)this.animator != (global::System.Object)null)
        {
            this.animator = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((global::System.Object)this.animator) as global::UnityEngine.Animator;
        }

        if ((global::System.Object)this.deathParticles != (global::System.Object)null)
        {
            this.deathParticles = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((global::System.Object)this.deathParticles) as global::UnityEngine.ParticleSystem;
        }

        if ((global::System.Object)this.cannonDummy != (global::System.Object)null)
        {
            this.cannonDummy = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((global::System.Object)this.cannonDummy) as global::UnityEngine.Transform;
        }
        if (this.idle != null)
        {
            this.idle.Unity_RemapPPtrs();
        }
        if (this.angry != null)
        {
            this.angry.Unity_RemapPPtrs();
        }
        if (this.shoot != null)
        {
            this.shoot.Unity_RemapPPtrs();
        }
        if (this.exploding != null)
        {
            this.exploding.Unity_RemapPPtrs();
        }
        if ((global::System.Object)this.baseEnemy != (global::System.Object)null)
        {
            this.baseEnemy = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((global::System.Object)this.baseEnemy) as global::BaseEnemy;
        }
    }
}
