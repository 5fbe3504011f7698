/*
 * Counts kills of one enemy type, or of any enemy when enemyType is left null, and calls
 * ChallengeCompleted once the count reaches maxProgress. It listens on MessageSystem for enemy
 * deaths, Lemmy spawns and Lemmy damage; all three handlers are registered in Start and removed
 * again in OnDestroy. A Lemmy spawn always zeroes the count, so progress is kept within one run,
 * and damage zeroes it too when noDamageAllowed is set. The Unity_ methods write and read the base
 * challenge fields and then this class's two fields, in one fixed order that both sides share.
 */
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework.Localization;
using static ElvaRen.Messages.Tentacles2Touch.EnemyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

public class ChallengeSingleRunKillEnemy : BaseChallenge, IUnitySerializable
{
	/// <summary>
	/// Enemy type whose kills count; when null, every EnemyDeath message counts.
	/// </summary>
	public EnemyType enemyType;
	/// <summary>
	/// When true, any LemmyDamage message wipes the kill count, so the target has to be reached
	/// without taking a hit.
	/// </summary>
	public bool noDamageAllowed;

	void Start()
	{
		MessageSystem.Register<EnemyDeath>(OnEnemyDeath, gameObject);

		MessageSystem.Register<LemmyDamage>(LemmyDamaged, gameObject);
		MessageSystem.Register<LemmySpawned>(LemmySpawned, gameObject);
	}

	void OnDestroy()
	{
		MessageSystem.UnRegister<EnemyDeath>(OnEnemyDeath);

		MessageSystem.UnRegister<LemmyDamage>(LemmyDamaged);
		MessageSystem.UnRegister<LemmySpawned>(LemmySpawned);
	}

	void LemmySpawned(LemmySpawned message)
	{
		// A new spawn starts the count again from zero.
		currentProgress = 0;
	}

	void LemmyDamaged(LemmyDamage message)
	{
		if(noDamageAllowed)
		{
			currentProgress = 0;
		}
	}

	void OnEnemyDeath(EnemyDeath message)
	{
		// With enemyType set, noDamageAllowed true and maxProgress 3: two matching kills give 2, a
		// hit gives 0, and three more kills give 3, which meets the test and completes the
		// challenge. Later matching kills still pass >= and call ChallengeCompleted again.
		if (enemyType == null || message.Enemy.connectedType == enemyType)
		{
			currentProgress++;
			if (currentProgress >= maxProgress)
			{
				ChallengeCompleted();
			}
		}
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteString(challengeID);
		SerializedStateWriter.Instance.WriteInt32(maxProgress);
		// A null LocalizedString is replaced by an empty one so its block is still written. The
		// reader does the same, which keeps it in step.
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
		// Align follows the boolean, and the reader calls Align at the same points. The write
		// order here must match Unity_Deserialize field for field.
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteUnityEngineObject(enemyType);
		SerializedStateWriter.Instance.WriteBoolean(noDamageAllowed);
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
		icon = (SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon);
		superCategory = (BaseChallenge.ChallengeSuperCategory)SerializedStateReader.Instance.ReadInt32();
		subCategory = (SerializedStateReader.Instance.ReadString() as string);
		difficultyIndex = SerializedStateReader.Instance.ReadSingle();
		reward = (SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward);
		hideChallengeProgress = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		enemyType = (SerializedStateReader.Instance.ReadUnityEngineObject() as EnemyType);
		noDamageAllowed = SerializedStateReader.Instance.ReadBoolean();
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
		if (icon != null)
		{
			icon = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon);
		}
		if (reward != null)
		{
			reward = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(reward) as CoinReward);
		}
		// Each object reference is swapped for the instance PPtrRemapper gives for it, and null
		// references are left as they are.
		if (enemyType != null)
		{
			enemyType = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(enemyType) as EnemyType);
		}
	}
}
