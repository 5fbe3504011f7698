using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ElvaRen.Framework;
using ElvaRen.Messages;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Tentacles2Touch;
using Lift.Infrastructure;
using Microsoft.ElvaRen.Tentacles2.Win8;
using Microsoft.Phone.Shell;
using UnityEngine;
using Windows.Storage;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The app's tests share what the start sets up once (PluginBootstrapper.Initialize on the phone's
    /// dispatcher), and with it the SDK, the .toast file, the game's bus, the engine's player and the phone's
    /// queue, which other collections use too: so they run alone, after the others.
    /// </summary>
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection
    {
    }

    /// <summary>The phone app's glue (part 004), as the start brings it up.</summary>
    [Collection("App")]
    public class AppTests
    {
        private static readonly Lazy<Dispatcher> started = new Lazy<Dispatcher>(() =>
        {
            // The SDK is made first, set to report to the SDK server replacement.
            Assert.NotNull(GarriniaTestServer.Sdk);
            Game.Boot();
            Dispatcher dispatcher = Deployment.Current.Dispatcher;
            PluginBootstrapper.Initialize(dispatcher);
            // The first frame registers the app's handlers on the game's bus.
            PlayerLoop.Step();
            dispatcher.RunPending();
            return dispatcher;
        });

        private readonly Dispatcher dispatcher = started.Value;

        /// <summary>Runs engine frames and the phone's queue until done, for at most about ten seconds.</summary>
        private bool RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++)
            {
                PlayerLoop.Step();
                dispatcher.RunPending();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>Collects each T the game's bus delivers.</summary>
        private static List<T> Receive<T>() where T : struct, Message
        {
            var received = new List<T>();
            lock (PlayerLoop.Sync)
                MessageSystem.Register<T>(m => received.Add(m));
            return received;
        }

        /// <summary>Sends on the game's bus, as the game's code does on the engine's thread.</summary>
        private static void Send<T>(T message) where T : struct, Message
        {
            lock (PlayerLoop.Sync)
                MessageSystem.Send(message);
        }

        [Fact]
        public void MessageSentThroughMessageSystemWPReachesHandlerOnPhoneDispatcher()
        {
            var onPhone = new List<int>();
            MessageSystemWP.Register<LevelMessages.ReachedPitstopNumber>(m => onPhone.Add(m.Number));
            MessageSystemWP.Send(new LevelMessages.ReachedPitstopNumber(4));

            // The engine's frame registers and sends; the handler waits for the phone's queue.
            PlayerLoop.Step();
            Assert.Empty(onPhone);
            dispatcher.RunPending();

            Assert.Equal(new[] { 4 }, onPhone);
        }

        [Fact]
        public void XboxLiveSignInOnStandInEndsInConnectionFailed()
        {
            var failed = Receive<ConnectionFailed>();

            new XboxLiveIntegration().Initialize();

            Assert.True(RunUntil(() => failed.Count > 0));
            Assert.Equal(ConnectionFailed.Reasons.Unknown, failed[0].Reason);
            Assert.Equal(SocialAccount.Xbl, failed[0].Network);
        }

        [Fact]
        public void LeaderboardThatCannotBeReachedArrivesEmpty()
        {
            var boards = Receive<ReceivedLeaderboard>();

            Send(new LoadLeaderboard(GameMode.Endless));

            Assert.True(RunUntil(() => boards.Count > 0));
            Assert.Equal(GameMode.Endless, boards[0].Leaderboard);
            Assert.Empty(boards[0].Rows);
        }

        [Fact]
        public void StorePurchaseIsRefusedAndListingCarriesProductAskedFor()
        {
            var done = Receive<IAPPurchaseDone>();
            var gold = ScriptableObject.CreateInstance<ItemTypeGold>();
            gold.InAppData = new ProductData { ProductId = "tentacles.gold.small" };

            Send(new PurchaseIAP(gold));

            Assert.True(RunUntil(() => done.Count > 0));
            Assert.Same(gold, done[0].Offer);
            Assert.Equal(IAPPurchaseDone.PurchaseStatus.Fail, done[0].Status);

            // A store integration started now lists the product the game asked the store for.
            var listings = Receive<ReceivedInAppData>();
            new WindowsStoreIntegration().Initialize();
            PlayerLoop.Step();
            Send(new GetInAppData());
            Assert.True(RunUntil(() => listings.Any(l => l.InAppData != null && l.InAppData.Any(p => p.ProductId == "tentacles.gold.small"))));
        }

        [Fact]
        public void LiveTileGetsDataLiveTilesSets()
        {
            ShellTile tile = ShellTile.ActiveTiles.First();
            ShellTileData before = tile.Data;
            SprintTier tier = SprintTier.CurrentTier;
            int required = tier.RequiredEyesToComplete;
            tier.RequiredEyesToComplete = required + 7;

            Send(new CoreMessages.CoreComponentsLoaded());

            Assert.True(RunUntil(() => tile.Data != null && tile.Data != before));
            tier.RequiredEyesToComplete = required;
            var data = Assert.IsType<FlipTileData>(tile.Data);
            Assert.False(string.IsNullOrEmpty(data.Title));
            Assert.Equal(data.Title, data.BackTitle);
            // The tile shows the values read for this update, not the previous one's.
            Assert.EndsWith((required + 7 - SessionHandler.GameSession.RippedEyes) + " eyes to go", data.BackContent);
        }

        [Fact]
        public void GameMessageBecomesCustomEventAtSdkServer()
        {
            var upgrade = ScriptableObject.CreateInstance<ItemTypeUpgradePair>();
            string name = upgrade.Category.ToString();
            int seen = GarriniaTestServer.Server.Received.Count;

            Send(new ItemPurchased(upgrade, 0, 0));

            Assert.True(RunUntil(() => GarriniaTestServer.Server.Received.Skip(seen).Any(p => p.Body
                .SelectTokens("extras.sessions[*].events[*]").Any(e => (string)e["n"] == "ce" && (string)e["d"]["n"] == name))));
        }

        [Fact]
        public void ComeBackToastWrittenAfterSaveLoadAndRemovedWhenToastsOff()
        {
            string file = Path.Combine(ApplicationData.Current.LocalFolder.Path, ".toast");
            var save = SessionHandler.Instance.SaveGame;
            save.ToastNotificationsEnabled = true;

            Send(new SavegameLoadDone(true));

            Assert.True(RunUntil(() => File.Exists(file)));
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                DateTime due = DateTime.FromBinary(reader.ReadInt64());
                Assert.InRange(due - DateTime.Now, TimeSpan.FromDays(TweakableData.Instance.DaysBeforeToastMessage) - TimeSpan.FromMinutes(1), TimeSpan.FromDays(TweakableData.Instance.DaysBeforeToastMessage));
                // The shipped words (the localizations manager's keys, the English table's texts).
                Assert.Equal("The deep is calling", reader.ReadString());
                Assert.Equal("Come back for another run.", reader.ReadString());
            }

            save.ToastNotificationsEnabled = false;
            Send(new ToastNotificationsEnabledChanged(false));

            Assert.True(RunUntil(() => !File.Exists(file)));
        }

        [Fact]
        public void RateOpensTheReviewPageAndAWebsiteItsAddress()
        {
            Send(new RateGame());
            Assert.True(RunUntil(() => WindowsPhone.Screen.Last == "store opens this app's review page"));

            Send(new OpenWebsite("http://127.0.0.1/news"));
            Assert.True(RunUntil(() => WindowsPhone.Screen.Last == "web browser opens http://127.0.0.1/news"));
        }

        [Fact]
        public void ShowAdIsAnsweredWithAdShown()
        {
            var shown = Receive<AdMessages.AdShown>();

            Send(new AdMessages.ShowAd(0f, 5f));

            Assert.True(RunUntil(() => shown.Count > 0));
            Assert.False(shown[0].WasAdShown);
            Assert.Equal(0f, shown[0].SecondsShown);
        }
    }
}
