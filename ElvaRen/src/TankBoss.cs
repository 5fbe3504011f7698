/*
 * Runs a three-stage tank boss as a state machine built on FSMMecanim. Awake registers each state
 * with its enter, update and exit callbacks, and the boss starts in idle. When Lemmy comes near,
 * the boss jumps and waits for its landing animation. It then sends out a growing shock wave and
 * attacks with either a bullet spiral or a charged beam. Losing an eye mid-attack makes the boss
 * invincible and hurt, decides which attack comes after the next push-back, and, during bullets,
 * moves to the next stage. Every timed state shares the single countdown timeToChangeState and
 * resets it when entered.
 */
using UnityEngine;
using System.Collections.Generic;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Tentacles2Touch;

public class TankBoss : FSMMecanim
{
    #region member fields
    /// <summary>
    /// Used as an index into shootingStages, beamStages and beamMounts, so each of those needs an
    /// entry per stage; it only moves forward when an eye is lost during the bullet attack.
    /// </summary>
    BossStage currentBossStage;

    public Collider TankBossCollider;

    [Range(0f, 1f)]
    public float eyeBendDownAmount = 0.5f;

    public float shootHomingDelay = 5;
    public PointForceField forceField;

    /// <summary>
    /// Largest angle, in degrees, between the boss's forward and the flattened direction to Lemmy
    /// before the bullet attack gives up and jumps.
    /// </summary>
    [Range(0f, 180f)]
    public float shootBulletsMaxLemmyAngle = 90;

    public float shootBulletsMinLemmyDistance = 60f;
    public float shootBulletsPushbackIfCloseAfter = 3f;
    public int pushBackDistance = 300;
    public int pushBackSpeed = 100;
    public int pushBackForce = 25;
    public int pushBackStartDistance = 40;
    public ParticleSystem chargeupEffect;

    public float shootHomingStageDuration = 5;

    public List<ShootingStageSO> shootingStages;
    /// <summary>
    /// Shared countdown in seconds, decremented by IsTimeToChangeState; every timed state's enter
    /// method overwrites it, so values never carry between states.
    /// </summary>
    float timeToChangeState = -1;
    readonly List<BaseCannon> cannons = new List<BaseCannon>();

    public int scoreLifeTime = 5;

    /// <summary>
    /// Bullets fired in the current bullet attack, kept so they can be turned into score pickups
    /// when an eye is lost; cleared when that state exits.
    /// </summary>
    readonly List<BaseBullet> firedShots = new List<BaseBullet>(200);
    public GameObject bulletGunsRoot;
    public BaseCannon homingGun;

    public List<BeamStageSO> beamStages;

#region Beam mounts

    public List<GameObject> BeamMountsStage1 = new List<GameObject>();
    public List<GameObject> BeamMountsStage2 = new List<GameObject>();
    public List<GameObject> BeamMountsStage3 = new List<GameObject>();

    /// <summary>
    /// Per-stage mount lists, filled from the three inspector lists in Awake and indexed by
    /// currentBossStage.
    /// </summary>
    readonly List<GameObject>[] beamMounts = new List<GameObject>[3];

    #endregion

    public Beam beam;
    public ShockWave PushBackObject;
    public GameObject landAfterJumpEffectObject;
    ParticleSystem landAfterJumpEffectInstance;

    #region states

    FSMMecanimState shootBullets;
    FSMMecanimState chargeup;
    FSMMecanimState shootBeam;
    FSMMecanimState shootHoming;
    FSMMecanimState pushBack;
    FSMMecanimState jump;

    FSMMecanimState idle;
    FSMMecanimState hurt;
    FSMMecanimState death;

    #endregion

    #region camera field

    public CamControllerField CameraField;
    public float CameraFieldFadeoutSpeed = 100f;

    #endregion

    readonly List<Beam> beamInstances = new List<Beam>();
    readonly List<ParticleSystem> chargeupInstances = new List<ParticleSystem>();

    public FabricAudioEventTrigger beamProximityRTP;

    BaseEnemy baseEnemy;

    /// <summary>
    /// Seconds Lemmy has stayed continuously closer than shootBulletsMinLemmyDistance; reset to
    /// zero as soon as Lemmy moves away.
    /// </summary>
    float shootBulletsLemmyCloseTime = 0;

    ShootingStageSO activeShootingStage;

    float timeToShoot = -1f;

    #region Enums

