using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Messages;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Messages.DataSyncMessages;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;
using Lift;
using Lift.Infrastructure;
using UnityEngine;
using Xunit;
using UIMessages = ElvaRen.Messages.Tentacles2Touch.UIMessages;
using SessionMessages = ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using EnemyDeath = ElvaRen.Messages.Tentacles2Touch.EnemyMessages.EnemyDeath;
using PurchaseStatus = ElvaRen.Messages.CommerceMessages.IAPPurchaseDone.PurchaseStatus;

// Part 006's data jobs: the local save (encrypted file), vault, buying, gear and vanity, shop offers,
// rewards, eggs and hammers, challenges, localization, on the booted game (Game.Boot gives the default
// gear, the challenge library and the language tables).
[Collection("Engine")]
public class GameDataTests
{
    static T Asset<T>(string name) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    static T Item<T>(string key, int price, ItemCategory category, bool oneTimeBuy = false) where T : ItemType
    {
        T item = Asset<T>(key);
        item.Price = price;
        item.OneTimeBuy = oneTimeBuy;
        typeof(ItemType).GetField("_category", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(item, category);
        return item;
    }

    static SaveGame Save { get { return SessionHandler.Instance.SaveGame; } }

    static Vault Vault { get { return IdentityHandler.Vault; } }

    // The container's file: its name is salted with the server's address, so the newest one is this run's.
    static string ContainerFile(string name)
    {
        string[] files = Directory.GetFiles(Application.persistentDataPath, "*" + name);
        Array.Sort(files, (a, b) => File.GetLastWriteTimeUtc(b).CompareTo(File.GetLastWriteTimeUtc(a)));
        return files[0];
    }

    static List<T> Record<T>() where T : struct, Message
    {
        List<T> got = new List<T>();
        MessageSystem.Register<T>(got.Add);
        return got;
    }

    // ---- the local save ----

    // Through the game: a save (SessionHandler.Save, BeforeSave lets the vault write its data) goes to the
    // encrypted file and a fresh helper loads it back, vault transactions included.
    [Fact]
    public void SavedGameIsWrittenEncryptedAndLoadsBack()
    {
        Save.Highscore = 4321;
        Save.completedChallenges.Add("Saved");
        Vault.Credit("SaveTest", 77);
        SessionHandler.Instance.Save(true);

        string file = ContainerFile("SaveGame");
        Assert.DoesNotContain("4321", System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(file)));
        SaveGameHelper reloaded = new SaveGameHelper(SessionHandler.Instance);
        reloaded.LoadLocal();

        Assert.Equal(4321, reloaded.Game.Highscore);
        Assert.Contains("Saved", reloaded.Game.completedChallenges);
        Assert.Equal(Vault.Coins, VaultInventory.Create(reloaded.Game.VaultData).Coins);
        Assert.Contains("SaveTest", SaveGameHelper.TransactionData);
    }

    // The archive refuses a changed byte of the encrypted data and a wrong header; a new container reads back empty.
    [Fact]
    public void TamperedOrForeignArchiveIsReportedCorrupt()
    {
        SaveLoadEncrypted store = new SaveLoadEncrypted(false);
        store.Delete("TamperTest");
        byte[] data = System.Text.Encoding.UTF8.GetBytes("{\"coins\":100,\"items\":[\"Egg1\",\"Hammer1\"]}");
        Assert.Equal(SaveLoadResult.Ok, store.Create("TamperTest", data.Length));
        Assert.Equal(SaveLoadResult.ErrorContainerAlreadyExists, store.Create("TamperTest", data.Length));
        byte[] read;
        uint version;
        Assert.Equal(SaveLoadResult.Ok, store.Read("TamperTest", out read, out version));
        Assert.Null(read);
        Assert.Equal(SaveLoadResult.Ok, store.Write("TamperTest", 3, data));
        Assert.Equal(SaveLoadResult.Ok, store.Read("TamperTest", out read, out version));
        Assert.Equal(data, read);
        Assert.Equal(3u, version);

        string file = ContainerFile("TamperTest");
        byte[] bytes = File.ReadAllBytes(file);
        bytes[16] ^= 0x01;
        File.WriteAllBytes(file, bytes);
        Assert.Equal(SaveLoadResult.ErrorReadingFoundCorruption, store.Read("TamperTest", out read, out version));
        Assert.Null(read);
        bytes[0] ^= 0x01;
        File.WriteAllBytes(file, bytes);
        Assert.Equal(SaveLoadResult.ErrorReadingFoundCorruption, store.Read("TamperTest", out read, out version));
        store.Delete("TamperTest");
        Assert.Equal(SaveLoadResult.ErrorContainerDoesNotExist, store.Read("TamperTest", out read, out version));
    }

