/*
 * Rechecks upgrade levels whenever the vault changes. It awards the achievement when the shield,
 * bomb and bezerk upgrades all stand at level 2 or higher.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.CommerceMessages;
using UnityEngine;
using UnityEngine.Serialization;

public class AchievementCheckerUpgrader : AchievementChecker
{
	//===== unity callbacks/messages =====

	void Start()
	{
		MessageSystem.Register<VaultChanged>(OnVaultChanged, this);
	}

	//===== event handlers =====

	void OnVaultChanged(VaultChanged message)
	{
		// All three must pass, so levels 2, 3 and 1 fail on the bezerk check. No flag stops
		// repeats, so every later vault change with all three at 2 or more awards again.
		if (ItemLibrary.Instance.GetPowerUpgradeLevel(ItemCategory.ShieldUpgrade) >= 2 &&
			ItemLibrary.Instance.GetPowerUpgradeLevel(ItemCategory.BombUpgrade) >= 2 &&
			ItemLibrary.Instance.GetPowerUpgradeLevel(ItemCategory.BezerkUpgrade) >= 2)
		{
			AchievementReference.AwardAchievement();
		}
	}

	//===== unity serializaiton things =====

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(AchievementReference);
	}

	public override void Unity_Deserialize()
	{
		AchievementReference = SerializedStateReader.Instance.ReadUnityEngineObject() as AchievementReference;
	}

	public override void Unity_RemapPPtrs()
	{
		if (AchievementReference != null)
		{
			AchievementReference = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(AchievementReference) as AchievementReference;
		}
	}
}
