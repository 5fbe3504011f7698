/*
 * Drives a sniper enemy through three states (seeking, charging, shoot) that aim a gun at the
 * Lemmy instance, draw a laser and two targeting lines with line renderers, and fire a travelling
 * pulse that either damages the target or spawns particles on cover. Start registers the states
 * with late-update callbacks and a timed event, caches Lemmy's transform, then enters seeking.
 * Each state's update reads and writes shared fields (shootTimer, lerpTo, hasDuckedIntoCover,
 * lastLemmyPosition), so the values one state leaves behind shape the next. A static list, filled
 * by the charging state's timed event, awards an achievement once five snipers are in it. The
 * remaining members write and read the serialized fields in a fixed order, remap object
 * references, and expose static accessors and invoke wrappers that resolve an instance from a
 * handle.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;

public class Sniper : FSMMecanim, IUnitySerializable {
    /// <summary>
    /// Layer mask passed to every Linecast and Raycast in this class; only colliders on its layers
    /// block the sight line or stop the laser.
    /// </summary>
    const int LaserHitLayerMask = 257;

    public Transform gun;
    /// <summary>
    /// Seconds spent charging. Seeking zeroes it every frame, and ShootEnter and regaining sight
    /// after cover also zero it. Charging divides it by timeToShoot to drive the animator and the
    /// targeters, and switches to shoot when it reaches timeToShoot.
    /// </summary>
    float shootTimer;
    public float aimSpeed = 15f;
    public float timeToShoot = 2f;
    Transform lemmyTransform;
    /// <summary>
    /// Point the laser aims at when it is not tracking Lemmy directly. It is set to the blocking
    /// hit point on the first frame sight is lost, to Lemmy's position on each visible charging
    /// frame, and during shoot while the pulse is in flight and Lemmy is not behind cover.
    /// </summary>
    Vector3 lastLemmyPosition;
    /// <summary>
    /// Normal of the surface that blocked sight; ShootUpdate uses it to orient the wall-hit
    /// particles.
    /// </summary>
    Vector3 lastLemmyCoverNormal;
    /// <summary>
    /// True from the first charging frame the linecast is blocked until sight returns. In shoot it
    /// both freezes lastLemmyPosition and chooses particles over damage.
    /// </summary>
    bool hasDuckedIntoCover;
    public float maxShootDistance = 150f;
    public ParticleSystem HitWallParticles;
    public FabricAudioEventTrigger OnChargingBegin;
    public FabricAudioEventTrigger OnLostTarget;
    public FabricAudioEventTrigger OnShootLaser;
    public FabricAudioEventTrigger LaserDistanceRTP;
    /// <summary>
    /// Shared by every sniper. ChargingOneSecond adds entries; ChargingExit and OnDisable remove
    /// them, so the count reflects snipers currently charging.
    /// </summary>
    public static List<Sniper> ChargingSnipers = new List<Sniper>();
    /// <summary>
    /// Aim-blend timer. Charging counts it up from 0, seeking counts it down from
    /// LerpToSeekingTime, and both use lerpTo / LerpToSeekingTime as the blend fraction.
    /// </summary>
    float lerpTo;
    public float LerpToSeekingTime = 0.3f;
    public LineRenderer MainLaser;
    public LineRenderer LeftTargeter;
    public LineRenderer RightTargeter;
    public LineRenderer Pulse;
    /// <summary>
    /// x is the length of the near beam segment; x + y is subtracted from the full beam length to
    /// place where the far segment starts (see UpdateLaser).
    /// </summary>
    public Vector2 MainLaserEndLengths;
    /// <summary>
    /// Sampled at shootTimer / timeToShoot; its output is the fraction by which the targeters have
    /// closed in on the beam.
    /// </summary>
    public AnimationCurve TargeterMoveCurve;
    /// <summary>
    /// Sideways offset of each targeter's far end when the curve returns 0.
    /// </summary>
    public float TargetersStartDistance = 2f;
    /// <summary>
    /// Units per second the pulse advances along the beam.
    /// </summary>
    public float ShotSpeed;
    /// <summary>
    /// Length of the pulse segment; its front is shotDistance + ShotLength.
    /// </summary>
    public float ShotLength;
    FSMMecanimState seeking;
    FSMMecanimState charging;
    FSMMecanimState shoot;
    int shootTimeHash;
    public AchievementReference CenterOfAttentionAchievement;

    public Sniper() {
    }

    /// <summary>
    /// Every sight test, raycast and laser length measures from the MainLaser's transform.
    /// IsLemmyInRange and DamageLemmy use the sniper root instead.
    /// </summary>
    public Transform ShootFromTransform {
        get {
            return MainLaser.transform;
        }
    }

    /// <summary>
    /// States must exist before ChangeState(seeking), and lemmyTransform must be cached before the
    /// first seeking update reads it, so Lemmy.Instance has to be available when Start runs.
    /// </summary>
    protected override void Start() {
        seeking = AddStateToList("seeking", null, SeakingEnter);
        seeking.onLateUpdateState = SeakingUpdate;
        charging = AddStateToList("charging", null, ChargingEnter, ChargingExit);
        charging.onLateUpdateState = ChargingUpdate;
        shoot = AddStateToList("shoot", null, ShootEnter, ShootExit);
        shoot.onLateUpdateState = ShootUpdate;
        // ChargingOneSecond is attached to the charging state with 0.7 as its time, so it does not
        // run as soon as charging begins.
        charging.AddTimedEvent(ChargingOneSecond, 0.7f);
        lemmyTransform = Lemmy.Instance.transform;
        shootTimeHash = Animator.StringToHash("shootTime");
        ChangeState(seeking);
    }

    /// <summary>
    /// Posts the same lost-target audio event as leaving a charge, so the sniper's charge sound
    /// state is closed when it dies.
    /// </summary>
    void OnEnemyDeath() {
        OnLostTarget.PostEvent(this.gameObject);
    }

    /// <summary>
    /// Also posts lost-target after the base teardown, so a sniper destroyed mid-charge does not
    /// leave its charge event open.
    /// </summary>
    protected override void OnDestroy() {
        base.OnDestroy();
        OnLostTarget.PostEvent(this.gameObject);
    }

    void SeakingEnter() {
        OnLostTarget.PostEvent(this.gameObject);
    }

    /// <summary>
    /// Posts the horizontal miss distance as an audio parameter. With both positions flattened to y
    /// = 0, the cross product of the unit forward with the offset has magnitude
    /// |offset|·sin(angle). For example, with forward (0,0,1) and Lemmy at offset (10,0,10), the
    /// cross product is (0,10,0), giving 10.
    /// </summary>
    void SeakingUpdate(float deltaTime) {
        Ray laserRay = new Ray(new Vector3(ShootFromTransform.position.x, 0, ShootFromTransform.position.z), ShootFromTransform.forward);
        Vector3 targetVector = new Vector3(lemmyTransform.position.x, 0, lemmyTransform.position.z) - laserRay.origin;
        float dist = Vector3.Cross(laserRay.direction, targetVector).magnitude;
        LaserDistanceRTP.PostRTP(dist, this.transform.gameObject);
        // Only nonzero after charging lost range, which sets lerpTo to LerpToSeekingTime. The
        // fraction then falls from 1, so the first frame faces Lemmy fully and later frames pull
        // the gun less. With 0.3 s and 0.15 s elapsed, the fraction is 0.5.
        if (lerpTo > 0) {
            AimLerp(lerpTo / LerpToSeekingTime);
            lerpTo -= Time.deltaTime;
        }
        RaycastHit hit;
        // When this succeeds the linecast hit nothing, so hit is the default value and its
        // distance is zero.
        if (CanSeeLemmy(out hit)) {
            ChangeState(charging);
        }
        else {
            // Not visible, so the laser runs along the gun's forward until it meets the mask; a
            // miss gives a 2500-unit beam.
            if (!Physics.Raycast(ShootFromTransform.position, ShootFromTransform.forward, out hit, 2500f, LaserHitLayerMask)) {
                hit.distance = 2500f;
            }
        }
        MainLaser.gameObject.SetActive(true);
        UpdateLaser(hit.distance);
        // Zeroed every seeking frame so any charge starts its timer from zero.
        shootTimer = 0f;
    }

    /// <summary>
    /// lerpTo starts at 0 so the charge eases the gun onto Lemmy instead of snapping.
    /// </summary>
    void ChargingEnter() {
        OnChargingBegin.PostEvent(this.gameObject);
        hasDuckedIntoCover = false;
        LeftTargeter.gameObject.SetActive(true);
        RightTargeter.gameObject.SetActive(true);
        lerpTo = 0f;
    }

    /// <summary>
    /// Runs once per sniper as it is added. The check uses &gt;= 5, so the fifth and every later
    /// addition while five or more are listed call AwardAchievement.
    /// </summary>
    void ChargingOneSecond() {
        ChargingSnipers.Add(this);
        if (ChargingSnipers.Count >= 5) {
            CenterOfAttentionAchievement.AwardAchievement();
        }
    }

    void ChargingUpdate(float deltaTime) {
        // The blend fraction rises from 0 to 1 over LerpToSeekingTime; with 0.3 s and 0.15 s
        // elapsed it is 0.5.
        if (lerpTo < LerpToSeekingTime) {
            AimLerp(lerpTo / LerpToSeekingTime);
            lerpTo += Time.deltaTime;
        }
        // ChangeState does not return, so this update returns itself right after the switch.
        if (!IsLemmyInRange()) {
            // lerpTo is set after the switch so seeking's countdown starts at a fraction of 1.
            ChangeState(seeking);
            OnLostTarget.PostEvent(this.gameObject);
            lerpTo = LerpToSeekingTime;
            return;
        }
        RaycastHit hit;
        float distance;
        // Range was checked just above, so a false result here means the linecast hit something,
        // and hit holds that blocking surface.
        if (!CanSeeLemmy(out hit)) {
            // Only the first blocked frame is recorded, so the laser stays on the spot where sight
            // was lost instead of following Lemmy behind cover.
            if (!hasDuckedIntoCover) {
                hasDuckedIntoCover = true;
                lastLemmyPosition = hit.point;
                lastLemmyCoverNormal = hit.normal;
            }
            AimImmediateAtLastLemmyPosition();
            distance = Vector3.Distance(lastLemmyPosition, ShootFromTransform.position);
            UpdateLaser(distance);
        }
        else {
            // Regaining sight after cover restarts the charge: the audio events are re-posted and
            // both the shoot timer and the aim blend are zeroed.
            if (hasDuckedIntoCover) {
                lerpTo = 0f;
                OnLostTarget.PostEvent(this.gameObject);
                OnChargingBegin.PostEvent(this.gameObject);
                shootTimer = 0f;
            }
            hasDuckedIntoCover = false;
            distance = (lemmyTransform.position - ShootFromTransform.position).magnitude;
            // While lerpTo is below LerpToSeekingTime the gun eases toward Lemmy; afterwards it
            // locks on with LookAt every frame.
            if (lerpTo < LerpToSeekingTime) {
                AimLerp(lerpTo);
            }
            else {
                AimImmediate();
            }
            UpdateLaser(distance);
            // Kept current so that shoot, and a later loss of sight, start from the last visible
            // position.
            lastLemmyPosition = lemmyTransform.position;
        }
        // Normalized charge progress. With timeToShoot 2 and shootTimer 0.5, the animator receives
        // 0.25 and the curve is sampled at 0.25.
        animator.SetFloat(shootTimeHash, shootTimer / timeToShoot);
        UpdateTargeters(distance, TargeterMoveCurve.Evaluate(shootTimer / timeToShoot));
        // The timer keeps running while Lemmy is behind cover, so hiding does not stop the shot;
        // it then lands on lastLemmyPosition.
        shootTimer += Time.deltaTime;
        if (shootTimer >= timeToShoot) {
            ChangeState(shoot);
        }
    }

    void ChargingExit() {
        // Guarded because ChargingOneSecond may not have run if charging ended first.
        if (ChargingSnipers.Contains(this)) {
            ChargingSnipers.Remove(this);
        }
        LeftTargeter.gameObject.SetActive(false);
        RightTargeter.gameObject.SetActive(false);
    }

    protected override void OnDisable() {
        base.OnDisable();
        // Removes a disabled sniper from the shared count even if it was disabled mid-charge
        // without ChargingExit.
        if (ChargingSnipers.Contains(this)) {
            ChargingSnipers.Remove(this);
        }
    }

    /// <summary>
    /// How far the rear of the pulse has travelled along the beam's z axis since ShootEnter.
    /// </summary>
    float shotDistance;
    /// <summary>
    /// Full-path hash of the animator's base-layer state that shares the FSM seeking state's name.
    /// </summary>
    int seekingHash;

    void ShootEnter() {
        shotDistance = 0f;
        // The hash is built from the FSM state's name, so the animator's base layer must contain a
        // state with exactly that name for shoot to end.
        seekingHash = Animator.StringToHash("Base Layer." + seeking.name);
        Pulse.gameObject.SetActive(true);
        shootTimer = 0f;
        OnShootLaser.PostEvent(this.gameObject);
    }

    /// <summary>
    /// Ends shoot when the animator's base layer reaches the seeking state. Until then it draws the
    /// laser toward lastLemmyPosition, advances the pulse, and resolves the hit once when the pulse
    /// front passes the target distance.
    /// </summary>
    void ShootUpdate(float deltaTime) {
        AnimatorStateInfo asi = animator.GetCurrentAnimatorStateInfo(0);
        if (asi.nameHash == seekingHash) {
            ChangeState(seeking);
            lerpTo = 0f;
        }
        // Lemmy is tracked only while the pulse is in flight and not blocked by cover; after
        // impact the aim point stays fixed.
        if (!hasDuckedIntoCover && Pulse.gameObject.activeSelf) {
            lastLemmyPosition = lemmyTransform.position;
        }
        float distance = Vector3.Distance(lastLemmyPosition, ShootFromTransform.position);
        if (MainLaser.gameObject.activeSelf) {
            AimImmediateAtLastLemmyPosition();
            UpdateLaser(distance);
        }
        if (Pulse.gameObject.activeSelf) {
            // Example: with ShotSpeed 100, ShotLength 5 and a 50-unit distance, the front passes
            // 50 once shotDistance exceeds 45, about 0.45 s in.
            shotDistance += Time.deltaTime * ShotSpeed;
            Pulse.SetPosition(0, new Vector3(0, 0, shotDistance));
            Pulse.SetPosition(1, new Vector3(0, 0, (shotDistance + ShotLength)));
            if ((shotDistance + ShotLength) > distance) {
                // Hiding both renderers makes this block run once per shot. ShootEnter reactivates
                // only the pulse, and seeking turns the laser back on.
                Pulse.gameObject.SetActive(false);
                MainLaser.gameObject.SetActive(false);
                if (!hasDuckedIntoCover) {
                    DamageLemmy();
                }
                else {
                    if (HitWallParticles != null) {
                        // Spawned at the cover point, facing along the blocking surface's normal.
                        PoolManager.generalPool.Spawn(HitWallParticles, lastLemmyPosition, Quaternion.LookRotation(lastLemmyCoverNormal));
                    }
                }
            }
        }
    }

    void ShootExit() {
        Pulse.gameObject.SetActive(false);
    }

    /// <summary>
    /// The linecast runs first so that, when sight is blocked, hit carries the blocking point and
    /// normal for ChargingUpdate. Returns false if blocked or out of range.
    /// </summary>
    bool CanSeeLemmy(out RaycastHit hit) {
        if (Physics.Linecast(ShootFromTransform.position, lemmyTransform.position, out hit, LaserHitLayerMask)) {
            return false;
        }
        if (!IsLemmyInRange()) {
            return false;
        }
        return true;
    }

    bool IsLemmyInRange() {
        // Measured from the sniper root, not the muzzle. It compares squared values, and a
        // distance exactly at the limit still counts as in range.
        float distance = (lemmyTransform.position - this.transform.position).sqrMagnitude;
        if (distance > maxShootDistance.Squared()) {
            return false;
        }
        return true;
    }

    void AimImmediate() {
        gun.LookAt(lemmyTransform);
    }

    void AimImmediateAtLastLemmyPosition() {
        gun.LookAt(lastLemmyPosition);
    }

    /// <summary>
    /// Uses LookAt to find the rotation that faces Lemmy, then replaces it with a blend from the
    /// prior rotation. Quaternion.Lerp clamps the fraction, so 0 leaves the gun as it was and 1
    /// faces Lemmy fully.
    /// </summary>
    void AimLerp(float percent) {
        Quaternion start = gun.transform.rotation;
        gun.LookAt(lemmyTransform);
        Quaternion end = gun.transform.rotation;
        gun.transform.rotation = Quaternion.Lerp(start, end, percent);
    }

    void DamageLemmy() {
        // Push direction runs from the sniper root to Lemmy, normalized, with an amount of 1 and a
        // push of 100.
        DamageData damageData = new DamageData(this.gameObject, (this.lemmyTransform.position - this.transform.position).normalized, 1f);
        damageData.push = 100f;
        BaseDamager.DamageFromTo(this.gameObject, lemmyTransform.gameObject, damageData);
    }

    /// <summary>
    /// Sets the beam's points 1 to 3 along z; point 0 is left as it is. Example: x = 1, y = 2,
    /// length 20 gives 1, 17, 20. A length of 3 gives 1, 1.1, 3, because point 2 never sits closer
    /// than x + 0.1.
    /// </summary>
    void UpdateLaser(float laserBeamLength) {
        float lengthOfEndsOfBeam = (MainLaserEndLengths.x + MainLaserEndLengths.y);
        MainLaser.SetPosition(1, new Vector3(0, 0, MainLaserEndLengths.x));
        MainLaser.SetPosition(2, new Vector3(0, 0, Mathf.Max((MainLaserEndLengths.x + 0.1f), (laserBeamLength - lengthOfEndsOfBeam))));
        MainLaser.SetPosition(3, new Vector3(0, 0, laserBeamLength));
    }

    /// <summary>
    /// Each targeter's far end sits at the beam's length and slides toward the centre line as the
    /// fraction grows. With fraction 0.25 and start distance 2, the ends are at x = -1.5 and +1.5;
    /// at 1 both reach 0.
    /// </summary>
    void UpdateTargeters(float laserBeamLength, float percentToTarget) {
        float reversePercentToTarget = (1f - percentToTarget);
        LeftTargeter.SetPosition(1, new Vector3((reversePercentToTarget * -TargetersStartDistance), 0, laserBeamLength));
        RightTargeter.SetPosition(1, new Vector3((reversePercentToTarget * TargetersStartDistance), 0, laserBeamLength));
    }

    /// <summary>
    /// Write order must match Unity_Deserialize exactly, including the Align calls after booleans
    /// and after the Vector2. Null audio triggers are replaced before writing so their nested data
    /// is always present. Runtime fields such as shootTimer and lerpTo are not written.
    /// </summary>
    public override void Unity_Serialize() {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.useRealDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.ignoreMaxDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.realDeltaTimePauseOnTimestop);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.animator);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.aimSpeed);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.timeToShoot);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.maxShootDistance);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.gun);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.LerpToSeekingTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.HitWallParticles);
        if (OnChargingBegin == null) {
            OnChargingBegin = new FabricAudioEventTrigger(null);
        }
        this.OnChargingBegin.Unity_Serialize();
        if (OnLostTarget == null) {
            OnLostTarget = new FabricAudioEventTrigger(null);
        }
        this.OnLostTarget.Unity_Serialize();
        if (OnShootLaser == null) {
            OnShootLaser = new FabricAudioEventTrigger(null);
        }
        this.OnShootLaser.Unity_Serialize();
        if (LaserDistanceRTP == null) {
            LaserDistanceRTP = new FabricAudioEventTrigger(null);
        }
        this.LaserDistanceRTP.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.MainLaser);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.LeftTargeter);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.RightTargeter);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.Pulse);
        // The Vector2 writes its own components; the following Align keeps the stream in step with
        // the reader.
        this.MainLaserEndLengths.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve(this.TargeterMoveCurve);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.TargetersStartDistance);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.ShotSpeed);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.ShotLength);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.CenterOfAttentionAchievement);
    }

    /// <summary>
    /// Reads fields in the same order Unity_Serialize writes them. The audio triggers are created
    /// first when null so they can read their nested data.
    /// </summary>
    public override void Unity_Deserialize() {
        this.useRealDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        this.ignoreMaxDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        this.realDeltaTimePauseOnTimestop = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        this.animator = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Animator;
        this.aimSpeed = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.timeToShoot = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.maxShootDistance = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.gun = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Transform;
        this.LerpToSeekingTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.HitWallParticles = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.ParticleSystem;
        if (OnChargingBegin == null) {
            OnChargingBegin = new FabricAudioEventTrigger(null);
        }
        this.OnChargingBegin.Unity_Deserialize();
        if (OnLostTarget == null) {
            OnLostTarget = new FabricAudioEventTrigger(null);
        }
        this.OnLostTarget.Unity_Deserialize();
        if (OnShootLaser == null) {
            OnShootLaser = new FabricAudioEventTrigger(null);
        }
        this.OnShootLaser.Unity_Deserialize();
        if (LaserDistanceRTP == null) {
            LaserDistanceRTP = new FabricAudioEventTrigger(null);
        }
        this.LaserDistanceRTP.Unity_Deserialize();
        this.MainLaser = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.LineRenderer;
        this.LeftTargeter = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.LineRenderer;
        this.RightTargeter = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.LineRenderer;
        this.Pulse = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.LineRenderer;
        this.MainLaserEndLengths.Unity_Deserialize();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        this.TargeterMoveCurve = UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as UnityEngine.AnimationCurve;
        this.TargetersStartDistance = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.ShotSpeed = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.ShotLength = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        this.CenterOfAttentionAchievement = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AchievementReference;
    }

    public override void Unity_RemapPPtrs() {
        // The cast to object makes this a plain reference test, bypassing UnityEngine.Object's
        // overloaded ==, which treats destroyed objects as null.
        if (((object)(animator)) != null) {
            this.animator = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.animator) as UnityEngine.Animator;
        }
        if (((object)(gun)) != null) {
            this.gun = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.gun) as UnityEngine.Transform;
        }
        if (((object)(HitWallParticles)) != null) {
            this.HitWallParticles = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.HitWallParticles) as UnityEngine.ParticleSystem;
        }
        // The audio triggers are not remapped here as a whole; each remaps its own references.
        if (OnChargingBegin != null) {
            this.OnChargingBegin.Unity_RemapPPtrs();
        }
        if (OnLostTarget != null) {
            this.OnLostTarget.Unity_RemapPPtrs();
        }
        if (OnShootLaser != null) {
            this.OnShootLaser.Unity_RemapPPtrs();
        }
        if (LaserDistanceRTP != null) {
            this.LaserDistanceRTP.Unity_RemapPPtrs();
        }
        if (((object)(MainLaser)) != null) {
            this.MainLaser = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.MainLaser) as UnityEngine.LineRenderer;
        }
        if (((object)(LeftTargeter)) != null) {
            this.LeftTargeter = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.LeftTargeter) as UnityEngine.LineRenderer;
        }
        if (((object)(RightTargeter)) != null) {
            this.RightTargeter = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.RightTargeter) as UnityEngine.LineRenderer;
        }
        if (((object)(Pulse)) != null) {
            this.Pulse = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.Pulse) as UnityEngine.LineRenderer;
        }
        if (((object)(CenterOfAttentionAchievement)) != null) {
            this.CenterOfAttentionAchievement = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.CenterOfAttentionAchievement) as AchievementReference;
        }
    }

    /// <summary>
    /// Handle-based constructor that passes its pointer argument straight to the base.
    /// </summary>
    protected internal Sniper(System.UIntPtr dummy) : 
            base(dummy) {
    }

    /// <summary>
    /// Static accessors take an untyped instance and cast it; passing anything other than a Sniper
    /// throws InvalidCastException.
    /// </summary>
    public static unsafe float GetAimSpeed(object instance) {
        return ((Sniper)instance).aimSpeed;
    }

    public static unsafe void SetAimSpeed(object instance, float value) {
        ((Sniper)instance).aimSpeed = value;
    }

    public static unsafe float GetTimeToShoot(object instance) {
        return ((Sniper)instance).timeToShoot;
    }

    public static unsafe void SetTimeToShoot(object instance, float value) {
        ((Sniper)instance).timeToShoot = value;
    }

    public static unsafe float GetMaxShootDistance(object instance) {
        return ((Sniper)instance).maxShootDistance;
    }

    public static unsafe void SetMaxShootDistance(object instance, float value) {
        ((Sniper)instance).maxShootDistance = value;
    }

    public static unsafe float GetLerpToSeekingTime(object instance) {
        return ((Sniper)instance).LerpToSeekingTime;
    }

    public static unsafe void SetLerpToSeekingTime(object instance, float value) {
        ((Sniper)instance).LerpToSeekingTime = value;
    }

    /// <summary>
    /// Index 0 reads x and 1 reads y; any other index throws ArgumentOutOfRangeException.
    /// </summary>
    public static unsafe float GetMainLaserEndLength(object instance, int index) {
        Vector2 endLengths = ((Sniper)instance).MainLaserEndLengths;
        switch (index) {
            case 0:
                return endLengths.x;
            case 1:
                return endLengths.y;
            default:
                throw new System.ArgumentOutOfRangeException("index");
        }
    }

    /// <summary>
    /// Writes the component directly into the Sniper's stored field, so the change persists without
    /// copying the Vector2 back.
    /// </summary>
    public static unsafe void SetMainLaserEndLength(object instance, float value, int index) {
        Sniper sniper = (Sniper)instance;
        switch (index) {
            case 0:
                sniper.MainLaserEndLengths.x = value;
                return;
            case 1:
                sniper.MainLaserEndLengths.y = value;
                return;
            default:
                throw new System.ArgumentOutOfRangeException("index");
        }
    }

    public static unsafe float GetTargetersStartDistance(object instance) {
        return ((Sniper)instance).TargetersStartDistance;
    }

    public static unsafe void SetTargetersStartDistance(object instance, float value) {
        ((Sniper)instance).TargetersStartDistance = value;
    }

    public static unsafe float GetShotSpeed(object instance) {
        return ((Sniper)instance).ShotSpeed;
    }

    public static unsafe void SetShotSpeed(object instance, float value) {
        ((Sniper)instance).ShotSpeed = value;
    }

    public static unsafe float GetShotLength(object instance) {
        return ((Sniper)instance).ShotLength;
    }

    public static unsafe void SetShotLength(object instance, float value) {
        ((Sniper)instance).ShotLength = value;
    }

    /// <summary>
    /// Each Invoke wrapper resolves the object from its handle, casts it to Sniper, calls the
    /// member, and returns -1. A single float parameter is read from the start of the first
    /// argument slot.
    /// </summary>
    public static unsafe long InvokeAimImmediate(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).AimImmediate();
        return -1;
    }

    public static unsafe long InvokeAimImmediateAtLastLemmyPosition(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).AimImmediateAtLastLemmyPosition();
        return -1;
    }

    public static unsafe long InvokeAimLerp(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).AimLerp(*((float*)(args)));
        return -1;
    }

    public static unsafe long InvokeChargingEnter(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ChargingEnter();
        return -1;
    }

    public static unsafe long InvokeChargingExit(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ChargingExit();
        return -1;
    }

    public static unsafe long InvokeChargingOneSecond(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ChargingOneSecond();
        return -1;
    }

    public static unsafe long InvokeChargingUpdate(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ChargingUpdate(*((float*)(args)));
        return -1;
    }

    public static unsafe long InvokeDamageLemmy(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).DamageLemmy();
        return -1;
    }

    /// <summary>
    /// The Transform result is returned as a new handle rather than as -1.
    /// </summary>
    public static unsafe long InvokeGetShootFromTransform(System.Int64 instance, System.Int64* args) {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ShootFromTransform);
    }

    public static unsafe long InvokeIsLemmyInRange(System.Int64 instance, System.Int64* args) {
        // The bool result is boxed and returned as a handle through ObjectToGCHandle.
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).IsLemmyInRange());
    }

    public static unsafe long InvokeOnDestroy(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnDestroy();
        return -1;
    }

    public static unsafe long InvokeOnDisable(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnDisable();
        return -1;
    }

    public static unsafe long InvokeOnEnemyDeath(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnEnemyDeath();
        return -1;
    }

    public static unsafe long InvokeSeakingEnter(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).SeakingEnter();
        return -1;
    }

    public static unsafe long InvokeSeakingUpdate(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).SeakingUpdate(*((float*)(args)));
        return -1;
    }

    public static unsafe long InvokeShootEnter(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ShootEnter();
        return -1;
    }

    public static unsafe long InvokeShootExit(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ShootExit();
        return -1;
    }

    public static unsafe long InvokeShootUpdate(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ShootUpdate(*((float*)(args)));
        return -1;
    }

    public static unsafe long InvokeStart6(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Start();
        return -1;
    }

    public static unsafe long InvokeUnityDeserialize17(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();
        return -1;
    }

    public static unsafe long InvokeUnityRemapPPtrs17(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize17(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();
        return -1;
    }

    public static unsafe long InvokeUpdateLaser(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).UpdateLaser(*((float*)(args)));
        return -1;
    }

    /// <summary>
    /// Both floats are read from consecutive 64-bit argument slots, each from the start of its
    /// slot.
    /// </summary>
    public static unsafe long InvokeUpdateTargeters(System.Int64 instance, System.Int64* args) {
        ((Sniper)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).UpdateTargeters(*((float*)(args)), *((float*)((args + 1))));
        return -1;
    }
}
