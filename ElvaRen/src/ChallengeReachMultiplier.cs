/*
 * Completes once the shared score multiplier reaches maxProgress, polled every frame in Update;
 * isCompleted makes ChallengeCompleted run only once per instance. WillCompleteImmediately applies
 * the same test up front, which lets ChallengeHandler.GetNextChallenge skip a challenge whose
 * target is already met. The serialization methods handle the inherited fields in one fixed order.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using UnityEngine;
using UnityEngine.Serialization;

public class ChallengeReachMultiplier : BaseChallenge
{
	/// <summary>
	/// Not part of the serialized state, so a deserialized instance starts not completed.
	/// </summary>
	private bool isCompleted;

	private void Update()
	{
		// The test is >=, so with maxProgress 12 a multiplier of exactly 12 completes it.
		if (!isCompleted && MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>.Instance.scoreMultiplier >= maxProgress)
		{
			isCompleted = true;
			ChallengeCompleted();
		}
	}

	public override bool WillCompleteImmediately()
	{
		return MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>.Instance.scoreMultiplier >= maxProgress;
	}

	/// <summary>
	/// Missing LocalizedString fields are created before writing, so each one always writes its
	/// data and the reader's sequence stays aligned; Unity_Deserialize must read the same fields in
	/// the same order, ending with the same Align after the boolean.
	/// </summary>
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteString(challengeID);
		SerializedStateWriter.Instance.WriteInt32(maxProgress);
		if (challengeName == null)
		{
			challengeName = new LocalizedString();
		}
		challengeName.Unity_Serialize();
		if (description == null)
		{
			description = new LocalizedString();
		}
		description.Unity_Serialize();
		if (challengeCompletedText == null)
		{
			challengeCompletedText = new LocalizedString();
		}
		challengeCompletedText.Unity_Serialize();
		if (this.progress == null)
		{
			this.progress = new LocalizedString();
		}
		this.progress.Unity_Serialize();
		SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
		SerializedStateWriter.Instance.WriteInt32((int)superCategory);
		SerializedStateWriter.Instance.WriteString(subCategory);
		SerializedStateWriter.Instance.WriteSingle(difficultyIndex);
		SerializedStateWriter.Instance.WriteUnityEngineObject(reward);
		SerializedStateWriter.Instance.WriteBoolean(hideChallengeProgress);
		SerializedStateWriter.Instance.Align();
	}

	public override void Unity_Deserialize()
	{
		challengeID = (SerializedStateReader.Instance.ReadString() as string);
		maxProgress = SerializedStateReader.Instance.ReadInt32();
		if (challengeName == null)
		{
			challengeName = new LocalizedString();
		}
		challengeName.Unity_Deserialize();
		if (description == null)
		{
			description = new LocalizedString();
		}
		description.Unity_Deserialize();
		if (challengeCompletedText == null)
		{
			challengeCompletedText = new LocalizedString();
		}
		challengeCompletedText.Unity_Deserialize();
		if (this.progress == null)
		{
			this.progress = new LocalizedString();
		}
		this.progress.Unity_Deserialize();
		icon = (SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon);
		superCategory = (ChallengeSuperCategory)SerializedStateReader.Instance.ReadInt32();
		subCategory = (SerializedStateReader.Instance.ReadString() as string);
		difficultyIndex = SerializedStateReader.Instance.ReadSingle();
		reward = (SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward);
		hideChallengeProgress = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
	}

	/// <summary>
	/// Only the nested localized strings and the object references are remapped; plain values stay
	/// as read.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
		if (challengeName != null)
		{
			challengeName.Unity_RemapPPtrs();
		}
		if (description != null)
		{
			description.Unity_RemapPPtrs();
		}
		if (challengeCompletedText != null)
		{
			challengeCompletedText.Unity_RemapPPtrs();
		}
		if (this.progress != null)
		{
			this.progress.Unity_RemapPPtrs();
		}
		if (icon != null)
		{
			icon = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon);
		}
		if (reward != null)
		{
			reward = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(reward) as CoinReward);
		}
	}
}
