/*
 * Awards its achievement on every LemmyRevive message. Start registers the handler, and the
 * handler calls AwardAchievement on the stored reference. The serialization overrides write, read
 * and remap only that one reference.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using UnityEngine;
using UnityEngine.Serialization;

public class AchievementCheckerNotToday : AchievementChecker
{
	//===== unity callbacks/messages =====

	void Start()
	{
		MessageSystem.Register<LemmyRevive>(OnRevive, null);
	}

	//===== event handlers =====

	void OnRevive(LemmyRevive message)
	{
		// Nothing guards this call, so each revive calls AwardAchievement again.
		AchievementReference.AwardAchievement();
	}

	//===== unity serializaiton things =====

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(AchievementReference);
	}

	public override void Unity_Deserialize()
	{
		AchievementReference = SerializedStateReader.Instance.ReadUnityEngineObject() as AchievementReference;
	}

	public override void Unity_RemapPPtrs()
	{
		if (AchievementReference != null)
		{
			AchievementReference = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(AchievementReference) as AchievementReference;
		}
	}
}