    // A corrupt local save is dropped: the helper starts from a new player's save.
    [Fact]
    public void CorruptLocalSaveLoadsAsANewGame()
    {
        Save.Highscore = 99;
        SessionHandler.Instance.Save(true);
        string file = ContainerFile("SaveGame");
        byte[] bytes = File.ReadAllBytes(file);
        bytes[bytes.Length - 20] ^= 0xFF;
        File.WriteAllBytes(file, bytes);

        SaveGameHelper reloaded = new SaveGameHelper(SessionHandler.Instance);
        reloaded.LoadLocal();

        Assert.Equal(0, reloaded.Game.Highscore);
        Assert.Equal(-1, reloaded.Game.CurrentRunEyes);
        SessionHandler.Instance.Save(true);
    }

    // ---- vault, buying, inventory, gear, vanity ----

    // Through the game: a new player has the default gear in each vanity slot and in the vault; gear bought
    // with coins goes to the vault, and the vault's inventory goes into the save.
    [Fact]
    public void NewPlayerWearsDefaultGearAndBoughtGearIsKeptInTheSave()
    {
        foreach (VanityType slot in Enum.GetValues(typeof(VanityType)))
            Assert.Equal(ItemLibrary.Instance.GetDefaultItem(slot).Key, Save.activeVanityItems[slot]);
        Vault.Reset();
        Vault.Credit("Test", 100);
        ItemTypeGear hat = Item<ItemTypeGear>("RedHat", 60, ItemCategory.Body);
        List<ItemPurchased> purchases = Record<ItemPurchased>();

        Assert.True(Inventory.BuyItemType(hat));
        SessionHandler.Instance.Save(true);
        MessageSystem.UnRegister<ItemPurchased>(purchases.Add);

        Assert.Equal(40, Vault.Coins);
        Assert.Single(purchases);
        VaultInventory saved = VaultInventory.Create(Save.VaultData);
        Assert.True(saved.Has("RedHat"));
        Assert.Equal(40, saved.Coins);
    }

    // Too few coins: refused, nothing taken. Free coins are spent before paid ones; a one-time item isn't sold twice.
    [Fact]
    public void BuyingFollowsTheVaultsCoinRules()
    {
        Vault.Reset();
        Vault.Credit("Free", 30);
        Vault.Credit("Paid", 100, true);
        ItemTypeGear crown = Item<ItemTypeGear>("Crown", 200, ItemCategory.Body);
        ItemTypeGear cape = Item<ItemTypeGear>("Cape", 50, ItemCategory.Body, oneTimeBuy: true);
        List<ItemPurchased> purchases = Record<ItemPurchased>();

        Assert.False(Inventory.BuyItemType(crown));
        Vault.Buy(crown);
        Vault.Buy(cape);
        Vault.Buy(cape);
        MessageSystem.UnRegister<ItemPurchased>(purchases.Add);

        Assert.False(Vault.Has("Crown"));
        Assert.Single(purchases);
        Assert.Equal(30, purchases[0].FreeGoldSpend);
        Assert.Equal(20, purchases[0].PaidGoldSpend);
        Assert.Equal(0, Vault.FreeCoins);
        Assert.Equal(80, Vault.PaidCoins);
        Assert.Equal(1, Vault.Count("Cape"));
    }

    // The offline transactions written to the save replay on another vault (a broken line is skipped); spending
    // more than the vault holds leaves it at zero.
    [Fact]
    public void OfflineTransactionsReplayFromTheSaveText()
    {
        Vault.Reset();
        Vault.Credit("Run", 50);
        Vault.Give("Egg1", 2);
        Vault.Debit("Shop", 80);
        Vault.ConsolidateSaveData();

        Vault other = new Vault();
        other.LoadTransactions(SaveGameHelper.TransactionData + "broken#¤line" + Environment.NewLine);
        other.ApplyOfflineTransactions();

        Assert.Equal(3, new List<VaultTransaction>(other.OfflineTransactions).Count);
        Assert.Equal(2, other.Count("Egg1"));
        Assert.Equal(0, other.Coins);
    }

    // A real-money item is never sold by the vault itself: with no Xbox account it asks for one, and nothing is given.
    [Fact]
    public void RealMoneyPurchaseNeedsAnXboxAccountAndGivesNothing()
    {
        ItemTypeGold gold = Item<ItemTypeGold>("GoldPack", 0, ItemCategory.Gold);
        gold.InAppData = new ProductData { ProductId = "GoldPack", FormattedPrice = "$0.99" };
        List<IAPPurchaseDone> results = Record<IAPPurchaseDone>();

        Assert.True(Inventory.BuyItemType(gold));
        MessageSystem.UnRegister<IAPPurchaseDone>(results.Add);

        Assert.Equal(PurchaseStatus.XBoxNeeded, results[0].Status);
        Assert.False(Vault.Has("GoldPack"));
    }

