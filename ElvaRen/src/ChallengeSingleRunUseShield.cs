/*
 * Completes a challenge as soon as any shield activation message arrives. The listener is
 * registered in Start and removed in OnDestroy, so a destroyed challenge stops reacting. The rest
 * is hand-written serialization of the inherited challenge fields. Unity_Serialize and
 * Unity_Deserialize walk the same fields in the same order, and Unity_RemapPPtrs swaps object
 * references for their remapped instances.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;
using UnityEngine.Serialization;

public class ChallengeSingleRunUseShield : BaseChallenge
{
	private void Start()
	{
		// gameObject is passed as the owner of the registration; OnDestroy still unregisters
		// explicitly by handler.
		MessageSystem.Register<ShieldActivated>(LemmyPowerShield, gameObject);
	}

	private void OnDestroy()
	{
		MessageSystem.UnRegister<ShieldActivated>(LemmyPowerShield);
	}

	private void LemmyPowerShield(ShieldActivated message)
	{
		// There is no count or run check here, so a single activation is enough.
		ChallengeCompleted();
	}

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteString(challengeID);
		SerializedStateWriter.Instance.WriteInt32(maxProgress);
		// A missing localized string is replaced by an empty instance before writing. Each of the
		// four nested blocks is therefore always present, and the reader does the same, so the
		// streams stay aligned.
		if (challengeName == null)
		{
			challengeName = new ElvaRen.Framework.Localization.LocalizedString();
		}
		challengeName.Unity_Serialize();
		if (description == null)
		{
			description = new ElvaRen.Framework.Localization.LocalizedString();
		}
		description.Unity_Serialize();
		if (challengeCompletedText == null)
		{
			challengeCompletedText = new ElvaRen.Framework.Localization.LocalizedString();
		}
		challengeCompletedText.Unity_Serialize();
		if (progress == null)
		{
			progress = new ElvaRen.Framework.Localization.LocalizedString();
		}
		progress.Unity_Serialize();
		SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
		// The enum is stored as its integer value and cast back on read, so reordering
		// ChallengeSuperCategory members changes how stored data is interpreted.
		SerializedStateWriter.Instance.WriteInt32((int)superCategory);
		SerializedStateWriter.Instance.WriteString(subCategory);
		SerializedStateWriter.Instance.WriteSingle(difficultyIndex);
		SerializedStateWriter.Instance.WriteUnityEngineObject(reward);
		SerializedStateWriter.Instance.WriteBoolean(hideChallengeProgress);
		SerializedStateWriter.Instance.Align();
	}

	public override void Unity_Deserialize()
	{
		challengeID = SerializedStateReader.Instance.ReadString() as System.String;
		maxProgress = SerializedStateReader.Instance.ReadInt32();
		if (challengeName == null)
		{
			challengeName = new ElvaRen.Framework.Localization.LocalizedString();
		}
		challengeName.Unity_Deserialize();
		if (description == null)
		{
			description = new ElvaRen.Framework.Localization.LocalizedString();
		}
		description.Unity_Deserialize();
		if (challengeCompletedText == null)
		{
			challengeCompletedText = new ElvaRen.Framework.Localization.LocalizedString();
		}
		challengeCompletedText.Unity_Deserialize();
		if (progress == null)
		{
			progress = new ElvaRen.Framework.Localization.LocalizedString();
		}
		progress.Unity_Deserialize();
		// The as cast yields null, rather than throwing, when the stored object is not an
		// AtlasIcon; the same holds for reward below.
		icon = SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
		superCategory = (BaseChallenge.ChallengeSuperCategory)SerializedStateReader.Instance.ReadInt32();
		subCategory = SerializedStateReader.Instance.ReadString() as System.String;
		difficultyIndex = SerializedStateReader.Instance.ReadSingle();
		reward = SerializedStateReader.Instance.ReadUnityEngineObject() as CoinReward;
		hideChallengeProgress = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
	}

	public override void Unity_RemapPPtrs()
	{
		// Localized strings remap their own references, while icon and reward are swapped
		// directly; null fields are left as they are.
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
			icon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon;
		}
		if (reward != null)
		{
			reward = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(reward) as CoinReward;
		}
	}
}
