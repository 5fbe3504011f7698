/*
 * Drives an enemy through three states, idle, angry and shoot, whose late-update callbacks are
 * hooked up in Start. Idle casts a line toward Lemmy and switches to angry on a clear hit within
 * range. Angry turns the body and bones toward Lemmy, counts how long Lemmy has been out of reach,
 * and enters shoot once the fire interval has passed. Shoot waits delayShotSec and then fires on
 * every update until it can drop back to angry. The serialize, deserialize and remap methods
 * handle the inherited and own fields in one fixed order that the writer and reader must share.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SpitterOneEye : BasicTankBehaviour, IUnitySerializable {
	public Transform cannonDummy;
	public Transform lookAtLemmyBone;
	public Transform headHelperBone;
	public Transform eyesHelperBone;
	public Vector3 eyesLookAtLimits;
	public FSMState idle;
	public FSMState angry;
	public FSMState shoot;

	public float delayShotSec = 1;
	public float headMaxLookAtAngle = 30;
	/// <summary>
	/// Blend factor for the look-at and head bone Slerps. It is reset to 0 when idle is left and
	/// raised by deltaTime in BatchUpdate up to 1, so the bones ease onto Lemmy over about one
	/// second after each alert.
	/// </summary>
	private float lookAtSmoothing;

	/// <summary>
	/// Reads the names of the serialized states, so before Start runs these are the inspector
	/// names.
	/// </summary>
	public override string[] GetStateNameList() {
		return new string[] { idle.name, angry.name, shoot.name };
	}

	protected override void Start() {
		base.Start();
		// An empty serialized name falls back to "idle". The state returned by AddStateToList
		// replaces the field, so the callbacks attach to the instance that is actually in the
		// list.
		idle = AddStateToList (string.IsNullOrEmpty (idle.name) ? "idle" : idle.name, null);
		idle.onLateUpdateState += IdleLateUpdate;
		idle.onExitState += OnExitIdle;
		angry = AddStateToList (string.IsNullOrEmpty (angry.name) ? "angry" : angry.name, null);
		angry.onLateUpdateState += AngryLateUpdate;
		shoot = AddStateToList (string.IsNullOrEmpty (shoot.name) ? "shoot" : shoot.name, null);
		shoot.onLateUpdateState += ShootLateUpdate;
		
		ChangeState (idle);
		animator.SetBool (string.IsNullOrEmpty (idle.name) ? "idle" : idle.name, true);
	}


	void OnExitIdle() {
		lookAtSmoothing = 0;
	}

	void IdleLateUpdate(float deltaTime) {
		RaycastHit hit;
		// The cast runs from the look-at bone to Lemmy using layer mask 769 and reports only the
		// first collider on its path.
		if(Physics.Linecast(lookAtLemmyBone.position, lemmyTransform.position, out hit, 769)) {
			// Only a direct first hit on Lemmy's collider counts, so anything between them on the
			// masked layers stops detection. Setting fireZeeCannon lets angry shoot at once if its
			// own cast hits nothing.
			if(hit.collider == Lemmy.Instance.collider && hit.distance < range) {
				fireZeeCannon = true;
				ChangeEnemyState(angry);
				return;
			}
		}
	}

	void AngryLateUpdate(float deltaTime) {
		LookAtLemmy();
		// This uses the time accumulated on earlier frames; more than one second out of reach
		// returns to idle before any new cast.
		if(lemmyOutOfRangeTime > 1) {
			ChangeEnemyState(idle);
			return;
		}
		Vector3 projectOnFov = lemmyTransform.position;
		float y = lookAtLemmyBone.localEulerAngles.y;
		// The test looks for a bone turned close to its limit. With headMaxLookAtAngle 30 the
		// threshold is 28.5, so y from 28.5 to 180 or from 180 to 331.5 matches; turns to the
		// other side show up as angles just under 360. In that case the cast aims 1000 units along
		// the bone's forward instead of at Lemmy.
		if(y >= headMaxLookAtAngle * 0.95 && y <= 180 || y <= 360 - headMaxLookAtAngle * 0.95f && y > 180) {
			projectOnFov = thisTransform.position + lookAtLemmyBone.forward * 1000;
		}
		
		RaycastHit hit;
		// When the cast hits nothing, the flag and timer keep their earlier values and the shot
		// check below uses the old fireZeeCannon.
		if(Physics.Linecast(cannonDummy.position, projectOnFov, out hit, 769)) {
			if(hit.collider == Lemmy.Instance.collider) {
				// Lemmy counts as out of reach when at range or farther, and also when closer than
				// 3 units. Either case stops firing and adds to the timer.
				if(hit.distance >= range || hit.distance < 3.0f) {
					fireZeeCannon = false;
					lemmyOutOfRangeTime += deltaTime;
				}
				else {
					lemmyOutOfRangeTime = 0;
					fireZeeCannon = true;
				}
			}
			else {
				// A blocked line counts as out of reach and skips the shot check for this frame.
				lemmyOutOfRangeTime += deltaTime;
				return;
			}
		}
		if (Time.time - timeOfLastShot > fireRate && fireZeeCannon == true) {
			ChangeEnemyState(shoot);
		}
	}

	void ShootLateUpdate(float deltaTime) {
		LookAtLemmy();
		// With the default of 1, no shot happens during the first second of shoot. After that
		// ShootIfPossible is called on every late update with an unnormalized direction from the
		// cannon dummy to Lemmy.
		if (stateTime >= delayShotSec) {
			Vector3 lemmyProjectedDir = lemmyTransform.position - cannonDummy.position;
			ShootIfPossible(cannonDummy.position, lemmyProjectedDir);
			// Nothing in this method sets fireZeeCannon. The switch back to angry needs it false
			// and the current state's time to exceed stateChangeTime.
			if (fireZeeCannon == false && currentState.stateTime > stateChangeTime) {
				ChangeEnemyState(angry);
			}
		}
	}

	void LookAtLemmy() {
		Vector3 lemmyPos = lemmyTransform.position;
		Vector3 thisPos = thisTransform.position;
		Vector3 objectUp = thisTransform.up;
		Vector3 lemmyDir = lemmyPos - thisPos;
		// Subtracting the part along up leaves a target at the body's own height, so the body only
		// turns about its up axis. Example: body at the origin with up (0,1,0) and Lemmy at
		// (3,2,4) gives dot 2 and a target of (3,0,4).
		float dotValue = Vector3.Dot(lemmyDir, objectUp);
		Vector3 lemmyProjectOnFov = lemmyPos - (dotValue * objectUp);

		Quaternion targetRot = Quaternion.LookRotation(lemmyProjectOnFov - thisPos, objectUp);
		// This is a per-call blend of aimSpeed times deltaTime, not a fixed-length turn. With
		// aimSpeed 2 at 60 fps, each call covers about 3.3% of the remaining angle.
		thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation ,targetRot, aimSpeed * Time.deltaTime);

		// The axes are read again after the body turns, so the bones work from its updated frame.
		objectUp = thisTransform.up;
		Vector3 objectRight = thisTransform.right;
		Vector3 cannonBonePos = lookAtLemmyBone.position;
		lemmyDir = lemmyPos - cannonBonePos;
		// Removing the part along right keeps the look-at bone's turn within the body's vertical
		// plane, which makes it a pitch only.
		dotValue = Vector3.Dot(lemmyDir, objectRight);
		lemmyProjectOnFov = lemmyPos - (dotValue * objectRight);
        Quaternion lookRot = Quaternion.LookRotation(lemmyProjectOnFov - cannonBonePos, objectUp);
		// lookAtSmoothing is 0 just after idle, so at first the bone barely moves and then it
		// tightens as the factor reaches 1.
		lookAtLemmyBone.rotation = Quaternion.Slerp(lookAtLemmyBone.rotation, lookRot, lookAtSmoothing);

		
		Vector3 headBonePos = headHelperBone.position;
		lemmyDir = lemmyPos - headBonePos;
		// The head gets the same up-axis flattening as the body, measured from the head bone's
		// position.
		dotValue = Vector3.Dot(lemmyDir, objectUp);
		lemmyProjectOnFov = lemmyPos - (dotValue * objectUp);
		lookRot = Quaternion.LookRotation(lemmyProjectOnFov - headBonePos, objectUp);
		headHelperBone.rotation = Quaternion.Slerp(headHelperBone.rotation, lookRot, lookAtSmoothing);
		
		Vector3 dir = lemmyPos - eyesHelperBone.position;
		dir.Normalize();
		// The direction is converted into the parent's space so that localRotation can be assigned
		// directly.
		dir = eyesHelperBone.parent.InverseTransformDirection(dir);
		// RotateTowards from identity caps the eye turn at 70 degrees from the parent's forward.
		// Lemmy at 90 degrees to the side leaves the eyes at 70. The eyes are not smoothed.
		Quaternion targetLookRot = Quaternion.RotateTowards(Quaternion.identity, Quaternion.FromToRotation(Vector3.forward, dir), 70);
		eyesHelperBone.localRotation = targetLookRot;
	}

    public override void BatchUpdate() {
        base.BatchUpdate();
        // Clamp01 caps the increased value at 1. At 60 fps that takes about 60 frames.
        if (lookAtSmoothing < 1) {
            lookAtSmoothing = Mathf.Clamp01(lookAtSmoothing += Time.deltaTime);
        }
    }

    /// <summary>
    /// Writes the inherited fields, then this class's fields, in a fixed order, with Align after
    /// each boolean. Unity_Deserialize must read the identical sequence, or every later field will
    /// be read wrong.
    /// </summary>
    public override void Unity_Serialize()
    {
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(useRealDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(ignoreMaxDeltaTime);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(realDeltaTimePauseOnTimestop);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(animator);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(deathParticles);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(cannon);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(keepAtDistance);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(range);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(fireRate);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(burstFire);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(burstSize);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(burstRate);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(aimSpeed);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(isTutorialEnemy);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(stateDelayAfterLastShot);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(delayShotSec);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(cannonDummy);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(lookAtLemmyBone);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(headHelperBone);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(eyesHelperBone);
        global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(headMaxLookAtAngle);
        eyesLookAtLimits.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        // A missing state is created so that its nested write always happens and the stream layout
        // stays the same. The cast to object compares the bare reference.
        if ((object)idle == null)
        {
            idle = new global::FSMState();
        }
        idle.Unity_Serialize();
        if ((object)angry == null)
        {
            angry = new global::FSMState();
        }
        angry.Unity_Serialize();
        if ((object)shoot == null)
        {
            shoot = new global::FSMState();
        }
        shoot.Unity_Serialize();

    }

    /// <summary>
    /// Reads fields in the same order Unity_Serialize writes them. Each as-cast yields null when
    /// the object read is not of the expected type.
    /// </summary>
    public override void Unity_Deserialize()
    {
        useRealDeltaTime = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        ignoreMaxDeltaTime = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        realDeltaTimePauseOnTimestop = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        animator = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Animator;
        deathParticles = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.ParticleSystem;
        cannon = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::BaseCannon;
        keepAtDistance = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        range = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        fireRate = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        burstFire = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        burstSize = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
        burstRate = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        aimSpeed = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        isTutorialEnemy = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        stateDelayAfterLastShot = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        delayShotSec = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        cannonDummy = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Transform;
        lookAtLemmyBone = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Transform;
        headHelperBone = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Transform;
        eyesHelperBone = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as global::UnityEngine.Transform;
        headMaxLookAtAngle = global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        eyesLookAtLimits.Unity_Deserialize();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        // Deserializes into the existing state object, creating one only when the field is null.
        if ((object)idle == null)
        {
            idle = new global::FSMState();
        }
        idle.Unity_Deserialize();
        if ((object)angry == null)
        {
            angry = new global::FSMState();
        }
        angry.Unity_Deserialize();
        if ((object)shoot == null)
        {
            shoot = new global::FSMState();
        }
        shoot.Unity_Deserialize();

    }

    /// <summary>
    /// Swaps each object field for the instance the remapper returns. The cast to object bypasses
    /// Unity's overloaded null check, so references Unity reports as destroyed are still passed
    /// through.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if ((object)animator != null)
        {
            animator = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(animator) as global::UnityEngine.Animator;
        }
        if ((object)deathParticles != null)
        {
            deathParticles = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(deathParticles) as global::UnityEngine.ParticleSystem;
        }
        if ((object)cannon != null)
        {
            cannon = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(cannon) as global::BaseCannon;
        }
        if ((object)cannonDummy != null)
        {
            cannonDummy = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(cannonDummy) as global::UnityEngine.Transform;
        }
        if ((object)lookAtLemmyBone != null)
        {
            lookAtLemmyBone = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(lookAtLemmyBone) as global::UnityEngine.Transform;
        }
        if ((object)headHelperBone != null)
        {
            headHelperBone = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(headHelperBone) as global::UnityEngine.Transform;
        }
        if ((object)eyesHelperBone != null)
        {
            eyesHelperBone = global::UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(eyesHelperBone) as global::UnityEngine.Transform;
        }
        // The nested states then remap their own references.
        if (idle != null)
        {
            idle.Unity_RemapPPtrs();
        }
        if (angry != null)
        {
            angry.Unity_RemapPPtrs();
        }
        if (shoot != null)
        {
            shoot.Unity_RemapPPtrs();
        }

    }

}
