/*
 * Completes the challenge on any BombActivated message, with no counter or condition. Start
 * subscribes LemmyPowerBomb and OnDestroy removes that subscription. The serialization methods
 * write and read only the inherited challenge fields in one shared order. Each static Dispatch
 * method converts handles back into objects before calling the instance method.
 */
using System;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using UnityEngine;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;
using UnityEngine.Serialization;

public class ChallengeSingleRunUseBomb : BaseChallenge, IUnitySerializable
{
	/// <summary>
	/// The handler is tied to this gameObject at registration, so bombs activated before Start are
	/// not counted.
	/// </summary>
	void Start() {
		ElvaRen.Framework.MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated>(LemmyPowerBomb, gameObject);
	}
	
	
	/// <summary>
	/// Unregisters the one message type subscribed in Start.
	/// </summary>
	void OnDestroy() {
		ElvaRen.Framework.MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated>(LemmyPowerBomb);
	}
	
	
	/// <summary>
	/// The message argument is not inspected, and a second activation calls ChallengeCompleted
	/// again.
	/// </summary>
	void LemmyPowerBomb(ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated message) {
		ChallengeCompleted();
	}

	/// <summary>
	/// Only inherited fields are written, ending in one Align. Unity_Deserialize depends on this
	/// exact order to read each value into the right field.
	/// </summary>
	public override void Unity_Serialize()
	{
		// --- BaseChallenge.challengeID
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(challengeID);
		// --- BaseChallenge.maxProgress
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(maxProgress);
		// --- BaseChallenge.challengeName
		if( challengeName == null ) {
			// Null localized strings are filled with new empty instances so each still writes its
			// share of the sequence.
			challengeName = new ElvaRen.Framework.Localization.LocalizedString();
		}
		challengeName.Unity_Serialize();
		// --- BaseChallenge.description
		if( description == null ) {
			description = new ElvaRen.Framework.Localization.LocalizedString();
		}
		description.Unity_Serialize();
		// --- BaseChallenge.challengeCompletedText
		if( challengeCompletedText == null ) {
			challengeCompletedText = new ElvaRen.Framework.Localization.LocalizedString();
		}
		challengeCompletedText.Unity_Serialize();
		// --- BaseChallenge.progress
		if( progress == null ) {
			progress = new ElvaRen.Framework.Localization.LocalizedString();
		}
		progress.Unity_Serialize();
		// --- BaseChallenge.icon
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.icon);
		// --- BaseChallenge.superCategory
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)this.superCategory);
		// --- BaseChallenge.subCategory
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(this.subCategory);
		// --- BaseChallenge.difficultyIndex
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.difficultyIndex);
		// --- BaseChallenge.reward
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.reward);
		// --- BaseChallenge.hideChallengeProgress
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.hideChallengeProgress);
		// --- BaseChallenge.Unity_Serialize()
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

	}

	/// <summary>
	/// Reads back in the order written. The as-casts produce null for an icon or reward of a
	/// mismatched type, and any int becomes a ChallengeSuperCategory.
	/// </summary>
	public override void Unity_Deserialize()
	{
		// --- BaseChallenge.challengeID
		this.challengeID = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		// --- BaseChallenge.maxProgress
		this.maxProgress = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		// --- BaseChallenge.challengeName
		if( challengeName == null ) {
			// A fresh instance is needed before the nested Unity_Deserialize can load into it.
			challengeName = new ElvaRen.Framework.Localization.LocalizedString();
		}
		challengeName.Unity_Deserialize();
		// --- BaseChallenge.description
		if( description == null ) {
			description = new ElvaRen.Framework.Localization.LocalizedString();
		}
		description.Unity_Deserialize();
		// --- BaseChallenge.challengeCompletedText
		if( challengeCompletedText == null ) {
			challengeCompletedText = new ElvaRen.Framework.Localization.LocalizedString();
		}
		challengeCompletedText.Unity_Deserialize();
		// --- BaseChallenge.progress
		if( progress == null ) {
			progress = new ElvaRen.Framework.Localization.LocalizedString();
		}
		progress.Unity_Deserialize();
		// --- BaseChallenge.icon
		this.icon = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
		// --- BaseChallenge.superCategory
		this.superCategory = (BaseChallenge.ChallengeSuperCategory) UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		// --- BaseChallenge.subCategory
		this.subCategory = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		// --- BaseChallenge.difficultyIndex
		this.difficultyIndex = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		// --- BaseChallenge.reward
		this.reward = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward;
		// --- BaseChallenge.hideChallengeProgress
		this.hideChallengeProgress = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		// --- BaseChallenge.Unity_Deserialize()
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();

	}

	/// <summary>
	/// Remaps icon and reward through PPtrRemapper when they are set and delegates to each non-null
	/// LocalizedString. superCategory and subCategory need no step.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
		// --- BaseChallenge.challengeName
		if( challengeName != null ) {
			challengeName.Unity_RemapPPtrs();
		}
		// --- BaseChallenge.description
		if( description != null ) {
			description.Unity_RemapPPtrs();
		}
		// --- BaseChallenge.challengeCompletedText
		if( challengeCompletedText != null ) {
			challengeCompletedText.Unity_RemapPPtrs();
		}
		// --- BaseChallenge.progress
		if( progress != null ) {
			progress.Unity_RemapPPtrs();
		}
		// --- BaseChallenge.icon
		if( this.icon != null )
			this.icon = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.icon) as AtlasIcon;
		// --- BaseChallenge.superCategory
		// Omitted non generic enum field RemapPPtrs() superCategory
		// --- BaseChallenge.subCategory
		// Omitted string field RemapPPtrs() subCategory
		// --- BaseChallenge.reward
		if( this.reward != null )
			this.reward = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.reward) as CoinReward;
	}

	/// <summary>
	/// Forwards the pointer-sized argument to the base constructor.
	/// </summary>
	protected internal ChallengeSingleRunUseBomb(System.UIntPtr dummy) : base(dummy) {}

	/// <summary>
	/// Resolves the instance and the BombActivated handle in args[0], calls LemmyPowerBomb and
	/// returns -1 as a fixed value.
	/// </summary>
	public static unsafe long DispatchLemmyPowerBomb(long instance, long* args)
	{
		((ChallengeSingleRunUseBomb)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LemmyPowerBomb((ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long DispatchOnDestroy(long instance, long* args)
	{
		((ChallengeSingleRunUseBomb)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
		return -1L;
	}

	public static unsafe long DispatchStart(long instance, long* args)
	{
		((ChallengeSingleRunUseBomb)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1L;
	}

	/// <summary>
	/// The lifecycle and serialization dispatchers do not touch args.
	/// </summary>
	public static unsafe long DispatchUnityDeserialize(long instance, long* args)
	{
		((ChallengeSingleRunUseBomb)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long DispatchUnityRemapPPtrs(long instance, long* args)
	{
		((ChallengeSingleRunUseBomb)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long DispatchUnitySerialize(long instance, long* args)
	{
		((ChallengeSingleRunUseBomb)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}

}