    public enum BossStage
    {
        Stage1,
        Stage2,
        Stage3
    }

    public enum LastAttackType
    {
        Beam,
        Bullets
    }

    /// <summary>
    /// Starts as Bullets, so the first push-back leads to the beam; pushback picks bullets only
    /// after an eye is lost during the beam.
    /// </summary>
    LastAttackType lastAttackType = LastAttackType.Bullets;

    BeamStageSO activeBeamStage;

    #endregion

    #endregion

    protected override void Awake()
    {
        // The FSM base has to be set up before any state is added to its list.
        base.Awake();

        shootBullets = AddStateToList("spiral",
            ShootBulletsLateUpdate,
            ShootBulletsEnter,
            ShootBulletsExit
            );

        chargeup = AddStateToList("chargeup", ChargeupUpdate, ChargeupEnter);

        shootBeam = AddStateToList("beam",
            ShootBeamLateUpdate,
            ShootBeamEnter,
            ShootBeamExit
            );
        shootHoming = AddStateToList("homing", ShootHomingUpdate);
        shootHoming.onEnterState = ShootHomingEnter;

        pushBack = AddStateToList("pushback",
            PushBackUpdate,
            PushBackEnter,
            PushbackExit
            );

        jump = AddStateToList("jump", JumpUpdate, JumpEnter);

        idle = AddStateToList("idle",
            IdleUpdate,
            IdleEnter
            );

        hurt = AddStateToList("hurt");
        hurt.OnStateEnded += HurtOnStateEnded;

        death = AddStateToList("death", DeathUpdate, DeathEnter);

        // Every BaseCannon under bulletGunsRoot fires together in each volley, and turning
        // bulletGunsRoot spins them all at once.
        cannons.AddRange(bulletGunsRoot.GetComponentsInChildren<BaseCannon>());
        baseEnemy = GetComponent<BaseEnemy>();

        beamMounts[0] = BeamMountsStage1;
        beamMounts[1] = BeamMountsStage2;
        beamMounts[2] = BeamMountsStage3;

        // The shock wave and the effects below are parented to the boss's parent, not the boss, so
        // they keep their own orientation while FaceLemmy turns the boss.
        pushBackInstance = Instantiate(PushBackObject) as ShockWave;
        pushBackInstance.transform.parent = transform.parent;
        pushBackInstance.transform.localRotation = Quaternion.identity;
        pushBackInstance.transform.rotation = transform.parent.rotation;

        landAfterJumpEffectInstance = (Instantiate(landAfterJumpEffectObject) as GameObject).GetComponentInChildren<ParticleSystem>();
        // The particle system sits on a child of the spawned object, so its parent (the spawned
        // root) is reparented and later moved.
        landAfterJumpEffectInstance.transform.parent.parent = transform.parent;

        // Pools one chargeup effect and one beam per mount of the largest stage; for example,
        // stages with 2, 4 and 3 mounts give 4 of each, and stage 1 uses the first 2.
        var maxBeamMounts = 0;
        foreach (var list in beamMounts) {
            maxBeamMounts = Mathf.Max (maxBeamMounts, list.Count);
        }

        for (var i = 0; i < maxBeamMounts; i++) {
            var chargeupInstance = Instantiate (chargeupEffect) as ParticleSystem;
            chargeupInstances.Add (chargeupInstance);
            chargeupInstance.transform.parent = transform.parent;
            var beamInstance = Instantiate(beam) as Beam;
            beamInstances.Add (beamInstance);
            beamInstance.transform.parent = transform.parent;
        }

        forceField.enabled = false;
        // Called last because entering idle uses baseEnemy and later states use the pooled
        // instances created above.
        StartBoss();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (animator!=null)
        { 
            // Blends animator layer 1 by eyeBendDownAmount; skipped while no animator has been
            // assigned.
            animator.SetLayerWeight(1, eyeBendDownAmount);
        }
    }

    #region Notifications

    /// <summary>
    /// How the reaction works depends on the attack in progress: during bullets it converts shots
    /// and advances the stage, during the beam it only records the attack type, and in other states
    /// no transition happens. In all cases the boss becomes invincible until idle is entered or
    /// push-back exits, and the eye's mesh is hidden.
    /// </summary>
    void OnEyeContainerEyeLoss(EnemyEyeContainer container)
    {
        if (currentState == shootBullets)
        {
            ShootBulletsOnEyeLoss();
        }
        else if (currentState == shootBeam)
        {
            ShootBeamOnEyeLoss();
        }
        baseEnemy.SetInvincible(true);
        container.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
        var wisp = container.GetComponentInChildren<ParticleSystem>();
        if(wisp)
        {
            wisp.Play();
        }
    }

