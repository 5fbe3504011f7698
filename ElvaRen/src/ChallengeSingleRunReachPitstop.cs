/*
 * Tracks a one-run challenge that completes when a pitstop message reports a number at or past the
 * configured pitstop, and, if noDamageAllowed is set, only when no damage arrived since the last
 * spawn. Start subscribes three handlers and OnDestroy removes them. LemmySpawned and LemmyDamaged
 * share the private didTakeDamage flag, which OnReachedPitstopNumber checks before it compares
 * numbers. Unity_Serialize and Unity_Deserialize write and read the inherited fields and then
 * pitstop and noDamageAllowed, in one fixed order. The static Dispatch methods turn handles back
 * into objects and forward to the matching instance methods.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class ChallengeSingleRunReachPitstop : BaseChallenge, IUnitySerializable
{
	/// <summary>
	/// When true, a pitstop message is ignored if damage was recorded after the most recent spawn;
	/// Unity_Serialize saves it right after pitstop.
	/// </summary>
	public bool noDamageAllowed;
	/// <summary>
	/// Per-run flag that is not serialized. LemmySpawned clears it, LemmyDamaged sets it, and only
	/// OnReachedPitstopNumber reads it.
	/// </summary>
	private bool didTakeDamage;
	
	/// <summary>
	/// Lowest pitstop number that completes the challenge. It is 1 until Unity_Deserialize
	/// overwrites it with the stored value.
	/// </summary>
	public int pitstop = 1;
	
	/// <summary>
	/// Registers all three handlers with this gameObject, so the flag and the check only react to
	/// messages delivered after registration.
	/// </summary>
	void Start() {
		ElvaRen.Framework.MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned>(LemmySpawned, gameObject);
		ElvaRen.Framework.MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDamage>(LemmyDamaged, gameObject);
		ElvaRen.Framework.MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LevelMessages.ReachedPitstopNumber>(OnReachedPitstopNumber, gameObject);
	}
	
	
	/// <summary>
	/// Unregisters the same three message types that Start registered, so the handlers stop
	/// receiving messages once the component is destroyed.
	/// </summary>
	void OnDestroy() {
		ElvaRen.Framework.MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned>(LemmySpawned);
		ElvaRen.Framework.MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDamage>(LemmyDamaged);
		ElvaRen.Framework.MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.LevelMessages.ReachedPitstopNumber>(OnReachedPitstopNumber);
	}
	
	/// <summary>
	/// A new spawn starts a clean run, so damage taken in an earlier life no longer blocks
	/// completion.
	/// </summary>
	void LemmySpawned(ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned message) {
		didTakeDamage = false;
	}
	
	/// <summary>
	/// Any damage message marks the current run, and the flag stays set until the next spawn
	/// message.
	/// </summary>
	void LemmyDamaged(ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDamage message) {
		didTakeDamage = true;
	}
	
	/// <summary>
	/// Example with pitstop 3: Number 2 does nothing, and Number 3 or 5 calls ChallengeCompleted.
	/// With noDamageAllowed true and one damage since the last spawn, Number 3 is ignored until a
	/// later spawn clears the flag.
	/// </summary>
	void OnReachedPitstopNumber(ElvaRen.Messages.Tentacles2Touch.LevelMessages.ReachedPitstopNumber message) {
		if(noDamageAllowed && didTakeDamage) {
			return;
		}
		// The >= test lets a later pitstop count too. This handler calls ChallengeCompleted again
		// for every qualifying message, because nothing here remembers an earlier completion.
		if(message.Number >= pitstop) {
			ChallengeCompleted();
		}
	}

	/// <summary>
	/// Writes the inherited fields and an Align, then pitstop, noDamageAllowed and a second Align.
	/// Unity_Deserialize reads values back by position in this same sequence, so any reordering or
	/// added field must be made in both methods.
	/// </summary>
	public override void Unity_Serialize()
	{
		// --- BaseChallenge.challengeID
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(challengeID);
		// --- BaseChallenge.maxProgress
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(maxProgress);
		// --- BaseChallenge.challengeName
		if( challengeName == null ) {
			// Each null localized string is replaced by an empty instance before it is written, so
			// all four always contribute their data and the sequence stays fixed.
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

		// --- ChallengeSingleRunReachPitstop.pitstop
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(pitstop);
		// --- ChallengeSingleRunReachPitstop.noDamageAllowed
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(noDamageAllowed);
		// --- ChallengeSingleRunReachPitstop.Unity_Serialize()
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

	}

	/// <summary>
	/// Reads values in exactly the order Unity_Serialize wrote them. The as-casts leave icon or
	/// reward null if the stored object is of another type, and the enum cast accepts any int.
	/// </summary>
	public override void Unity_Deserialize()
	{
		// --- BaseChallenge.challengeID
		this.challengeID = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		// --- BaseChallenge.maxProgress
		this.maxProgress = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		// --- BaseChallenge.challengeName
		if( challengeName == null ) {
			// The LocalizedString is created first so its own Unity_Deserialize has an object to
			// fill in place.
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

		// --- ChallengeSingleRunReachPitstop.pitstop
		this.pitstop = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		// --- ChallengeSingleRunReachPitstop.noDamageAllowed
		this.noDamageAllowed = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		// --- ChallengeSingleRunReachPitstop.Unity_Deserialize()
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();

	}

	/// <summary>
	/// Replaces icon and reward with their remapped instances and lets each non-null
	/// LocalizedString remap its own references. Null fields are skipped, and pitstop and
	/// noDamageAllowed hold no object references, so they need no step.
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
	/// Constructor that takes a pointer-sized value and only passes it to the base constructor.
	/// </summary>
	protected internal ChallengeSingleRunReachPitstop(System.UIntPtr dummy) : base(dummy) {}

	/// <summary>
	/// Static accessor that takes an untyped instance; the cast throws InvalidCastException if the
	/// object is not a ChallengeSingleRunReachPitstop.
	/// </summary>
	public static bool GetNoDamageAllowed(object instance)
	{
		return ((ChallengeSingleRunReachPitstop)instance).noDamageAllowed;
	}

	/// <summary>
	/// Setter counterpart. A changed value is used the next time a pitstop message arrives.
	/// </summary>
	public static void SetNoDamageAllowed(object instance, bool value)
	{
		((ChallengeSingleRunReachPitstop)instance).noDamageAllowed = value;
	}

	/// <summary>
	/// Each Dispatch method converts the instance handle, and for message handlers the handle
	/// stored in args[0], back into objects. It then calls the private method and returns -1 as a
	/// fixed result.
	/// </summary>
	public static unsafe long DispatchLemmyDamaged(long instance, long* args)
	{
		((ChallengeSingleRunReachPitstop)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LemmyDamaged((ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDamage)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long DispatchLemmySpawned(long instance, long* args)
	{
		((ChallengeSingleRunReachPitstop)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LemmySpawned((ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long DispatchOnDestroy(long instance, long* args)
	{
		((ChallengeSingleRunReachPitstop)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
		return -1L;
	}

	public static unsafe long DispatchOnReachedPitstopNumber(long instance, long* args)
	{
		((ChallengeSingleRunReachPitstop)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnReachedPitstopNumber((ElvaRen.Messages.Tentacles2Touch.LevelMessages.ReachedPitstopNumber)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
		return -1L;
	}

	public static unsafe long DispatchStart(long instance, long* args)
	{
		((ChallengeSingleRunReachPitstop)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
		return -1L;
	}

	/// <summary>
	/// The lifecycle and serialization dispatchers never read args and only forward the call.
	/// </summary>
	public static unsafe long DispatchUnityDeserialize(long instance, long* args)
	{
		((ChallengeSingleRunReachPitstop)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1L;
	}

	public static unsafe long DispatchUnityRemapPPtrs(long instance, long* args)
	{
		((ChallengeSingleRunReachPitstop)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1L;
	}

	public static unsafe long DispatchUnitySerialize(long instance, long* args)
	{
		((ChallengeSingleRunReachPitstop)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1L;
	}

}