    // ---- shop offers, rewards, eggs and hammers ----

    // Through the game: an egg and its hammer awarded on the bus go to the vault; cracking uses both up and
    // gives the egg's reward, whose coins go to the vault.
    [Fact]
    public void AwardedEggAndHammerCrackIntoTheEggsReward()
    {
        Vault.Reset();
        // The pit stop's egg-and-hammer tip reads the library's items, which hold none of the test's own.
        Save.FirstEggHammerMatchShown = true;
        CoinReward coins = Asset<CoinReward>("Coins250");
        coins.coins = 250;
        SingleRewardGiver giver = Asset<SingleRewardGiver>("EggGiver");
        giver.reward = coins;
        ItemTypeEgg egg = Item<ItemTypeEgg>("BlueEgg", 0, ItemCategory.Egg);
        egg.HammerKey = "BlueHammer";
        egg.eggEffect = new ItemEffectEgg { reward = giver };
        EggsAndHammers.Create();
        List<SessionMessages.CrackEgg> cracked = Record<SessionMessages.CrackEgg>();

        MessageSystem.Send(new SessionMessages.AwardEgg("BlueEgg"));
        MessageSystem.Send(new SessionMessages.AwardEgg("BlueEgg"));
        Assert.Equal(1, Vault.Count("BlueEgg"));
        Assert.Null(EggsAndHammers.Instance.CrackEgg(egg));
        MessageSystem.Send(new SessionMessages.AwardHammer("BlueHammer"));
        BaseReward reward = EggsAndHammers.Instance.CrackEgg(egg);
        reward.ApplyReward("Cracked Egg");
        MessageSystem.UnRegister<SessionMessages.CrackEgg>(cracked.Add);

        Assert.Same(coins, reward);
        Assert.False(Vault.Has("BlueEgg"));
        Assert.False(Vault.Has("BlueHammer"));
        Assert.Equal(250, Vault.Coins);
        Assert.Equal("BlueEgg", cracked[0].EggItemKey);
    }

    // A discount offer picks only priced items of its categories, sells a cheaper copy and leaves the item's price.
    [Fact]
    public void DiscountOfferSellsACheaperCopyOfAnAllowedItem()
    {
        ItemTypeEgg egg = Item<ItemTypeEgg>("RedEgg", 100, ItemCategory.Egg);
        ItemTypeEgg freeEgg = Item<ItemTypeEgg>("FreeEgg", 0, ItemCategory.Egg);
        ItemTypeGear gear = Item<ItemTypeGear>("Scarf", 100, ItemCategory.Body);
        DiscountRule rule = Asset<DiscountRule>("Discount");
        rule.AllowedCategories = ItemCategory.Egg;
        rule.Options = new[] { new RuleOption { Chance = 1f, Value1 = 0.25f } };

        ItemType offer = rule.CreateItem(new ItemType[] { freeEgg, gear, egg });

        Assert.Equal("RedEgg", offer.Key);
        Assert.Equal(75, offer.Price);
        Assert.Equal(100, egg.Price);
        Vault.Reset();
        Vault.Credit("Test", 80);
        Vault.Buy(offer);
        Assert.Equal(5, Vault.Coins);
        Assert.True(Vault.Has("RedEgg"));
    }

    // ---- challenges ----

    // Opening the pit stop menu lets the handler drop the challenges completed in the sprint.
    static void ClearChallenges()
    {
        MessageSystem.Send(new UIMessages.OnPitStopMenuFullyOpened());
        Save.completedChallenges.Clear();
    }

    static BaseChallenge StartNextChallenge()
    {
        ChallengeHandler.Reset();
        PlayerLoop.Step();
        Save.activeChallenge = null;
        ChallengeHandler.Instance.CreateChallengesFromSaveGame(Save);
        PlayerLoop.Step();
        return ChallengeHandler.Instance.ActiveChallenge;
    }

    // Through the game: the handler starts the easiest open challenge of its library; kills sent on the bus
    // count and it completes at its target, into the save's completed list.
    [Fact]
    public void EasiestChallengeStartsAndCompletesAtItsTarget()
    {
        ClearChallenges();
        BaseChallenge challenge = StartNextChallenge();
        Assert.Equal("KillTwo", challenge.challengeID);
        List<InGameInfo.ChallengeCompletedInfo> completed = Record<InGameInfo.ChallengeCompletedInfo>();

        MessageSystem.Send(new EnemyDeath(null));
        Assert.Equal("1/2", challenge.GetProgressString());
        MessageSystem.Send(new EnemyDeath(null));
        MessageSystem.UnRegister<InGameInfo.ChallengeCompletedInfo>(completed.Add);

        Assert.Contains("KillTwo", Save.completedChallenges);
        Assert.Same(challenge, completed[0].challenge);
        Assert.Null(ChallengeHandler.Instance.ActiveChallenge);
        Assert.Equal("KillFive", StartNextChallenge().challengeID);
    }

