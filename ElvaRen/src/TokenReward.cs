/*
 * Grants a fixed number of revive tokens. GenerateReward fills the display texts from the
 * localized strings, and either ApplyReward overload gives the vault that many of the item
 * library's revive token item.
 */
using UnityEngine;

[ElvaRen.Framework.Category("Rewards")]
public class TokenReward : BaseReward
{
    [SerializeField]
    protected ElvaRen.Framework.Localization.LocalizedString RewardName;
    [SerializeField]
    protected ElvaRen.Framework.Localization.LocalizedString ShortDescription;
    [SerializeField]
    protected ElvaRen.Framework.Localization.LocalizedString LongDescription;

    /// <summary>
    /// Number of revive tokens given on each apply.
    /// </summary>
    public int tokens = 5;

    #region implemented abstract members of BaseReward

    public override void GenerateReward()
    {
        // Just set the name directly.
        RewardNameL = RewardName.Text;
        ShortDescriptionL = ShortDescription.Text;
        LongDescriptionL = LongDescription.Text;
    }

    public override void ApplyReward(string reason)
    {
        IdentityHandler.Vault.Give(ElvaRen.Framework.MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.ReviveToken.Key, tokens);
    }

    public override void ApplyReward(string reason, string friend)
    {
        // Behaves exactly like the single-argument overload; the friend value does not change what
        // is given.
        IdentityHandler.Vault.Give(ElvaRen.Framework.MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.ReviveToken.Key, tokens);
    }

    public override ItemCategory AwardCategory
    {
        get
        {
            return ItemCategory.ReviveToken;
        }
    }

    public override float Rarity
    {
        get
        {
            // Never random.
            return 0.0f;
        }
    }

    #endregion
}
