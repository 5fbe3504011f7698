/*
 * Pushes a rigidbody every physics step with a force built from one shared, smoothed estimate of
 * Lemmy's velocity and acceleration. The static estimate is refreshed by UpdateLemmyInfo from
 * Lemmy's position change per fixed step, and OnLemmySpawn must seed lastLemmyPosition first, or
 * the first difference spans from a stale position and spikes the velocity. Each batched instance
 * then reads that shared state in BatchedFixedUpdate, normalizes speed and acceleration by its own
 * maxima, maps them through its curves and sums the two directional forces. The six tuning fields
 * are written and read back in one fixed order.
 */
using UnityEngine;
using UnityEngine.Serialization;

using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;

[RequireComponent( typeof(Rigidbody) )]
public class AddForceBasedOnLemmyVelocity : BatchedBehavior<AddForceBasedOnLemmyVelocityBatcher, AddForceBasedOnLemmyVelocity>, IUnitySerializable {
	public	float				lemmyMaxSpeed				= 50.0f;
	public	AnimationCurve		speedForceCurve;
	public	float				speedForce					= 1000.0f;

	public	float				lemmyMaxAcceleration		= 50.0f;
	public	AnimationCurve		accelerationForceCurve;
	public	float				accelerationForce			= 1000.0f;

	/// <summary>
	/// Static, so every instance reacts to the same Lemmy estimate and UpdateLemmyInfo only has to
	/// run once per step for all of them.
	/// </summary>
	static	Vector3				lastLemmyVelocity;
	static	Vector3				lastLemmyAcceleration;
	static	Vector3				lastLemmyPosition;

	static	Vector3				lemmyVelocity;
	static	Vector3				lemmyAcceleration;

	/// <summary>
	/// Magnitudes are cached once per update so each instance can normalize without recomputing
	/// them.
	/// </summary>
	static	float				lemmyVelocityLength;
	static	float				lemmyAccelerationLength;

    #region Unity Messages
    protected override void OnEnable() {
        base.OnEnable();
    }

    protected override void OnDisable() {
        base.OnDisable();
    }

    protected override void OnDestroy() {
        base.OnDestroy();
    }
    #endregion

    public void BatchedFixedUpdate( float fixedDeltaTime ) {
		Vector3 force														= Vector3.zero;

		// The threshold keeps the direction division away from a near-zero length. Example:
		// velocity (25,0,0) with max 50 evaluates the curve at 0.5, scales by 1000 and points
		// along +X.
		if( lemmyVelocityLength > 0.01f ) {
			Vector3 speedForceToApply										= speedForceCurve.Evaluate( lemmyVelocityLength / lemmyMaxSpeed ) * speedForce * (lemmyVelocity / lemmyVelocityLength);
			force															+= speedForceToApply;
		}
		if( lemmyAccelerationLength > 0.01f ) {
			Vector3 accelerationForceToApply								= accelerationForceCurve.Evaluate( lemmyAccelerationLength / lemmyMaxAcceleration ) * accelerationForce * (lemmyAcceleration / lemmyAccelerationLength);
			force															+= accelerationForceToApply;
		}
		
		// The summed force is scaled by fixedDeltaTime before being applied.
		rigidbody.AddForce( force * fixedDeltaTime );
	}

	public static void OnLemmySpawn() {
		lastLemmyPosition													= Lemmy.Instance.transform.position;
	}

	public static void UpdateLemmyInfo() {
		// Blends 30% of the new raw velocity into the previous estimate. Example: last (0,0,0),
		// raw (10,0,0), result (3,0,0).
		lemmyVelocity														= Vector3.Lerp( lastLemmyVelocity, ( Lemmy.Instance.transform.position - lastLemmyPosition ) / Time.fixedDeltaTime, 0.3f );		// Lerp makes the velocity less jittery
		// Acceleration comes from the change between the two smoothed velocities, not the raw
		// ones.
		lemmyAcceleration													= Vector3.Lerp( lastLemmyAcceleration, ( lemmyVelocity - lastLemmyVelocity ) / Time.fixedDeltaTime, 0.3f );			// Lerp makes the acceleration less jittery
																													
		// The last-values are stored only after both estimates are computed, since the lines above
		// still need the previous ones.
		lastLemmyPosition													= Lemmy.Instance.transform.position;
		lastLemmyVelocity													= lemmyVelocity;
		lastLemmyAcceleration												= lemmyAcceleration;

		lemmyVelocityLength													= lemmyVelocity.magnitude;
		lemmyAccelerationLength												= lemmyAcceleration.magnitude;
	}

	#region Unity Serialization
	/// <summary>
	/// Unity_Deserialize reads the values back in this same order, so the two lists must stay
	/// aligned.
	/// </summary>
	public override void Unity_Serialize() {
		SerializedStateWriter.Instance.WriteAnimationCurve(speedForceCurve);
		SerializedStateWriter.Instance.WriteSingle(lemmyMaxSpeed);
		SerializedStateWriter.Instance.WriteSingle(speedForce);
		SerializedStateWriter.Instance.WriteAnimationCurve(accelerationForceCurve);
		SerializedStateWriter.Instance.WriteSingle(lemmyMaxAcceleration);
		SerializedStateWriter.Instance.WriteSingle(accelerationForce);
	}
	
	public override void Unity_Deserialize() {
		speedForceCurve = SerializedStateReader.Instance.ReadAnimationCurve() as AnimationCurve;
		lemmyMaxSpeed = SerializedStateReader.Instance.ReadSingle();
		speedForce = SerializedStateReader.Instance.ReadSingle();
		accelerationForceCurve = SerializedStateReader.Instance.ReadAnimationCurve() as AnimationCurve;
		lemmyMaxAcceleration = SerializedStateReader.Instance.ReadSingle();
		accelerationForce = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs() {
	}
	#endregion
}
