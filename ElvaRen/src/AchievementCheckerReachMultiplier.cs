/*
 * Polls the score multiplier every frame and awards the achievement once it reaches
 * MultiplierToReach. The serialization overrides also write and read that threshold after the
 * reference.
 */
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;

public class AchievementCheckerReachMultiplier : AchievementChecker
{
	//===== public variables =====

	public int MultiplierToReach = 8;

	//===== unity callbacks/messages =====

	void Update()
	{
		if (ScoreMultiplierHandler.Instance.scoreMultiplier >= MultiplierToReach)
		{
			AchievementReference.AwardAchievement();
			// Deactivating the object stops Update, so the award fires once rather than on every
			// frame while the multiplier stays at or above the target.
			gameObject.SetActive(false);
		}
	}

	//===== unity serializaiton things =====

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(AchievementReference);
		SerializedStateWriter.Instance.WriteInt32(MultiplierToReach);
	}

	public override void Unity_Deserialize()
	{
		AchievementReference = SerializedStateReader.Instance.ReadUnityEngineObject() as AchievementReference;
		MultiplierToReach = SerializedStateReader.Instance.ReadInt32();
	}

	public override void Unity_RemapPPtrs()
	{
		if (AchievementReference != null)
		{
			AchievementReference = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(AchievementReference) as AchievementReference;
		}
	}
}
