/*
 * Counts gold gained during play: every AddGold message adds its amount to the progress, and
 * reaching the maximum completes the challenge. It listens from Start until OnDestroy. The
 * serialization methods write and read the challenge's settings in one fixed order, creating any
 * missing localized string so nested data is always present.
 */
using UnityEngine;

using ElvaRen.Framework;
using ElvaRen.Framework.Localization;

using UnityEngine.Serialization;

using ElvaRen.Messages.Tentacles2Touch.SessionMessages;


namespace ElvaRen.Tentacles2Touch
{
	public class ChallengeGlobalCollectCoins : BaseChallenge
	{
		void Start () {
			// Paired with UnRegister in OnDestroy.
			MessageSystem.Register<AddGold>(OnAddGold, gameObject);
		}
		
		void OnDestroy () {
			MessageSystem.UnRegister<AddGold>(OnAddGold);
		}
		
		void OnAddGold (AddGold message) {
			// Example: maxProgress 1000 and progress 950, then an AddGold of 100 gives 1050, which
			// meets the limit and calls ChallengeCompleted. The check runs on every message.
			currentProgress += message.Amount;
			if (currentProgress >= maxProgress) {
				ChallengeCompleted();
			}
		}	
		
		#region Serialization
		
		public override void Unity_Serialize()
		  {
		    // Order here must match Unity_Deserialize field for field; currentProgress is not
		    // among the written fields.
		    SerializedStateWriter.Instance.WriteString(challengeID);
			    #line 182
			    SerializedStateWriter.Instance.WriteInt32(maxProgress);
			    #line 184
			    // Each LocalizedString is created when null so its nested data is always written,
			    // matching the reader, which creates one before reading.
			    if (challengeName == null) {
			      #line 185
			      challengeName = new LocalizedString();
			    }
			    #line 188
			    challengeName.Unity_Serialize();
			    #line 184
			    if (description == null) {
			      #line 185
			      description = new LocalizedString();
			    }
			    #line 188
			    description.Unity_Serialize();
			    #line 184
			    if (challengeCompletedText == null) {
			      #line 185
			      challengeCompletedText = new LocalizedString();
			    }
			    #line 188
			    challengeCompletedText.Unity_Serialize();
			    #line 184
			    if (progress == null) {
			      #line 185
			      progress = new LocalizedString();
			    }
			    #line 188
			    progress.Unity_Serialize();
			    #line 189
			    SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
			    #line 190
			    // The enum goes out as its Int32 value and is cast back on read.
			    SerializedStateWriter.Instance.WriteInt32((int)superCategory);
			    #line 191
			    SerializedStateWriter.Instance.WriteString(subCategory);
			    #line 192
			    SerializedStateWriter.Instance.WriteSingle(difficultyIndex);
			    #line 194
			    SerializedStateWriter.Instance.WriteUnityEngineObject(reward);
			    #line 195
			    // Align follows the final boolean here and in the reader.
			    SerializedStateWriter.Instance.WriteBoolean(hideChallengeProgress);
			    #line 196
			    SerializedStateWriter.Instance.Align();
		  }
		
		  public override void Unity_Deserialize()
		  {
		    challengeID = ((object) SerializedStateReader.Instance.ReadString()) as string;
			    #line 200
			    maxProgress = SerializedStateReader.Instance.ReadInt32();
			    #line 202
			    if (challengeName == null) {
			      #line 203
			      challengeName = new LocalizedString();
			    }
			    #line 206
			    challengeName.Unity_Deserialize();
			    #line 202
			    if (description == null) {
			      #line 203
			      description = new LocalizedString();
			    }
			    #line 206
			    description.Unity_Deserialize();
			    #line 202
			    if (challengeCompletedText == null) {
			      #line 203
			      challengeCompletedText = new LocalizedString();
			    }
			    #line 206
			    challengeCompletedText.Unity_Deserialize();
			    #line 202
			    if (progress == null) {
			      #line 203
			      progress = new LocalizedString();
			    }
			    #line 206
			    progress.Unity_Deserialize();
			    #line 207
			    // as gives null if the stored object is not an AtlasIcon.
			    icon = SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
			    #line 208
			    superCategory = (BaseChallenge.ChallengeSuperCategory) SerializedStateReader.Instance.ReadInt32();
			    #line 209
			    subCategory = ((object) SerializedStateReader.Instance.ReadString()) as string;
			    #line 210
			    difficultyIndex = SerializedStateReader.Instance.ReadSingle();
			    #line 212
			    reward = SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward;
			    #line 213
			    hideChallengeProgress = SerializedStateReader.Instance.ReadBoolean();
			    #line 214
			    SerializedStateReader.Instance.Align();
		  }
		
		  public override void Unity_RemapPPtrs()
		  {
		    #line 238
			    // Localized strings remap their own contents; unlike serialization, a null one is
			    // left null here.
			    if (challengeName != null) {
			      #line 240
			      challengeName.Unity_RemapPPtrs();
			    }
			    #line 238
			    if (description != null) {
			      #line 240
			      description.Unity_RemapPPtrs();
			    }
			    #line 238
			    if (challengeCompletedText != null) {
			      #line 240
			      challengeCompletedText.Unity_RemapPPtrs();
			    }
			    #line 238
			    if (progress != null) {
			      #line 240
			      progress.Unity_RemapPPtrs();
			    }
			    #line 241
			    // The (object) cast compares the raw reference, so a destroyed icon or reward,
			    // which Unity reports as null, is still remapped.
			    if ((object)icon != null) {
			      #line 242
			      icon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon;
			    }
			    #line 246
			    if ((object)reward != null) {
			      #line 247
			      reward = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(reward) as CoinReward;
			    }
		  }
		
		#endregion
	}
}
