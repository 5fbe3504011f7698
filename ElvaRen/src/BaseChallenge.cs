/*
 * A base Unity component for challenges: on Awake it moves its GameObject to a permanent folder
 * and registers with ChallengeHandler, and it unregisters in OnDestroy. Completion is not stored
 * on the object but looked up by challengeID in the session save game's completedChallenges.
 * Subclasses call ChallengeCompleted, which hands the challenge to the handler and deactivates it.
 * Progress lives in currentProgress and is exported as ActiveChallengeData. Unity_Serialize and
 * Unity_Deserialize write and read the fields in one fixed order, so they must always change
 * together.
 */
using UnityEngine;
using JsonFx.Json;
using System.Runtime.CompilerServices;
using ElvaRen.Framework.Localization;

public abstract class BaseChallenge : MonoBehaviour, IUnitySerializable
{
	public enum ChallengeSuperCategory
	{
		Global,
		SingleRun
	}

	/// <summary>
	/// Key for the completion lookup and for ActiveChallengeData; two challenges with the same ID
	/// would share one completion state.
	/// </summary>
	public string challengeID;
	public int maxProgress;

    /// <summary>
    /// JsonIgnore keeps these fields out of JsonFx output, but Unity_Serialize still writes them.
    /// </summary>
    [JsonIgnore]
    public LocalizedString challengeName;
    [JsonIgnore]
    public LocalizedString description;
    [JsonIgnore]
	public LocalizedString challengeCompletedText;
	[JsonIgnore]
	public LocalizedString progress;
	[JsonIgnore]
	public AtlasIcon icon;
	[JsonIgnore]
	public BaseChallenge.ChallengeSuperCategory superCategory;
	[JsonIgnore]
	public string subCategory;
	[JsonIgnore]
	public float difficultyIndex;
	[JsonIgnore]
	public CoinReward reward;
    [JsonIgnore]
	public bool hideChallengeProgress;

	public BaseChallenge()
	{
	}
	
	/// <summary>
	/// Only changed through SetProgress and not clamped, so a value above maxProgress is kept as
	/// given.
	/// </summary>
	public int currentProgress
	{
		get;
		protected set;
	}
	
	/// <summary>
	/// Reads the save game on every call, so SessionHandler.Instance and its SaveGame must already
	/// exist.
	/// </summary>
	public bool IsCompleted
	{
		get
		{
			return SessionHandler.Instance.SaveGame.completedChallenges.Contains(challengeID);
		}
	}
	
	public bool ShowChallengeProgress
	{
		get
		{
			// This is false whenever hideChallengeProgress is set, and also when maxProgress is 0.
			return !hideChallengeProgress && maxProgress != 0;
		}
	}

    private void Awake()
    {
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);

        ChallengeHandler.RegisterChallenge(this);
    }

    void OnDestroy()
    {
        ChallengeHandler.UnregisterChallenge(this);
    }

    protected void ChallengeCompleted()
    {
        // Stops a challenge already in the save game from being reported again; the handler is
        // told before the object is deactivated.
        if (IsCompleted) return;

        ChallengeHandler.Instance.ChallengeCompleted(this);
        gameObject.SetActive(false);
    }

	/// <summary>
	/// Base answer is false; subclasses may override it.
	/// </summary>
	public virtual bool WillCompleteImmediately()
	{
		return false;
	}
	
	public virtual void SetProgress(int progress)
	{
		currentProgress = progress;
	}
	
	/// <summary>
	/// Once completed, it shows max/max whatever currentProgress holds: with maxProgress 5 and
	/// currentProgress 3 it gives "3/5" before completion and "5/5" after.
	/// </summary>
	public string GetProgressString()
	{
		if (IsCompleted)
		{
			return maxProgress.ToString() + "/" + maxProgress.ToString();
		}
		return currentProgress.ToString() + "/" + maxProgress.ToString();
	}
	
	/// <summary>
	/// The localized text is a format string with maxProgress as {0}, so "Collect {0} coins" with
	/// maxProgress 10 gives "Collect 10 coins".
	/// </summary>
	public string GetDescriptionString()
	{
		if (IsCompleted)
		{
			return string.Format(challengeCompletedText.Text, maxProgress);
		}
		
		return string.Format(description.Text, maxProgress);
	}
	
	/// <summary>
	/// Only the ID and current progress are copied; everything else comes from the component
	/// itself.
	/// </summary>
	public ActiveChallengeData ToChallengeData()
	{
		return new ActiveChallengeData
		{
			challengeID = challengeID,
			progress = currentProgress,
		};
	}
	
	/// <summary>
	/// The write order is the stored layout. A null LocalizedString is replaced by an empty one so
	/// it still writes its data and the stream stays in step with Unity_Deserialize.
	/// </summary>
	public override void Unity_Serialize()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(this.challengeID);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.maxProgress);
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
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.icon);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)this.superCategory);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(this.subCategory);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.difficultyIndex);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.reward);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.hideChallengeProgress);
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}
	
	/// <summary>
	/// Mirrors the write order exactly; superCategory is cast back from its int with no range
	/// check.
	/// </summary>
	public override void Unity_Deserialize()
	{
		this.challengeID = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string);
		this.maxProgress = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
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
		this.icon = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon);
		this.superCategory = (BaseChallenge.ChallengeSuperCategory)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		this.subCategory = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string);
		this.difficultyIndex = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		this.reward = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward);
		this.hideChallengeProgress = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}
	
	/// <summary>
	/// Swaps object references for their new instances after loading; nested LocalizedStrings are
	/// skipped when null.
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
		// Casting to object compares against real null, bypassing UnityEngine.Object's overloaded
		// == that treats destroyed objects as null.
		if ((object)this.icon != null)
		{
			this.icon = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.icon) as AtlasIcon);
		}
		if ((object)this.reward != null)
		{
			this.reward = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.reward) as CoinReward);
		}
	}
	
	protected internal BaseChallenge(System.UIntPtr dummy) : base(dummy)
	{
	}
}
