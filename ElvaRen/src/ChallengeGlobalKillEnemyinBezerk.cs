/*
 * Counts enemy deaths toward a challenge goal, but only while LemmyPowers' autoClaw is active. It
 * also saves and loads the challenge settings in a fixed binary order. The component listens for
 * EnemyDeath messages from Start until OnDestroy. Each death that passes both the autoClaw check
 * and the enemyType filter raises currentProgress, and reaching maxProgress calls
 * ChallengeCompleted. The serialization methods share one field order, which must stay identical
 * on both sides.
 */
using UnityEngine;
using System;
using static ElvaRen.Messages.Tentacles2Touch.EnemyMessages;
using ElvaRen.Framework.Localization;
using UnityEngine.Serialization;

public class ChallengeGlobalKillEnemyInBezerk : BaseChallenge
{
    /// <summary>
    /// When null, any enemy type counts; otherwise connectedType must be this same object.
    /// </summary>
    public EnemyType enemyType;

    private void Start()
    {
		// Subscribes with this gameObject attached; the matching UnRegister is in OnDestroy.
		ElvaRen.Framework.MessageSystem.Register<EnemyDeath>(OnEnemyDeath, gameObject);
    }

    private void OnDestroy()
    {
		// Removing the handler keeps deaths arriving after destruction from reaching this
		// component.
		ElvaRen.Framework.MessageSystem.UnRegister<EnemyDeath>(OnEnemyDeath);
    }

	private void OnEnemyDeath( EnemyDeath message )
	{
        // This gate runs first, so a death while autoClaw is inactive is dropped even if it
        // matches enemyType, and it is never counted later.
        if (!LemmyPowers.Instance.autoClaw.IsActive) { return; }
        // With enemyType null, the connectedType comparison is never evaluated.
        if (enemyType == null || message.Enemy.connectedType == enemyType)
        {
            currentProgress++;
            // With maxProgress 3 and currentProgress 2, the next qualifying death makes 3 and
            // calls ChallengeCompleted.
            if (currentProgress >= maxProgress)
            {
                ChallengeCompleted();
            }
        }
	}

	#region Serialization

	/// <summary>
	/// Write order is the stream layout; Unity_Deserialize must read the same fields in the same
	/// sequence.
	/// </summary>
	public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteString(this.challengeID);
        SerializedStateWriter.Instance.WriteInt32(this.maxProgress);
        // Creating a missing LocalizedString keeps its nested block present, so later fields stay
        // at the positions the reader expects.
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
        // Align after the boolean is mirrored in Unity_Deserialize before enemyType is read.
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
        // Each object is cast with as, so a mismatched type becomes null rather than an exception.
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
    /// Nested LocalizedStrings remap themselves; icon, reward and enemyType are swapped for
    /// PPtrRemapper's replacement instances when non-null.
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
