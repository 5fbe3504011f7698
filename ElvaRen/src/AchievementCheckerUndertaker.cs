/*
 * Awards the undertaker achievement once the session's tombstone pickup total reaches Count. Start
 * subscribes to TombstoneInfo and overwrites the referenced achievement id with the undertaker id.
 * Each message logs the total and rechecks it.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.InGameInfo;
using UnityEngine;
using UnityEngine.Serialization;

public class AchievementCheckerUndertaker : AchievementChecker
{
	//===== public variables =====

	public int Count = 3;

	//===== private variables =====

	private bool awarded;
		
	//===== unity callbacks/messages =====

	void Start()
	{
		MessageSystem.Register<TombstoneInfo>(TombstonePickedUp, this);

		// Any id set on the referenced object is replaced here, before any message can trigger an
		// award.
		AchievementReference.Achievement = AchievementId.ACHIEVEMENT_UNDERTAKER;
	}

	//===== event handlers =====

	void TombstonePickedUp(TombstoneInfo message)
	{
		Debug.Log("TombstonePickedUp " + SessionHandler.GameSession.TombstonesPickedUp);
		// After the first award, later pickups return here. The flag is not serialized.
		if (awarded)
		{
			return;
		}

		// This compares the session total rather than counting messages, so with Count 3 the award
		// comes with the first message that sees a total of 3 or more.
		if (SessionHandler.GameSession.TombstonesPickedUp >= Count)
		{
			AchievementReference.AwardAchievement();
			awarded = true;
		}
	}

	//===== unity serializaiton things =====

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(AchievementReference);
		SerializedStateWriter.Instance.WriteInt32(Count);
	}

	public override void Unity_Deserialize()
	{
		AchievementReference = SerializedStateReader.Instance.ReadUnityEngineObject() as AchievementReference;
		Count = SerializedStateReader.Instance.ReadInt32();
	}

	public override void Unity_RemapPPtrs()
	{
		if (AchievementReference != null)
		{
			AchievementReference = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(AchievementReference) as AchievementReference;
		}
	}
}
