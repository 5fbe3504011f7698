/*
 * Awards a fixed number of coins, credited through the vault, and fills the base class's localized
 * name and descriptions from serialized localized strings.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Tentacles2Touch;
using UnityEngine;

/// <summary>
/// Reward object that awards the player coins
/// </summary>
[Category("Rewards")]
public class CoinReward : BaseReward
{
    //Fields
    public int coins = 100;
	
	[SerializeField]
	protected LocalizedString RewardName;
    [SerializeField]
    protected LocalizedString ShortDescription;

	[SerializeField] 
	protected LocalizedString LongDescription;

    //Functions
    public override void GenerateReward()
    {
		// GenerateReward must run before RewardNameL or the descriptions are read, since nothing
		// else sets them.
		RewardNameL = RewardName.Text;
		ShortDescriptionL = ShortDescription.Text;
		LongDescriptionL = LongDescription.Text;
	}

	public override void ApplyReward(string reason)
	{
		IdentityHandler.Vault.Credit(reason, (uint)coins, false);
	}

    public override void ApplyReward(string reason, string friend)
    {
        // The friend argument is unused; the credit matches the one-argument overload.
        IdentityHandler.Vault.Credit(reason, (uint)coins, false);
    }

	public override ItemCategory AwardCategory
	{
		get
		{
			return ItemCategory.Gold;
		}
	}

	public override float Rarity
	{
		get
		{
			return 0f;
		}
	}
}
