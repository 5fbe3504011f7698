/*
 * Tracks enemy deaths toward a challenge goal and saves and loads the challenge's settings in a
 * fixed binary order. The component subscribes to EnemyDeath messages in Start and unsubscribes in
 * OnDestroy. Each matching death raises currentProgress, and reaching maxProgress calls
 * ChallengeCompleted. Unity_Serialize and Unity_Deserialize share one field order, and
 * Unity_RemapPPtrs walks the same object references.
 */
using UnityEngine;
using System;
using static ElvaRen.Messages.Tentacles2Touch.EnemyMessages;
using ElvaRen.Framework.Localization;
using UnityEngine.Serialization;

public class ChallengeGlobalKillEnemy : BaseChallenge
{
    /// <summary>
    /// Filter for counted deaths: when null, every enemy death counts; otherwise only enemies whose
    /// connectedType is this exact object count.
    /// </summary>
    public EnemyType enemyType;

    private void Start()
    {
		// Passes this component's gameObject along with the handler; OnDestroy undoes the
		// registration.
		ElvaRen.Framework.MessageSystem.Register<EnemyDeath>(OnEnemyDeath, gameObject);
    }

    private void OnDestroy()
    {
		// Removes the handler so the message system does not call OnEnemyDeath on a destroyed
		// component.
		ElvaRen.Framework.MessageSystem.UnRegister<EnemyDeath>(OnEnemyDeath);
    }

	private void OnEnemyDeath( EnemyDeath message )
	{
        // A null enemyType short-circuits the check, so connectedType is read only when a filter
        // is set.
        if (enemyType == null || message.Enemy.connectedType == enemyType)
        {
            currentProgress++;
            // Uses >= rather than ==. With maxProgress 5 and currentProgress 4, one matching death
            // makes 5 and completes the challenge.
            if (currentProgress >= maxProgress)
            {
                ChallengeCompleted();
            }
        }
	}

    #region Serialization

    /// <summary>
    /// Writes fields in the exact order Unity_Deserialize reads them; reordering one side without
    /// the other shifts every later field.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteString(this.challengeID);
        SerializedStateWriter.Instance.WriteInt32(this.maxProgress);
        // A null LocalizedString is replaced before writing, so its nested data is always in the
        // stream and the layout never changes.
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
        // This Align sits between the boolean and enemyType, matching the Align in
        // Unity_Deserialize.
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
        // The as casts turn an object of the wrong type into null instead of throwing.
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
    /// Replaces each held reference with the instance PPtrRemapper returns and forwards the call to
    /// the LocalizedString fields; null references are skipped.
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
