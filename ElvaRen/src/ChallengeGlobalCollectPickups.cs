/*
 * Counts PickedUp messages whose pickup type matches the configured string and calls
 * ChallengeCompleted once the count reaches maxProgress. The handler is registered in Start and
 * removed in OnDestroy. Unity_Serialize writes the shared challenge fields, then an Align, then
 * pickupType, and Unity_Deserialize reads them back in the same order. Unity_RemapPPtrs lets the
 * localized strings remap their own references and swaps icon and reward for their remapped
 * instances.
 */
using UnityEngine;

using ElvaRen.Framework;
using ElvaRen.Framework.Localization;

using UnityEngine.Serialization;

using static ElvaRen.Messages.Tentacles2Touch.ItemMessages;

/// <summary>
/// Challenge that counts pickups whose PickupType equals pickupType and completes once the count
/// reaches maxProgress.
/// </summary>
public class ChallengeGlobalCollectPickups : BaseChallenge {
	/// <summary>
	/// An empty type only matches pickups whose PickupType is also empty.
	/// </summary>
	public string pickupType = string.Empty;
	
	void Start () {
		// The handler is registered against this gameObject only when Start runs, so pickups sent
		// before then are not counted.
		MessageSystem.Register<PickedUp>(OnPickup, gameObject);
	}
	
	void OnDestroy () {
		// Removes the handler so a destroyed challenge no longer counts pickups.
		MessageSystem.UnRegister<PickedUp>(OnPickup);
	}
	
	void OnPickup (PickedUp message) {
		// Plain string equality, so the match is case sensitive.
		if (message.Pickup.PickupType == pickupType) {
			// Each matching message adds exactly one. For example, with maxProgress 3 the third
			// matching pickup completes the challenge.
			currentProgress++;
			if (currentProgress >= maxProgress) {
				// Called again for each further matching pickup once the target is reached.
				ChallengeCompleted();
			}
		}
	}
	
	#region Serialization
	
	public override void Unity_Serialize()
	  {
	    // Shares the base field layout with other challenges; pickupType is appended after the
	    // base block's Align and must be read last in Unity_Deserialize.
	    SerializedStateWriter.Instance.WriteString(challengeID);
		    #line 206
		    SerializedStateWriter.Instance.WriteInt32(maxProgress);
		    #line 208
		    // A null localized string is created before writing, so its block is always written
		    // and the reader stays in step with the writer.
		    if (challengeName == null) {
		      #line 209
		      challengeName = new LocalizedString();
		    }
		    #line 212
		    challengeName.Unity_Serialize();
		    #line 208
		    if (description == null) {
		      #line 209
		      description = new LocalizedString();
		    }
		    #line 212
		    description.Unity_Serialize();
		    #line 208
		    if (challengeCompletedText == null) {
		      #line 209
		      challengeCompletedText = new LocalizedString();
		    }
		    #line 212
		    challengeCompletedText.Unity_Serialize();
		    #line 208
		    if (progress == null) {
		      #line 209
		      progress = new LocalizedString();
		    }
		    #line 212
		    progress.Unity_Serialize();
		    #line 213
		    SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
		    #line 214
		    // The enum is stored as its int value, so reordering its members changes what saved
		    // data reads back as.
		    SerializedStateWriter.Instance.WriteInt32((int)superCategory);
		    #line 215
		    SerializedStateWriter.Instance.WriteString(subCategory);
		    #line 216
		    SerializedStateWriter.Instance.WriteSingle(difficultyIndex);
		    #line 218
		    SerializedStateWriter.Instance.WriteUnityEngineObject(reward);
		    #line 219
		    SerializedStateWriter.Instance.WriteBoolean(hideChallengeProgress);
		    #line 220
		    // This Align is mirrored by the Align in Unity_Deserialize. Removing or moving either
		    // one puts pickupType out of step.
		    SerializedStateWriter.Instance.Align();
		    #line 224
		    SerializedStateWriter.Instance.WriteString(pickupType);
	  }
	
	  public override void Unity_Deserialize()
	  {
	    // challengeID must be read first because Unity_Serialize writes it first.
	    challengeID = ((object) SerializedStateReader.Instance.ReadString()) as string;
		    #line 228
		    maxProgress = SerializedStateReader.Instance.ReadInt32();
		    #line 230
		    // A missing localized string is created so its own Unity_Deserialize has an instance
		    // to fill.
		    if (challengeName == null) {
		      #line 231
		      challengeName = new LocalizedString();
		    }
		    #line 234
		    challengeName.Unity_Deserialize();
		    #line 230
		    if (description == null) {
		      #line 231
		      description = new LocalizedString();
		    }
		    #line 234
		    description.Unity_Deserialize();
		    #line 230
		    if (challengeCompletedText == null) {
		      #line 231
		      challengeCompletedText = new LocalizedString();
		    }
		    #line 234
		    challengeCompletedText.Unity_Deserialize();
		    #line 230
		    if (progress == null) {
		      #line 231
		      progress = new LocalizedString();
		    }
		    #line 234
		    progress.Unity_Deserialize();
		    #line 235
		    // The as cast yields null if the stored object is not an AtlasIcon.
		    icon = SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
		    #line 236
		    // The int is cast straight to the enum, so a value with no named member comes through
		    // as an unnamed enum value.
		    superCategory = (BaseChallenge.ChallengeSuperCategory) SerializedStateReader.Instance.ReadInt32();
		    #line 237
		    subCategory = ((object) SerializedStateReader.Instance.ReadString()) as string;
		    #line 238
		    difficultyIndex = SerializedStateReader.Instance.ReadSingle();
		    #line 240
		    reward = SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward;
		    #line 241
		    hideChallengeProgress = SerializedStateReader.Instance.ReadBoolean();
		    #line 242
		    SerializedStateReader.Instance.Align();
		    #line 246
		    // Read after the base fields and Align, mirroring its position in Unity_Serialize.
		    pickupType = ((object) SerializedStateReader.Instance.ReadString()) as string;
	  }
	
	  public override void Unity_RemapPPtrs()
	  {
	    #line 266
		    // Only references are remapped; pickupType is a string and needs no remapping.
		    if (challengeName != null) {
		      #line 268
		      challengeName.Unity_RemapPPtrs();
		    }
		    #line 266
		    if (description != null) {
		      #line 268
		      description.Unity_RemapPPtrs();
		    }
		    #line 266
		    if (challengeCompletedText != null) {
		      #line 268
		      challengeCompletedText.Unity_RemapPPtrs();
		    }
		    #line 266
		    if (progress != null) {
		      #line 268
		      progress.Unity_RemapPPtrs();
		    }
		    #line 269
		    // Casting to object compares the plain reference and bypasses Unity's overloaded null
		    // check, so an object that is destroyed but still referenced is remapped too.
		    if ((object)icon != null) {
		      #line 270
		      icon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon;
		    }
		    #line 274
		    if ((object)reward != null) {
		      #line 275
		      reward = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(reward) as CoinReward;
		    }
	  }
	
	#endregion
	
}
