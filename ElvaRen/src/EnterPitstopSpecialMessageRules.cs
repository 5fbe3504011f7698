/*
 * Picks which shopkeeper tip or tutorial message to show in the pitstop. It does this by reacting
 * to game messages and by running an ordered chain of checks against save data, player stats, the
 * vault and the current session. RegisterListeners subscribes the event handlers, which send
 * InPitstopMessage for egg, hammer, shop-selection and gear-menu events. DoAllChecks runs the
 * Check methods in a fixed priority order and stops at the first that acts, so at most one check
 * sends messages or forces a shop item per call. Several rules set a SaveGame flag once shown so
 * they fire a single time, while others have no flag and repeat until their condition clears.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Messages.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.ItemMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using static ElvaRen.Messages.Tentacles2Touch.InPitstopInfo;


/// <summary>
/// The public ShopkeeperMessage and ItemType fields are the message assets and items these rules
/// send or force into the shop.
/// </summary>
public class EnterPitstopSpecialMessageRules : ScriptableObject
{
    public ItemType FirstExtraHeartItem;
    public ShopkeeperMessage FirstExtraHeartMessage;
    public ShopkeeperMessage FirstExtraHeartMessageSecondTime;
    public ShopkeeperMessage UpgradeScreenTip;
    public ShopkeeperMessage IntroductionToShop;
    public ShopkeeperMessage IntroductionToRandomShopSelectionMessage;
    public ShopkeeperMessage ShieldAmmoNeededMessage;
    public ShopkeeperMessage BombAmmoNeededMessage;
    public ShopkeeperMessage BezerkAmmoNeededMessage;
    public ShopkeeperMessage HealUpMessage;
    public ShopkeeperMessage FirstEggHammerMatchMessage;
      public ShopkeeperMessage HammerGivenMessage;
      public ShopkeeperMessage EggStolenMessage;

    /// <summary>
    /// Static, so one count is shared by every instance and it is kept outside SaveGame; it only
    /// decides which of the two extra-heart messages is sent.
    /// </summary>
    static int _firstExtraHeartCount = 0;
    public ItemType FirstTempItem;

    public ShopkeeperMessage FirstTempItemMessage;
    public ShopkeeperMessage ReplaceTempItemMessage;


    public ShopkeeperMessage RareItemsHasCrownsMessage;
    public ShopkeeperMessage ReviveTokenIntroductionMessage;
    public ShopkeeperMessage GearOpenCategoryMessage;
   

    /// <summary>
    /// Each registration passes this as the owner alongside the handler; the gameObject argument is
    /// not read.
    /// </summary>
    public void RegisterListeners(GameObject gameObject)
    {
        MessageSystem.Register<EggCrackedByFriend>(OnEggStolen, this);
        MessageSystem.Register<ReceivedHammer>(OnHammerGiven, this);
        MessageSystem.Register<AwardEgg>(OnEggPickedUp, this);
        MessageSystem.Register<AwardHammer>(OnHammerPickedUp, this);

        MessageSystem.Register<ShopSelectionCreated>(OnShopSelectionReady, this);
        MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.Analytics.MenuShown>(OnMenuShown, this);
        
    }

    void OnShopSelectionReady(ShopSelectionCreated message)
    {
        // Replace tip: it needs the player to already hold a temporary item and a temporary item
        // to be on sale. No flag is set here, so it can repeat on every new selection until
        // HasReplacedTempItem is true, and returning skips the rare-item tip for that selection.
        for (int i = 0; i < message.ItemsForSale.Length; i++)
        {
            if (ItemEffectManager.Instance.TemporaryItem != null && message.ItemsForSale[i].IsCategory(ItemCategory.Temporary) && !MonoSingleton<SessionHandler>.Instance.SaveGame.HasReplacedTempItem)
            {

                MessageSystem.Send(new InPitstopMessage(ReplaceTempItemMessage, 1));
                return;
            }            
        }

        // Takes only the first rare item in ItemsForSale order. The flag is set before sending, so
        // the crowns tip is shown once per save.
        for (int i = 0; i < message.ItemsForSale.Length; i++)
        {
            if (message.ItemsForSale[i].IsRare && !MonoSingleton<SessionHandler>.Instance.SaveGame.RareItemsHasCrownsShown)
            {
               
                MonoSingleton<SessionHandler>.Instance.SaveGame.RareItemsHasCrownsShown = true;
                // Writes onto the shared message asset so the sent message highlights this
                // particular item.
                RareItemsHasCrownsMessage.HighlightUIReference = message.ItemsForSale[i];

                MessageSystem.Send(new InPitstopMessage(RareItemsHasCrownsMessage, 1));
                return;
                
                
            }
        }
    }


    void OnEggStolen(EggCrackedByFriend message)
    {
        MessageSystem.Send(new InPitstopMessage(EggStolenMessage));
    }


    void OnHammerGiven(ReceivedHammer message)
    {
        MessageSystem.Send(new InPitstopMessage(HammerGivenMessage));
    }

    void OnHammerPickedUp(AwardHammer message)
    {
        // Shares FirstEggHammerMatchShown with OnEggPickedUp, so whichever pickup completes a
        // matching pair first shows the message and neither shows it again.
        if (MonoSingleton<SessionHandler>.Instance.SaveGame.FirstEggHammerMatchShown)
        {
            return;
        }

        ItemTypeHammer hammer = ItemLibrary.Item<ItemTypeHammer>(message.HammerItemKey);
        // Example: the vault holds egg E, and the picked-up hammer's EggKey is E, so the match
        // message is sent; if E is absent, nothing happens and the flag stays false.
        if (IdentityHandler.Vault.Has(hammer.EggKey))
        {
            MessageSystem.Send(new InPitstopMessage(FirstEggHammerMatchMessage));
            MonoSingleton<SessionHandler>.Instance.SaveGame.FirstEggHammerMatchShown = true;
        }
    }


    void OnMenuShown(ElvaRen.Messages.Tentacles2Touch.Analytics.MenuShown message)
    {
        // The counter is checked before the increment, so values 0 through 4 pass and the tip is
        // sent at most five times per save.
        if (message.Menu == ElvaRen.Messages.Tentacles2Touch.Analytics.MenuShown.MenuType.Gear && MonoSingleton<SessionHandler>.Instance.SaveGame.IntroductionToGearCategoriesTimesShown < 5)
        {
            
            MessageSystem.Send(new InPitstopMessage(GearOpenCategoryMessage,99));
            MonoSingleton<SessionHandler>.Instance.SaveGame.IntroductionToGearCategoriesTimesShown++;
        }
    }


    void OnEggPickedUp(AwardEgg message)
    {
        if (MonoSingleton<SessionHandler>.Instance.SaveGame.FirstEggHammerMatchShown)
        {
            return;
        }
        // Mirror of OnHammerPickedUp: it looks up the new egg's HammerKey in the vault.
        ItemTypeEgg egg = ItemLibrary.Item<ItemTypeEgg>(message.EggItemKey);
        if (IdentityHandler.Vault.Has(egg.HammerKey))
        {
            MessageSystem.Send(new InPitstopMessage(FirstEggHammerMatchMessage));
            MonoSingleton<SessionHandler>.Instance.SaveGame.FirstEggHammerMatchShown = true;
        }
    }

    /// <summary>
    /// Returns false without any tip while a power is ready to unlock. Otherwise it returns true as
    /// soon as one check acts, so the order below is the priority order.
    /// </summary>
    public bool DoAllChecks(ShopItemSelector itemSelector)
    {
        if (CheckForUnlockPowerSituation())
        {
            return false;
        }
        if (CheckForIntroductionToShopSelection()) return true;
        if (CheckForFirstExtraHeart(itemSelector)) return true;
        if (CheckForHealUpTip()) return true;
        if (CheckForReviveTokenIntroduction()) return true;
        if (CheckForShieldAmmoNeededTip()) return true;
        if (CheckForBombAmmoNeededTip()) return true;
        if (CheckForBezerkAmmoNeededTip()) return true;
        if (CheckForUpgradeScreenTip()) return true;
        if (CheckForTempItem(itemSelector)) return true;

        return false;
    }

     

    bool CheckForFirstExtraHeart(ShopItemSelector itemSelector)
    {
        var rules = TweakableData.Instance.SpecialMessageRules;
        // Example: with Price 100 and HealthItemDiscountSize 0.25, the player needs at least 75
        // coins. The pitstop count may equal its limit, but the highest tier must be strictly
        // below MaxTierNumberReached.
        if (MonoSingleton<SessionHandler>.Instance.SaveGame.PlayerStats.TotalDeaths >= rules.HealthItemDeathsRequired &&
           !IdentityHandler.Vault.Has(FirstExtraHeartItem.Key) &&
            IdentityHandler.Vault.Coins >= (FirstExtraHeartItem.Price-(FirstExtraHeartItem.Price * rules.HealthItemDiscountSize)) &&
            SessionHandler.GameSession.PitstopsThisRunCounter <= rules.HealthItemPistopsToShow &&
            MonoSingleton<SessionHandler>.Instance.SaveGame.HighestTierReached < rules.MaxTierNumberReached)
        {
            // The discounted copy, not the original item, is forced into the selector's third
            // slot.
            ItemType discoutItem = FirstExtraHeartItem.CreateDiscoutItem(rules.HealthItemDiscountSize);
            itemSelector.forcedItem3 = discoutItem;

            // Only the first time since the static counter was last zero uses
            // FirstExtraHeartMessage; every later hit uses the second-time message.
            if (_firstExtraHeartCount == 0)
            {
                MessageSystem.Send(new InPitstopMessage(FirstExtraHeartMessage));
            }
            else
            {
                MessageSystem.Send(new InPitstopMessage(FirstExtraHeartMessageSecondTime));
            }
            _firstExtraHeartCount++;
            return true;
        }
        return false;
    }

    bool CheckForReviveTokenIntroduction()
    {
        // All must hold: a death this session, the first pitstop of the run (counter 0), more than
        // two total deaths, no earlier award, the extra heart owned, and highest tier 6 or lower.
        if (SessionHandler.DeathsThisSession > 0 &&
            SessionHandler.GameSession.PitstopsThisRunCounter == 0 &&            
            MonoSingleton<SessionHandler>.Instance.SaveGame.PlayerStats.TotalDeaths > 2 &&
            !MonoSingleton<SessionHandler>.Instance.SaveGame.IntroTokenAwarded &&
            IdentityHandler.Vault.Has(FirstExtraHeartItem) &&
            SprintTier.HighestTierReached.TierNumber <= 6)
        {
            // Grants three revive tokens; IntroTokenAwarded then keeps this from ever firing again
            // for the save.
            IdentityHandler.Vault.Give(ItemLibrary.Instance.ReviveToken, 3);
            MessageSystem.Send(new InPitstopMessage(ReviveTokenIntroductionMessage));

            MonoSingleton<SessionHandler>.Instance.SaveGame.IntroTokenAwarded = true;
            return true;
        }
        return false;
    }

    bool CheckForTempItem(ShopItemSelector itemSelector)
    {
        // Needs at least five total deaths. No flag is set here, so it forces FirstTempItem into
        // slot one on every run of the chain that reaches it until HasBoughtTempItem becomes true.
        if (!MonoSingleton<SessionHandler>.Instance.SaveGame.HasBoughtTempItem && 
             MonoSingleton<SessionHandler>.Instance.SaveGame.PlayerStats.TotalDeaths > 4)
        {
            itemSelector.forcedItem1 = FirstTempItem;
            MessageSystem.Send(new InPitstopMessage(FirstTempItemMessage,2));
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when any of bomb, shield or bezerk is still locked but this session's RippedEyes meets
    /// that power's RequiresEyes threshold.
    /// </summary>
    bool CheckForUnlockPowerSituation()
    {
        if (!MonoSingleton<SessionHandler>.Instance.SaveGame.BombsUnlocked && SessionHandler.GameSession.RippedEyes >= ItemLibrary.Instance.bombResource.RequiresEyes)
        {
            return true;
        }

        if (!MonoSingleton<SessionHandler>.Instance.SaveGame.ShieldUnlocked && SessionHandler.GameSession.RippedEyes >= ItemLibrary.Instance.shieldResource.RequiresEyes)
        {
            return true;
        }
        if (!MonoSingleton<SessionHandler>.Instance.SaveGame.BezerkUnlocked && SessionHandler.GameSession.RippedEyes >= ItemLibrary.Instance.bezerkResource.RequiresEyes)
        {
            return true;
        }

        return false;
    }

    bool CheckForIntroductionToShopSelection()
    {
        // Both introduction messages are sent in this order and the flag is set, so this happens
        // once per save.
        if (!MonoSingleton<SessionHandler>.Instance.SaveGame.IntroductionToRandomShopSelectionShown)
        {
            MessageSystem.Send(new InPitstopMessage(IntroductionToShop));
            MessageSystem.Send(new InPitstopMessage(IntroductionToRandomShopSelectionMessage));
            MonoSingleton<SessionHandler>.Instance.SaveGame.IntroductionToRandomShopSelectionShown = true;
            return true;
        }

        return false;
    }



    bool CheckForUpgradeScreenTip()
    {
        // No flag is kept, so this tip repeats at each pitstop that reaches it, for as long as
        // bombs are unlocked and no power has been upgraded.
        if (MonoSingleton<SessionHandler>.Instance.SaveGame.BombsUnlocked && !ItemLibrary.Instance.IsAnyPowerUpgraded())
        {
            MessageSystem.Send(new InPitstopMessage(UpgradeScreenTip));
            
            return true;
        }
        return false;
    }

    bool CheckForShieldAmmoNeededTip()
    {
        // The three ammo tips share one pattern: the power is unlocked and the vault holds none of
        // its resource. DoAllChecks tries shield, then bomb, then bezerk.
        if (MonoSingleton<SessionHandler>.Instance.SaveGame.ShieldUnlocked && !IdentityHandler.Vault.Has(ItemLibrary.Instance.shieldResource.Key))
        {
            MessageSystem.Send(new InPitstopMessage(ShieldAmmoNeededMessage));
            return true;
        }

        return false;
    }

    bool CheckForBombAmmoNeededTip()
    {
        if (MonoSingleton<SessionHandler>.Instance.SaveGame.BombsUnlocked && !IdentityHandler.Vault.Has(ItemLibrary.Instance.bombResource.Key))
        {
            MessageSystem.Send(new InPitstopMessage(BombAmmoNeededMessage));
            return true;
        }

        return false;
    }

    bool CheckForBezerkAmmoNeededTip()
    {
        if (MonoSingleton<SessionHandler>.Instance.SaveGame.BezerkUnlocked && !IdentityHandler.Vault.Has(ItemLibrary.Instance.bezerkResource.Key))
        {
            MessageSystem.Send(new InPitstopMessage(BezerkAmmoNeededMessage));
            return true;
        }

        return false;
    }

    bool CheckForHealUpTip()
    {
        // Example: with MaxHealth 5, Health 4 qualifies and Health 5 does not; the tip keeps
        // firing until HasHealedInShop is set.
        if (Lemmy.Instance.healthLogic.Health <= Lemmy.Instance.healthLogic.MaxHealth -1 && !MonoSingleton<SessionHandler>.Instance.SaveGame.HasHealedInShop)
        {
            MessageSystem.Send(new InPitstopMessage(HealUpMessage));
            return true;
        }

        return false;
    }
}
