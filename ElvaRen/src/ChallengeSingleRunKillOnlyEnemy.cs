/*
 * Tracks an unbroken streak of kills of one enemy type and completes the challenge when the streak
 * reaches maxProgress. Killing any other enemy, or a LemmyDeath message, resets the streak to
 * zero. Both handlers are registered on MessageSystem in Start and removed in OnDestroy.
 * Serialization follows the base challenge layout and appends enemyType after the aligned boolean,
 * and Unity_Deserialize reads it back last.
 */
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework.Localization;
using static ElvaRen.Messages.Tentacles2Touch.EnemyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

public class ChallengeSingleRunKillOnlyEnemy : BaseChallenge, IUnitySerializable
{
	/// <summary>
	/// A kill whose connectedType equals this extends the streak, and any other kill ends it.
	/// </summary>
	public EnemyType enemyType;

	void Start()
	{
		MessageSystem.Register<EnemyDeath>(OnEnemyDeath, gameObject);
		MessageSystem.Register<LemmyDeath>(LemmyDeath, gameObject);
	}

	void OnDestroy()
	{
		MessageSystem.UnRegister<EnemyDeath>(OnEnemyDeath);
		MessageSystem.UnRegister<LemmyDeath>(LemmyDeath);
	}

	/// <summary>
	/// The streak restarts whenever Lemmy dies.
	/// </summary>
	void LemmyDeath(LemmyDeath message)
	{
		currentProgress = 0;
	}

	void OnEnemyDeath(EnemyDeath message)
	{
		// With maxProgress 2, kills of types A then A complete the challenge. A, B, A leaves the
		// count at 1, because B reset it to 0.
		if (message.Enemy.connectedType == enemyType)
		{
			currentProgress++;
			// Further matching kills after completion still pass >= and call ChallengeCompleted
			// again.
			if (currentProgress >= maxProgress)
			{
				ChallengeCompleted();
			}
		}
		else
		{
			currentProgress = 0;
		}
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteString(challengeID);
		SerializedStateWriter.Instance.WriteInt32(maxProgress);
		// Empty LocalizedStrings stand in for null ones, so the reader always finds each nested
		// block.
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
		SerializedStateWriter.Instance.Align();
		// enemyType is written after Align as the last value, and Unity_Deserialize must read it
		// at the same position.
		SerializedStateWriter.Instance.WriteUnityEngineObject(enemyType);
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
		icon = (SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon);
		superCategory = (BaseChallenge.ChallengeSuperCategory)SerializedStateReader.Instance.ReadInt32();
		subCategory = (SerializedStateReader.Instance.ReadString() as string);
		difficultyIndex = SerializedStateReader.Instance.ReadSingle();
		reward = (SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward);
		hideChallengeProgress = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		enemyType = (SerializedStateReader.Instance.ReadUnityEngineObject() as EnemyType);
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
		if (icon != null)
		{
			icon = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon);
		}
		if (reward != null)
		{
			reward = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(reward) as CoinReward);
		}
		// enemyType is remapped like icon and reward, to the instance PPtrRemapper returns for it.
		if (enemyType != null)
		{
			enemyType = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(enemyType) as EnemyType);
		}
	}
}