    void OnEnemyDeath()
    {
        ChangeState(death);
    }
    #endregion

    #region idle

    void IdleEnter()
    {
        baseEnemy.SetInvincible(false);
    }

    void IdleUpdate(float deltaTime)
    {
        FaceLemmy(deltaTime, 450f);
        float lemmyQDist = (Lemmy.Transform.position - transform.position).sqrMagnitude;
        // The squared distance is compared against 150 squared so the square root can be skipped;
        // when Lemmy is within 150 units the boss jumps.
        if (lemmyQDist < 150f.Squared())
        {
            ChangeState(jump);
        }
    }

    #endregion

    #region hurt

    void HurtOnStateEnded()
    {
        ChangeState(jump);
    }

    #endregion

    #region shootBullets

    void ShootBulletsEnter()
    {
        // The integer value of the stage selects its ShootingStageSO, so Stage1 uses element 0.
        activeShootingStage = shootingStages[(int)currentBossStage];
        timeToChangeState = activeShootingStage.duration;
        // The first volley waits one full interval; at a rateOfFire of 4 that is 0.25 seconds.
        timeToShoot = 1f / activeShootingStage.rateOfFire;
        shootBulletsLemmyCloseTime = 0;
    }

    void ShootBulletsLateUpdate(float deltaTime)
    {
        // Runs from 0 to 1 as the countdown drains; with a duration of 10 and 7.5 seconds left it
        // is 0.25, which is then fed to the rotation and pattern curves.
        float stageProgress = 1f - timeToChangeState/activeShootingStage.duration;

        bulletGunsRoot.transform.localRotation = Quaternion.AngleAxis(activeShootingStage.rotationCurve.Evaluate(stageProgress)*activeShootingStage.rotationScale, Vector3.up);

        Vector3 toLemmy = Lemmy.Transform.position - transform.position;
        // Flattened so that height differences change neither the distance checks nor the angle
        // check.
        toLemmy.y = 0;

        var lemmyDistance = toLemmy.magnitude;
        toLemmy /= lemmyDistance;

        timeToShoot -= deltaTime;
        if (timeToShoot < 0
            && shootBulletsMinLemmyDistance < lemmyDistance
            )
        {
            // The pattern curve gates each volley, but the interval below is reset either way, so
            // a gap in the pattern still uses up its shot slots.
            if (activeShootingStage.shootingPattern.Evaluate(stageProgress) > 0.1f)
            {
                foreach (var cannon in cannons)
                {
                    var bullet = cannon.Fire(activeShootingStage.bulletSpeed);
                    bullet.lifetime = activeShootingStage.bulletLifetime;
                    firedShots.Add(bullet);
                }
            }
            timeToShoot = 1f / activeShootingStage.rateOfFire;
        }

        // Lemmy has to stay inside the minimum distance longer than
        // shootBulletsPushbackIfCloseAfter seconds before the boss jumps; a single frame outside
        // resets the count.
        if (lemmyDistance < shootBulletsMinLemmyDistance)
        {
            shootBulletsLemmyCloseTime += deltaTime;
            if (shootBulletsLemmyCloseTime > shootBulletsPushbackIfCloseAfter)
            {
                ChangeState(jump);
            }
        }
        else
        {
            shootBulletsLemmyCloseTime = 0;
        }

        // When the duration runs out the countdown restarts and the bullet state continues, so the
        // rotation and pattern curves repeat in cycles; the state ends only by jumping or by an
        // eye loss.
        if (IsTimeToChangeState(deltaTime))
        {
            timeToChangeState = activeShootingStage.duration;
        }

        float lemmyAngle = Vector3.Angle(toLemmy, transform.forward);
        if (lemmyAngle > shootBulletsMaxLemmyAngle)
        {
            ChangeState(jump);
        }
    }

    void ShootBulletsOnEyeLoss()
    {
        lastAttackType = LastAttackType.Bullets;
        currentBossStage += 1;
        // Runs while firedShots still holds this attack's bullets, because ShootBulletsExit clears
        // the list.
        ConvertBulletsToPickups();
        ChangeState(hurt);
    }

