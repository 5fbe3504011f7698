/*
 * Completes the challenge on the first EnemyDeath message of any kind, with no type filter and no
 * reset. The handler is registered in Start and removed in OnDestroy. The class adds no fields of
 * its own, so the Unity_ methods write, read and remap only the base challenge fields, and the
 * write order and read order must stay identical.
 */
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework.Localization;
using static ElvaRen.Messages.Tentacles2Touch.EnemyMessages;

public class ChallengeSingleRunKillFirstEnemy : BaseChallenge, IUnitySerializable
{
	void Start()
	{
		MessageSystem.Register<EnemyDeath>(OnEnemyDeath, gameObject);
	}

	void OnDestroy()
	{
		MessageSystem.UnRegister<EnemyDeath>(OnEnemyDeath);
	}

	/// <summary>
	/// Every enemy death counts. currentProgress goes up by one and ChallengeCompleted is called at
	/// once, whatever maxProgress holds. A second kill raises the count again and calls it again.
	/// </summary>
	void OnEnemyDeath(EnemyDeath message)
	{
		currentProgress++;
		ChallengeCompleted();
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteString(challengeID);
		SerializedStateWriter.Instance.WriteInt32(maxProgress);
		// Null LocalizedStrings are swapped for empty ones before writing, so each nested block is
		// always there for the reader.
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
		if (progress == null)
		{
			progress = new LocalizedString();
		}
		progress.Unity_Serialize();
		SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
		SerializedStateWriter.Instance.WriteInt32((int)superCategory);
		SerializedStateWriter.Instance.WriteString(subCategory);
		SerializedStateWriter.Instance.WriteSingle(difficultyIndex);
		SerializedStateWriter.Instance.WriteUnityEngineObject(reward);
		SerializedStateWriter.Instance.WriteBoolean(hideChallengeProgress);
		// Align follows the last boolean. Unity_Deserialize reads the same fields in the same
		// order and aligns at the same point.
		SerializedStateWriter.Instance.Align();
	}

	public override void Unity_Deserialize()
	{
		challengeID = base.challengeID = (SerializedStateReader.Instance.ReadString() as string);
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
		if (progress == null)
		{
			progress = new LocalizedString();
		}
		progress.Unity_Deserialize();
		// Each object reference is read back and cast with as, which gives null if the stored
		// object is not of the expected type.
		icon = (SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon);
		superCategory = (BaseChallenge.ChallengeSuperCategory)SerializedStateReader.Instance.ReadInt32();
		subCategory = (SerializedStateReader.Instance.ReadString() as string);
		difficultyIndex = SerializedStateReader.Instance.ReadSingle();
		reward = (SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward);
		hideChallengeProgress = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
	}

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
		if (progress != null)
		{
			progress.Unity_RemapPPtrs();
		}
		// icon and reward are replaced by the instances PPtrRemapper maps them to. The nested
		// LocalizedStrings above remap their own references.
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
