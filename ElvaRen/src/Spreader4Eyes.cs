/*
 * Runs an enemy with a head and eyes through a three-state machine built on BasicTankBehaviour.
 * Idle watches for Lemmy with a linecast, angry tracks him and counts up out-of-range time, and
 * shoot fires from the cannon dummy until firing is switched off. Each state's logic runs in a
 * late-update handler attached in Start. The look helpers save the head and eye rotations at the
 * end of each call and start the next call from them, so turning continues smoothly across frames.
 * The serialization methods write, read and remap the fields in one fixed order that must stay
 * identical between them.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class Spreader4Eyes : BasicTankBehaviour, IUnitySerializable
{
    public Transform cannonDummy;
    public Transform head;
    public Transform eyes;
    public FSMState idle;
    public FSMState angry;
    public FSMState shoot;
    /// <summary>
    /// Yaw in degrees that the head turns toward once the eyes reach their limit; AngryLateUpdate
    /// also treats 95% of it as the head being at its limit.
    /// </summary>
    public float headMaxLookAtAngle = 30;
    public float eyeMaxLookAtAngle = 30;
    /// <summary>
    /// World rotations saved at the end of LookAtLemmy and StopLookAtLemmy and used as the starting
    /// point of the next call.
    /// </summary>
    Quaternion prevEyesRotation;
    Quaternion prevHeadRotation;
    /// <summary>
    /// Set once the ground snap in BatchUpdate succeeds, so the downward raycast is not repeated.
    /// </summary>
    bool hasBeenAdjusted;
    int shootHash;
    int takeDamageHash;
    
    /// <summary>
    /// Returns the names in the fixed order idle, angry, shoot.
    /// </summary>
    public override string[] GetStateNameList ()
    {
        return new string[]{idle.name, angry.name, shoot.name};
    }
    
    protected override void Start ()
    {
        base.Start();
        // Each state keeps its serialized name if one is set, otherwise a default name. The
        // handler is attached after the field is reassigned, so it goes to whatever AddStateToList
        // returned.
        idle = AddStateToList(string.IsNullOrEmpty(idle.name) ? "idle" : idle.name, null);
        idle.onLateUpdateState += IdleLateUpdate;
        angry = AddStateToList(string.IsNullOrEmpty(angry.name) ? "angry" : angry.name, null);
        angry.onLateUpdateState += AngryLateUpdate;
        shoot = AddStateToList(string.IsNullOrEmpty(shoot.name) ? "shoot" : shoot.name, null);
        shoot.onLateUpdateState += ShootLateUpdate;
        // "takeDamage.damage" is a layer-qualified state path for Animator.Play, while "shoot" is
        // used as a bool parameter.
        shootHash = Animator.StringToHash("shoot");
        takeDamageHash = Animator.StringToHash("takeDamage.damage");
        ChangeState(idle);
        if (animator != null)
            animator.SetBool(string.IsNullOrEmpty(idle.name) ? "idle" : idle.name, true);
    }
    
    /// <summary>
    /// Eases the head and eyes out of tracking. It switches to angry only when the first collider
    /// hit between head and Lemmy is Lemmy's own collider, closer than range.
    /// </summary>
    void IdleLateUpdate (float deltaTime)
    {
        StopLookAtLemmy();
        RaycastHit hit;
        if (Physics.Linecast(head.position, lemmyTransform.position, out hit, 769) && hit.collider == Lemmy.Instance.collider && hit.distance < range)
        {
            fireZeeCannon = true;
            ChangeEnemyState(angry);
            return;
        }
    }
    
    /// <summary>
    /// Falls back to idle once more than one second of out-of-range time has built up.
    /// </summary>
    void AngryLateUpdate (float deltaTime)
    {
        LookAtLemmy();
        if (lemmyOutOfRangeTime > 1)
        {
            ChangeEnemyState(idle);
            return;
        }
        Vector3 lookTarget = lemmyTransform.position;
        // If the head's local yaw is within 5% of its limit on either side, the linecast follows
        // the head's forward 1000 units from the body instead of going to Lemmy. With a limit of
        // 30, that applies to yaw between 28.5 and 180 or between 180 and 331.5. Lemmy then counts
        // as seen only if he lies along that line.
        if ((head.localEulerAngles.y >= headMaxLookAtAngle * 0.95 && head.localEulerAngles.y <= 180) || (head.localEulerAngles.y <= 360 - headMaxLookAtAngle * 0.95f && head.localEulerAngles.y > 180))
            lookTarget = thisTransform.position + head.forward * 1000;
        RaycastHit hit;
        // There are three outcomes. Lemmy hit beyond range turns firing off and adds time. Lemmy
        // hit within range resets the timer, allows firing and falls through. Any other hit, or no
        // hit, adds time without changing fireZeeCannon.
        if (Physics.Linecast(head.position, lookTarget, out hit, 769)) {
            if (hit.collider == Lemmy.Instance.collider) {
                if (hit.distance >= range) {
                    fireZeeCannon = false;
                    lemmyOutOfRangeTime += deltaTime;
                    return;
                } else {
                    lemmyOutOfRangeTime = 0;
                    fireZeeCannon = true;
                }
            } else {
                lemmyOutOfRangeTime += deltaTime;
                return;
            }
        } else {
            lemmyOutOfRangeTime += deltaTime;
            return;
        }
        // Shooting needs the fire interval to have passed, firing to be allowed, and the current
        // state to have lasted more than one second.
        if (Time.time - timeOfLastShot > fireRate && fireZeeCannon && currentState.stateTime > 1)
            ChangeEnemyState(shoot);
    }
    
    /// <summary>
    /// Clears the shoot bool every frame while in this state.
    /// </summary>
    void ShootLateUpdate (float deltaTime)
    {
        animator.SetBool(shootHash, false);
        LookAtLemmy();
        Vector3 shootDir = lemmyTransform.position - head.position;
        // If Lemmy is more than 60 degrees off the head's forward, it fires along the eyes'
        // forward instead.
        if (Vector3.Angle(shootDir, head.forward) > 60)
            shootDir = eyes.forward;
        ShootIfPossible(cannonDummy.position, shootDir);
        // Returns to angry only when firing is off and the state is older than stateChangeTime.
        if (!fireZeeCannon && currentState.stateTime > stateChangeTime)
            ChangeEnemyState(angry);
    }
    
    /// <summary>
    /// Restores the saved head rotation, then slerps the eyes from their saved rotation toward
    /// Lemmy using the body's up axis. The factor is aimSpeed times deltaTime; for example,
    /// aimSpeed 4 at 0.02 s moves 8% of the remaining way per frame.
    /// </summary>
    void LookAtLemmy ()
    {
        head.rotation = prevHeadRotation;
        Quaternion lookRot = Quaternion.LookRotation(lemmyTransform.position - thisTransform.position, thisTransform.up);
        eyes.rotation = Quaternion.Slerp(prevEyesRotation, lookRot, aimSpeed * Time.deltaTime);
        Vector3 currentEyeEulerAngles = eyes.localEulerAngles;
        // The eyes went past their right-hand limit. With a limit of 30 and an eye yaw of 45, the
        // eyes are pinned at 30 and the head eases toward its own limit.
        if (currentEyeEulerAngles.y >= eyeMaxLookAtAngle && currentEyeEulerAngles.y <= 180)
        {
            Quaternion currentHeadRot = head.localRotation;
            currentEyeEulerAngles = new Vector3(currentEyeEulerAngles.x, eyeMaxLookAtAngle, currentEyeEulerAngles.z);
            eyes.localEulerAngles = currentEyeEulerAngles;
            head.localRotation = Quaternion.Slerp(currentHeadRot, Quaternion.Euler(new Vector3(currentHeadRot.eulerAngles.x, headMaxLookAtAngle, currentHeadRot.eulerAngles.z)), aimSpeed * Time.deltaTime);
        }
        // After the branch above, y equals eyeMaxLookAtAngle (at most 180), so this left-hand case
        // cannot run in the same call. An eye yaw of 300 with a limit of 30 is pinned at 330.
        if (currentEyeEulerAngles.y <= 360 - eyeMaxLookAtAngle && currentEyeEulerAngles.y > 180)
        {
            Quaternion currentHeadRot = head.localRotation;
            eyes.localEulerAngles = new Vector3(currentEyeEulerAngles.x, 360 - eyeMaxLookAtAngle, currentEyeEulerAngles.z);
            head.localRotation = Quaternion.Slerp(currentHeadRot, Quaternion.Euler(new Vector3(currentHeadRot.eulerAngles.x, 360 - headMaxLookAtAngle, currentHeadRot.eulerAngles.z)), aimSpeed * Time.deltaTime);
        }
        // Saved after clamping, so the next call starts from the limited pose.
        prevHeadRotation = head.rotation;
        prevEyesRotation = eyes.rotation;
    }
    
    /// <summary>
    /// Blends from the saved rotations toward whatever rotations the transforms hold now, so the
    /// head and eyes drift back instead of snapping.
    /// </summary>
    void StopLookAtLemmy ()
    {
        eyes.rotation = Quaternion.Slerp(prevEyesRotation, eyes.rotation, Time.deltaTime * aimSpeed);
        head.rotation = Quaternion.Slerp(prevHeadRotation, head.rotation, Time.deltaTime * aimSpeed);
        prevHeadRotation = head.rotation;
        prevEyesRotation = eyes.rotation;
    }
    
    /// <summary>
    /// Plays the take-damage state at once by hash, bypassing parameters.
    /// </summary>
    void OnEyeContainerEyeLoss ()
    {
        animator.Play(takeDamageHash);
    }
    
    public override void BatchUpdate ()
    {
        RaycastHit hit;
        // Casts down the body's own down axis from 2 units above it, up to 100 units. On the first
        // hit the body moves to the hit point; with no hit it retries on every batch update.
        if (!hasBeenAdjusted && Physics.Raycast(thisTransform.position + thisTransform.up * 2, -thisTransform.up, out hit, 100, 257))
        {
            hasBeenAdjusted = true;
            thisTransform.position = hit.point;
        }
        base.BatchUpdate ();
    }
    
    /// <summary>
    /// The write order must match Unity_Deserialize exactly. Each boolean is followed by Align. A
    /// null state is replaced with a new FSMState before writing, so each of the three always
    /// writes its block.
    /// </summary>
    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(useRealDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(ignoreMaxDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(realDeltaTimePauseOnTimestop);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(animator);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(deathParticles);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(cannon);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(keepAtDistance);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(range);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(fireRate);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(burstFire);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(burstSize);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(burstRate);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(aimSpeed);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(isTutorialEnemy);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(stateDelayAfterLastShot);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(cannonDummy);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(head);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(eyes);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(headMaxLookAtAngle);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(eyeMaxLookAtAngle);
        if (idle == null)
            idle = new FSMState();
        idle.Unity_Serialize();
        if (angry == null)
            angry = new FSMState();
        angry.Unity_Serialize();
        if (shoot == null)
            shoot = new FSMState();
        shoot.Unity_Serialize();
    }
    
    /// <summary>
    /// Reads fields in the same order Unity_Serialize writes them. Any change to one method has to
    /// be mirrored in the other, or every later value will be misread.
    /// </summary>
    public override void Unity_Deserialize()
    {
        useRealDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        ignoreMaxDeltaTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        realDeltaTimePauseOnTimestop = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        animator = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Animator;
        deathParticles = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.ParticleSystem;
        cannon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCannon;
        keepAtDistance = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        range = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        fireRate = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        burstFire = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        burstSize = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        burstRate = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        aimSpeed = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        isTutorialEnemy = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        stateDelayAfterLastShot = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        cannonDummy = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
        head = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
        eyes = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
        headMaxLookAtAngle = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        eyeMaxLookAtAngle = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        if (idle == null)
            idle = new FSMState();
        idle.Unity_Deserialize();
        if (angry == null)
            angry = new FSMState();
        angry.Unity_Deserialize();
        if (shoot == null)
            shoot = new FSMState();
        shoot.Unity_Deserialize();
    }
    
    /// <summary>
    /// The (object) casts compare raw references and skip Unity's overloaded null check, so
    /// references to destroyed objects are still remapped. A null state is skipped here rather than
    /// created.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if ((object) animator != null)
            animator = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(animator) as UnityEngine.Animator;
        if ((object) deathParticles != null)
            deathParticles = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(deathParticles) as UnityEngine.ParticleSystem;
        if ((object) cannon != null)
            cannon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(cannon) as BaseCannon;
        if ((object) cannonDummy != null)
            cannonDummy = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(cannonDummy) as UnityEngine.Transform;
        if ((object) head != null)
            head = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(head) as UnityEngine.Transform;
        if ((object) eyes != null)
            eyes = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(eyes) as UnityEngine.Transform;
        if (idle != null)
            idle.Unity_RemapPPtrs();
        if (angry != null)
            angry.Unity_RemapPPtrs();
        if (shoot != null)
            shoot.Unity_RemapPPtrs();
    }
}