    // Saved progress resumes; a completed challenge isn't started again.
    [Fact]
    public void SavedChallengeProgressResumesAndCompletedOnesDoNotRestart()
    {
        ClearChallenges();
        StartNextChallenge();
        Save.activeChallenge = new ActiveChallengeData { challengeID = "KillFive", progress = 4 };
        ChallengeHandler.Instance.CreateChallengesFromSaveGame(Save);
        PlayerLoop.Step();
        BaseChallenge resumed = ChallengeHandler.Instance.ActiveChallenge;

        Assert.Equal("KillFive", resumed.challengeID);
        Assert.Equal(4, resumed.currentProgress);
        MessageSystem.Send(new EnemyDeath(null));
        Assert.Contains("KillFive", Save.completedChallenges);
        Assert.Null(ChallengeHandler.Instance.StartOrGetChallenge("KillFive"));
    }

    // With the library done, procedural challenges take turns, each harder than the last of its kind.
    [Fact]
    public void ProceduralChallengesFollowWhenTheLibraryIsDone()
    {
        ClearChallenges();
        Save.completedChallenges.AddRange(new[] { "KillTwo", "KillFive" });
        Save.ProceduralKillWithoutDamageChallengeCount = Save.ProceduralTakeDamageChallengeCount = Save.ProceduralGainMultiplierChallengeCount = 0;
        ChallengeHandler handler = ChallengeHandler.Instance;

        BaseChallenge kill = handler.GetNextChallenge(string.Empty);
        Assert.Equal("ProceduralKillEnemy_0", kill.challengeID);
        Assert.Equal(15, kill.maxProgress);
        Assert.Equal("ProceduralTakeDamage_0", handler.GetNextChallenge(string.Empty).challengeID);
        Assert.Equal("ProceduralReachMultiplier_0", handler.GetNextChallenge(string.Empty).challengeID);
        Assert.Equal("ProceduralKillEnemy_1", handler.GetNextChallenge(string.Empty).challengeID);
        Assert.Equal(21, handler.GetProceduralChallenge("ProceduralKillEnemy_3").maxProgress);
        Assert.Null(handler.GetProceduralChallenge("Unknown"));
    }

    // ---- localization ----

    // Through the game: a localized label shows its key's text and follows a language change.
    [Fact]
    public void LocalizedLabelShowsTheTextOfTheLoadedLanguage()
    {
        UILocalizedLabel label = new GameObject("label").AddComponent<UILocalizedLabel>();
        label.ElementID = 101;
        Assert.Equal("Play", label.text);

        Localizor.LoadNewLanguage(new LanguageID("svSE"));
        string swedish = label.text;
        Localizor.LoadNewLanguage(Localizor.IDToLanguage("en-US"));
        UnityEngine.Object.DestroyImmediate(label.gameObject);

        Assert.Equal("Spela", swedish);
        Assert.Equal("Play", label.text);
    }

    // A missing key shows a marker, an unset key another; an unknown device language falls back to the main one.
    [Fact]
    public void MissingKeysAndUnknownLanguagesFallBack()
    {
        Assert.Equal("!!!Key Not Found (999!!!", new LocalizedString { ElementID = 999 }.Text);
        Assert.Equal("!!!No Key!!!", new LocalizedString().Text);
        Assert.Equal(string.Empty, LocalizedString.Empty.Text);
        Assert.True(Localizor.IDToLanguage("xx-XX").IsMain);
        Assert.Equal("svSE", Localizor.IDToLanguage("sv-SE").Lang);
    }

    // Text corrections from the data sync replace the loaded language's texts.
    [Fact]
    public void SyncedCorrectionsReplaceTheLoadedLanguagesText()
    {
        LocalizationUpdates updates = Resources.Load<LocalizationUpdates>("Localization/LocalizationUpdates");
        updates.Updates = new[]
        {
            new LanguageUpdate { Language = "svSE", Updates = new[] { new GameLocalizor.StringEntry { ElementID = 102, Text = "Nej" } } },
            new LanguageUpdate { Language = "enUS", Updates = new[] { new GameLocalizor.StringEntry { ElementID = 102, Text = "Quit" } } },
        };
        LocalizedString quit = new LocalizedString { ElementID = 102 };
        Assert.StartsWith("!!!Key Not Found", quit.Text);

        MessageSystem.Send(new SyncAllDone());

        Assert.Equal("Quit", quit.Text);
    }
}