    void ShootBulletsExit()
    {
        // Resets the spin applied by the rotation curve so the next bullet attack starts from the
        // rest orientation.
        bulletGunsRoot.transform.localRotation = Quaternion.identity;
        firedShots.Clear();
    }

    #endregion

    #region chargeup
    void ChargeupEnter()
    {
        // The chargeup always lasts a fixed two seconds before the beam fires, no matter which
        // stage is active.
        timeToChangeState = 2;

        var mounts = beamMounts[(int)currentBossStage];
        for (var i = 0; i < mounts.Count; i++) {
            // Pooled effects are moved onto this stage's mounts; indices past mounts.Count stay
            // where they were and are not played.
            var chargeupInstance = chargeupInstances[i];
            chargeupInstance.transform.parent = mounts[i].transform;
            chargeupInstance.transform.localPosition = Vector3.zero;
            chargeupInstance.transform.localRotation = Quaternion.LookRotation(Vector3.forward);
            chargeupInstance.transform.localScale = Vector3.one;
            chargeupInstance.Play();
        }
    }

    void ChargeupUpdate(float deltaTime)
    {
        if (IsTimeToChangeState(deltaTime))
        {
            ChangeState(shootBeam);
        }
    }
    #endregion

    #region shootBeam

    void ShootBeamEnter()
    {
        activeBeamStage = beamStages[(int)currentBossStage];
        timeToChangeState = activeBeamStage.duration;
        var mounts = beamMounts[(int) currentBossStage];
        for (var i = 0; i < mounts.Count; i++) {
            var beamInstance = beamInstances[i];
            beamInstance.transform.parent = mounts[i].transform;
            beamInstance.transform.localPosition = Vector3.zero;
            beamInstance.transform.localRotation = Quaternion.LookRotation(Vector3.forward);
            beamInstance.transform.localScale = Vector3.one;
            beamInstance.Fire();
        }
    }

    void ShootBeamLateUpdate(float deltaTime)
    {
        float stageProgress = 1f - timeToChangeState/activeBeamStage.duration;
        // The curve value is clamped to 0..1 and scaled, giving a turn speed in degrees per second
        // that changes over the length of the beam.
        FaceLemmy(deltaTime, Mathf.Clamp01(activeBeamStage.rotationCurve.Evaluate(stageProgress)) * activeBeamStage.rotationSpeedScale);

        if (IsTimeToChangeState(deltaTime))
        {
            // Finishing a beam normally keeps lastAttackType at Bullets, so after the next
            // push-back the boss charges the beam again.
            lastAttackType = LastAttackType.Bullets;
            ChangeState(jump);
        }

        if (beamProximityRTP != null) {
            beamProximityRTP.PostRTP(stageProgress, gameObject);
        }
    }

    void ShootBeamOnEyeLoss()
    {
        lastAttackType = LastAttackType.Beam;
        ChangeState(hurt);
    }

    void ShootBeamExit()
    {
        // Stops every pooled beam, not only the ones fired on this stage's mounts.
        foreach (var beamInstance in beamInstances) {
            beamInstance.Stop();
        }
    }

    #endregion

    #region shootHoming

    void ShootHomingEnter()
    {
        timeToChangeState = shootHomingStageDuration;
    }

    void ShootHomingUpdate(float deltaTime)
    {
        FaceLemmy(deltaTime, 200f);
        // Fires when timeToShoot has gone below zero and then sets it to shootHomingDelay.
        if (timeToShoot < 0)
        {
            homingGun.Fire(homingGun.transform.position, homingGun.transform.forward, false);
            timeToShoot = shootHomingDelay;
        }
        if (IsTimeToChangeState(deltaTime))
        {
        }
    }

    #endregion

    #region pushBack
    ShockWave pushBackInstance;
    float currentPushbackDistance;
    int pushbackHash;

    void PushBackEnter()
    {
        pushBackInstance.transform.position = transform.position;
        // The wave lasts distance over speed seconds; with the defaults, 300 / 100 gives 3
        // seconds.
        timeToChangeState = (float)pushBackDistance / (float)pushBackSpeed;
        pushBackInstance.Fire(pushBackSpeed, pushBackDistance, pushBackStartDistance);

        // The force field radius follows the wave front, starting at pushBackStartDistance and
        // growing at pushBackSpeed, so with the defaults it is 140 after one second.
        currentPushbackDistance = pushBackStartDistance;
        forceField.radius = 1f;
        forceField.enabled = true;
    }

