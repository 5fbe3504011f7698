/*
 * Counts enemies killed by a power bomb toward a challenge goal, and saves and loads the challenge
 * settings in a fixed binary order. The component listens for EnemyDeath messages from Start until
 * OnDestroy. A death counts only if its DeathReason is powerBomb and it passes the enemyType
 * filter; reaching maxProgress calls ChallengeCompleted. Unity_Serialize and Unity_Deserialize
 * must keep one shared field order, and Unity_RemapPPtrs updates the same object references.
 */
using UnityEngine;
using System;
using static ElvaRen.Messages.Tentacles2Touch.EnemyMessages;
using ElvaRen.Framework.Localization;
using UnityEngine.Serialization;

public class ChallengeGlobalKillWithBomb : BaseChallenge
{
    /// <summary>
    /// Optional filter: null accepts any enemy, otherwise connectedType must equal this object.
    /// </summary>
    public EnemyType enemyType;

    private void Start()
    {
		// Registration pairs with the UnRegister in OnDestroy; gameObject is passed along with the
		// handler.
		ElvaRen.Framework.MessageSystem.Register<EnemyDeath>(OnEnemyDeath, gameObject);
    }

    private void OnDestroy()
    {
		// Unsubscribing here stops later deaths from reaching a destroyed component.
		ElvaRen.Framework.MessageSystem.UnRegister<EnemyDeath>(OnEnemyDeath);
    }

	private void OnEnemyDeath( EnemyDeath message )
	{
        BaseEnemy baseEnemy = message.Enemy;
        // The death reason is checked before the type filter. With maxProgress 3, two bomb kills
        // plus one kill of any other reason leave currentProgress at 2.
        if (baseEnemy.DeathReason == BaseEnemy.EnemyDeathReason.powerBomb)
        {
            // A null enemyType skips the connectedType comparison entirely.
            if (enemyType == null || baseEnemy.connectedType == enemyType)
            {
                currentProgress++;
                // Because of >=, reaching or passing maxProgress both trigger ChallengeCompleted.
                if (currentProgress >= maxProgress)
                {
                    ChallengeCompleted();
                }
            }
        }
	}

    #region Serialization

    /// <summary>
    /// The fields are written in a fixed order that Unity_Deserialize reads back one for one;
    /// changing either side alone corrupts every later field.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteString(this.challengeID);
        SerializedStateWriter.Instance.WriteInt32(this.maxProgress);
        // Missing LocalizedStrings are created first, so each one always writes its block and the
        // layout stays fixed.
        if (this.challengeName == null)
        {
            this.challengeName = new LocalizedString();
        }
        this.challengeName.Unity_Serialize();
        if (this.description == null)
        {
            this.description = new LocalizedString();
        }
        this.description.Unity_Serialize();
        if (this.challengeCompletedText == null)
        {
            this.challengeCompletedText = new LocalizedString();
        }
        this.challengeCompletedText.Unity_Serialize();
        if (this.progress == null)
        {
            this.progress = new LocalizedString();
        }
        this.progress.Unity_Serialize();
        SerializedStateWriter.Instance.WriteUnityEngineObject(this.icon);
        SerializedStateWriter.Instance.WriteInt32((int)this.superCategory);
        SerializedStateWriter.Instance.WriteString(this.subCategory);
        SerializedStateWriter.Instance.WriteSingle(this.difficultyIndex);
        SerializedStateWriter.Instance.WriteUnityEngineObject(this.reward);
        SerializedStateWriter.Instance.WriteBoolean(this.hideChallengeProgress);
        // Align comes after the boolean and before enemyType, mirroring the reader.
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteUnityEngineObject(this.enemyType);
    }

    public override void Unity_Deserialize()
    {
        this.challengeID = (SerializedStateReader.Instance.ReadString() as String);
        this.maxProgress = SerializedStateReader.Instance.ReadInt32();
        if (this.challengeName == null)
        {
            this.challengeName = new LocalizedString();
        }
        this.challengeName.Unity_Deserialize();
        if (this.description == null)
        {
            this.description = new LocalizedString();
        }
        this.description.Unity_Deserialize();
        if (this.challengeCompletedText == null)
        {
            this.challengeCompletedText = new LocalizedString();
        }
        this.challengeCompletedText.Unity_Deserialize();
        if (this.progress == null)
        {
            this.progress = new LocalizedString();
        }
        this.progress.Unity_Deserialize();
        // Object reads use as, so a wrong type yields null instead of throwing.
        this.icon = (SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon);
        this.superCategory = (BaseChallenge.ChallengeSuperCategory)SerializedStateReader.Instance.ReadInt32();
        this.subCategory = (SerializedStateReader.Instance.ReadString() as String);
        this.difficultyIndex = SerializedStateReader.Instance.ReadSingle();
        this.reward = (SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward);
        this.hideChallengeProgress = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        this.enemyType = (SerializedStateReader.Instance.ReadUnityEngineObject() as EnemyType);
    }

    /// <summary>
    /// Non-null object references are replaced with PPtrRemapper's new instances; the four
    /// LocalizedString fields remap their own contents.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (this.challengeName != null)
        {
            this.challengeName.Unity_RemapPPtrs();
        }
        if (this.description != null)
        {
            this.description.Unity_RemapPPtrs();
        }
        if (this.challengeCompletedText != null)
        {
            this.challengeCompletedText.Unity_RemapPPtrs();
        }
        if (this.progress != null)
        {
            this.progress.Unity_RemapPPtrs();
        }
        if (this.icon != null)
        {
            this.icon = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.icon) as AtlasIcon);
        }
        if (this.reward != null)
        {
            this.reward = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.reward) as CoinReward);
        }
        if (this.enemyType != null)
        {
            this.enemyType = (PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.enemyType) as EnemyType);
        }
    }

    #endregion
}
