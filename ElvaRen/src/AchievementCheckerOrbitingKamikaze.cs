using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Awards once 8 sign changes of this object's x, in the player's local space, happen while staying
/// inside the squared distance band.
/// </summary>
public class AchievementCheckerOrbitingKamikaze : AchievementChecker
{
	//===== public variables =====

	public float MinSqrDistance = 10;
	/// <summary>
	/// Both bounds are squared distances: 10 and 180 mean about 3.2 and 13.4 units.
	/// </summary>
	public float MaxSqrDistance = 180;

	/// <summary>
	/// Static, so one award stops the check on every instance for the rest of the process.
	/// </summary>
	static bool IsAllreadyAwarded = false;

	//===== private variables =====

	private int _localXSignFlips;
	private float _lastXSign;
	private float _sqrDist;
	private Vector3 _dirToLemmy;

	//===== unity callbacks/messages =====

	void Update()
	{
		if (IsAllreadyAwarded)
		{
			return;
		}

		// if world space position of this enemy on the x axis is on the other
		// side of lemmy a certain amount, count a flip

		// get direction from lemmy to this mine (in lemmy local space)
		_dirToLemmy = Lemmy.Instance.transform.InverseTransformPoint(transform.position);

		// get distance stuff
		_sqrDist = _dirToLemmy.sqrMagnitude;

		// if this mine is between the required distance, record local sing flips
		if (_sqrDist >= MinSqrDistance &&
			_sqrDist <= MaxSqrDistance)
		{
			// get sign of x axis coordinate
			float currentXSign = Mathf.Sign(_dirToLemmy.x);

			// if sign differs, that means that we flipped once
			if (currentXSign != _lastXSign)
			{
				// Starting from 0 after a reset, the first in-band sample already counts as a
				// flip, since Mathf.Sign returns only 1 or -1.
				_lastXSign = currentXSign;

				// increase flip count
				_localXSignFlips++;

				// check flip counte
				if (_localXSignFlips >= 8)
				{
					AchievementReference.AwardAchievement();
					IsAllreadyAwarded = true;
				}
			}
		}
		// if not within the required distance, reset
		else
		{
			// Leaving the band at any moment loses all progress; the flips must be consecutive
			// in-band samples.
			_localXSignFlips = 0;
			_lastXSign = 0;
		}
	}

	//===== unity serializaiton things =====

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(AchievementReference);
		SerializedStateWriter.Instance.WriteSingle(MinSqrDistance);
		SerializedStateWriter.Instance.WriteSingle(MaxSqrDistance);
	}

	public override void Unity_Deserialize()
	{
		AchievementReference = SerializedStateReader.Instance.ReadUnityEngineObject() as AchievementReference;
		// Field order must match Unity_Serialize: reference, then min, then max.
		MinSqrDistance = SerializedStateReader.Instance.ReadSingle();
		MaxSqrDistance = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
		if (AchievementReference != null)
		{
			AchievementReference = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(AchievementReference) as AchievementReference;
		}
	}
}