    void PushBackUpdate(float deltaTime)
    {
        currentPushbackDistance += deltaTime * pushBackSpeed;
        forceField.radius = currentPushbackDistance;
        Vector3 vecToLemmy = Lemmy.Instance.transform.position - transform.position;
        float qdistToLemmy = vecToLemmy.sqrMagnitude;

        // The message goes out every frame that Lemmy is inside the wave front.
        if (qdistToLemmy < currentPushbackDistance.Squared())
        {
            MessageSystem.Send<ReleaseAllTentacles>(new ReleaseAllTentacles(), null);
        }

        FaceLemmy(deltaTime, 180f);

        if (IsTimeToChangeState(deltaTime))
        {
            // An eye lost during the beam switches to bullets; otherwise the chargeup and beam
            // come next.
            if (lastAttackType == LastAttackType.Beam)
            {
                ChangeState(shootBullets);
            }
            else
            {
                ChangeState(chargeup);
            }
        }
    }

    void PushbackExit()
    {
        forceField.radius = 1f;
        forceField.enabled = false;
        // Makes the boss vulnerable again after an eye loss, since hurt always leads here through
        // jump.
        baseEnemy.SetInvincible(false);
    }

    #endregion

    #region jump

    void JumpEnter()
    {
        // Hash of the animator's land state; JumpUpdate moves to push-back once base layer 0
        // reaches that state.
        pushbackHash = Animator.StringToHash("Base Layer.land");
        // The landing effect's root is placed at the boss when the jump starts and is played from
        // there.
        landAfterJumpEffectInstance.transform.parent.position = transform.position;
        landAfterJumpEffectInstance.transform.parent.localRotation = Quaternion.identity;
        landAfterJumpEffectInstance.Play();
    }

    void JumpUpdate(float deltaTime)
    {
        FaceLemmy(deltaTime, 450f);
        if (animator.GetCurrentAnimatorStateInfo(0).nameHash == pushbackHash)
        {
            ChangeState(pushBack);
        }
    }


    #endregion

    #region death

    #region state

    void DeathEnter()
    {
        // Turning off the collider stops any further hits on the boss once it has died.
        TankBossCollider.enabled = false;
    }
    void DeathUpdate(float deltaTime)
    {
        if (CameraField.weight > 0)
        {
            // Fades the camera field out linearly and clamps it at zero; at the default speed of
            // 100, a weight of 50 reaches zero in half a second.
            CameraField.weight -= deltaTime * CameraFieldFadeoutSpeed;
            if (CameraField.weight<0)
            {
                CameraField.weight = 0;
            }
        }
    }

    #endregion

    #endregion

    #region helpers

    bool IsTimeToChangeState(float deltaTime)
    {
        // Subtracts the frame time from the shared countdown, so it should be called once per
        // frame by the active timed state.
        timeToChangeState -= deltaTime;
        return timeToChangeState < 0;
    }

    public Vector3 toLemmey;
    void FaceLemmy(float deltaTime, float rotationSpeed)
    {
        toLemmey = Lemmy.Transform.position - transform.position;
        // The direction is converted into the parent's space and flattened, because the result is
        // applied to localRotation; this turns the boss only about its parent's up axis.
        toLemmey = transform.parent.InverseTransformDirection(toLemmey);
        toLemmey.y = 0;

        Quaternion toLemmyRotation = Quaternion.LookRotation(toLemmey, Vector3.up);
        // Turns by at most rotationSpeed times deltaTime degrees per frame; at 450 and 0.02
        // seconds that is 9 degrees.
        Quaternion newRotation = Quaternion.RotateTowards(transform.localRotation, toLemmyRotation, deltaTime * rotationSpeed);

        transform.localRotation = newRotation;
    }

    void ConvertBulletsToPickups()
    {
        foreach (var bullet in firedShots)
        {
            // Only bullets still in flight are replaced by a score pickup at their position, which
            // lives for scoreLifeTime.
            if(bullet.isFlying)
            {
                PickupSpawningHandler.SpawnPopInSectionScorePickup(bullet.transform.position, transform.parent.rotation, scoreLifeTime);
                bullet.Despawn();
            }
        }
    }

    void StartBoss()
    {
        lastAttackType = LastAttackType.Bullets;
        currentBossStage = BossStage.Stage1;
        ChangeState(idle);
    }


    #endregion    
}
