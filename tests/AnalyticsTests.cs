/*
 * Runs the analytics core against a local GarriniaServer that each test starts and disposes. One
 * in-test Platform object answers for the settings file, device and app data, location, timers,
 * network mode, key-value store and slideup sink. On it the constructor builds the config
 * provider, page cache, user profile, request dispatcher, user manager and event logger. Tests
 * then check what was queued locally (page cache, user data store) or what the server received
 * after SyncSession.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Analytics.Data;
using RenreNex.PCL.Managers;
using RenreNex.PCL.Models.Incoming;
using RenreNex.PCL.Results;
using SdkServer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 001 (the SDK core), wired as 002's Garrinia wires it, on a small in-test platform: the
    /// settings file is the shipped GarriniaConfiguration.xml with its server address pointed at
    /// the server replacement; each SDK gets a user of its own.
    /// </summary>
    [Collection("Garrinia")]
    public class AnalyticsTests : IDisposable
    {
        /// <summary>
        /// Each test gets a new server, so the Received payloads hold only that test's traffic.
        /// </summary>
        private readonly GarriniaServer server = new GarriniaServer();
        private readonly Platform platform;
        private readonly PageCache pageCache;
        private readonly UserDataStore userStorage = new UserDataStore();
        private readonly UserProfile user;
        private readonly UserManager manager;
        private readonly EventLogger logger;

        public AnalyticsTests()
        {
            // The server's address goes to DownloadStream, which writes it over the settings
            // file's GarriniaProductionUrl, so requests reach this server.
            platform = new Platform(server.BaseUrl);
            var config = new GarriniaConfigurationProvider(platform);
            pageCache = new PageCache(platform, platform);
            user = new UserProfile(userStorage);
            // The one Platform instance fills five of the dispatcher's roles.
            var dispatcher = new RequestDispatcher(config, platform, pageCache, platform, new HttpTransport(), user, platform);
            manager = new UserManager(dispatcher, platform, pageCache, platform, userStorage);
            logger = new EventLogger(manager);
            // The manager can only be built after the dispatcher and user profile that it needs,
            // so it is handed back to both here.
            dispatcher.ReplaceSlideupConverter(manager);
            user.AttachUserData(manager);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private AnalyticsEvent[] StoredEvents()
        {
            // Events are read back from local storage, in stored order across every session the
            // cache loads, without going over the network.
            return pageCache.LoadSessions(manager.Session).SelectMany(session => session.Events).ToArray();
        }

        [Fact]
        public void CustomEventAndPurchaseAreLogged_BadCurrencyOrNegativePriceRefused()
        {
            Assert.True(logger.LogCustomEvent("level_up"));
            // The padded lower-case " usd " is accepted; the assert on "c" below shows it is
            // stored as "USD".
            Assert.True(logger.LogPurchase("gems", " usd ", 1.99m));
            Assert.False(logger.LogPurchase("gems", "XYZ", 1.99m));
            Assert.False(logger.LogPurchase("gems", "USD", -1m));

            // The two refused purchases stored nothing, so only two events are found.
            AnalyticsEvent[] events = StoredEvents();
            Assert.Equal(new[] { "ce", "p" }, events.Select(e => e.Name));
            Assert.Equal("level_up", (string)events[0].Data["n"]);
            Assert.Equal("USD", (string)events[1].Data["c"]);
        }

        [Fact]
        public void AttributeSetAndIncremented_BadKeyRefused()
        {
            Assert.True(user.SetCustomAttribute("favorite_color", "blue"));
            Assert.True(user.IncrementCustomAttribute("coins", 3));
            // A hyphen in the key is refused, and so is the key "email" below.
            Assert.False(user.SetCustomAttribute("bad-key", 1));
            Assert.False(user.SetCustomAttribute("email", "x@y"));

            var staged = userStorage.BuildUserRecord(manager.Session);
            Assert.Equal("blue", (string)staged["favorite_color"]);
            // Only the set attribute is staged in the user record; the increment is queued as an
            // "inc" event carrying its value instead.
            Assert.Single(staged.Properties());
            AnalyticsEvent increment = Assert.Single(StoredEvents());
            Assert.Equal("inc", increment.Name);
            Assert.Equal(3, (int)increment.Data["value"]);
        }

        // Attributes set while anonymous, moved onto a user who already holds one of them, leave one record per key,
        // so the user's next attributes can still be built.
        [Fact]
        public void AnonymousAttributesMovedOntoAUserKeepOneRecordPerKey()
        {
            UserId player = UserId.CreateIdentified("player-" + Guid.NewGuid().ToString("N"));
            // The same key, "coins", is stored twice: 1 for the player and 2 for an anonymous id.
            userStorage.SaveAttribute(new Classification { Category = player.Id, Code = "coins", Summary = "1" });
            userStorage.SaveAttribute(new Classification { Category = UserId.CreateAnonymous().Id, Code = "coins", Summary = "2" });

            userStorage.MoveAnonymousAttributesTo(player);

            // After the move, one record is left for the key and it holds the anonymous value, 2.
            Assert.Equal(2, (int)userStorage.BuildUserRecord(player)["coins"]);
        }

        [Fact]
        public async Task FlushPostsQueuedEventsAndAttributes()
        {
            logger.LogCustomEvent("boss_beaten");
            user.SetCustomAttribute("max_layer", 4);

            IResult result = await manager.SyncSession();

            Assert.True(result.IsSuccessful);
            ReceivedPayload sent = Assert.Single(server.Received);
            // A sync posts to the "data" endpoint with the session's user id in a header, and the
            // queued event and attribute in the body.
            Assert.Equal("data", sent.Endpoint);
            Assert.Equal(manager.Session.Value, sent.Headers["X-Garrinia-User-Identifier"]);
            Assert.Equal("boss_beaten", (string)sent.Body.SelectToken("extras.sessions[0].events[0].d.n"));
            Assert.Equal(4, (int)sent.Body.SelectToken("extras.user.max_layer"));
        }

        [Fact]
        public async Task FlushedEventsAndAttributesAreNotSentAgain()
        {
            logger.LogCustomEvent("boss_beaten");
            user.SetCustomAttribute("max_layer", 4);
            await manager.SyncSession();

            // The server's acks go back once; then there is nothing left to send.
            Assert.True((await manager.SyncSession()).IsSuccessful);
            // The second sync carries the acks for the first send's data but no events.
            Assert.Null(server.Received[1].Body.SelectToken("extras.sessions[0].events[0]"));
            Assert.NotNull(server.Received[1].Body.SelectToken("extras.acks[0]"));
            // With nothing left to send, a third sync fails with ErrorType.Other and sends no
            // request, so the server still holds two payloads.
            IResult nothing = await manager.SyncSession();
            Assert.False(nothing.IsSuccessful);
            Assert.Equal(ErrorType.Other, nothing.ErrorType);
            Assert.Equal(2, server.Received.Count);
        }

        // Acks taken for a send that fails in transport are sent with the next one.
        [Fact]
        public async Task AcksOfAFailedSendGoWithTheNextOne()
        {
            logger.LogCustomEvent("boss_beaten");
            await manager.SyncSession();
            // With the server gone, the next sync fails with NetworkUnavailable.
            server.Dispose();

            Assert.Equal(ErrorType.NetworkUnavailable, (await manager.SyncSession()).ErrorType);
            // The new server takes the old port, so the address in the settings still reaches it.
            using (var again = new GarriniaServer(new Uri(server.BaseUrl).Port))
            {
                Assert.True((await manager.SyncSession()).IsSuccessful);
                Assert.NotNull(Assert.Single(again.Received).Body.SelectToken("extras.acks[0]"));
            }
        }

        [Fact]
        public async Task OfflineFlushFailsWithoutSending()
        {
            logger.LogCustomEvent("boss_beaten");
            // Sequential mode is how this platform reports being offline, and sync then fails
            // before any request is made.
            platform.Mode = ExecutionMode.Sequential;

            IResult result = await manager.SyncSession();

            Assert.Equal(ErrorType.NetworkUnavailable, result.ErrorType);
            Assert.Empty(server.Received);
        }

        [Fact]
        public async Task SettingsReadFromGarriniaConfigurationXml()
        {
            // A null server address leaves the shipped settings file untouched, so these are its
            // own values.
            var config = new GarriniaConfigurationProvider(new Platform(null));

            Assert.Equal("local-api-key", await config.GetApiKey());
            Assert.Equal("http://127.0.0.1:8765/api/v2", await config.GetServerUrl());
            Assert.Equal(8, await config.GetFlushIntervalSeconds());
            Assert.Equal("GarriniaPushChannel", await config.GetPushChannelName());
            Assert.Equal("GarriniaPushService", await config.GetPushServiceName());
        }

        /// <summary>
        /// The platform half 002 gives the core: settings file, device, location, timers,
        /// network mode, key-value store and slideup sink.
        /// </summary>
        private class Platform : IStreamDownloader, ISdkInfo, IRequestRunner, ITimerFactory, IModeProvider, IKeyValueStore, ISlideupManagerPrivate
        {
            private readonly string serverUrl;
            /// <summary>
            /// A random user id for each Platform makes each test instance a different stored user.
            /// </summary>
            private readonly Dictionary<string, string> values = new Dictionary<string, string>
            {
                { "garrinia-user-id", "user-" + Guid.NewGuid().ToString("N") }
            };

            public Platform(string serverUrl)
            {
                this.serverUrl = serverUrl;
            }

            /// <summary>
            /// Starts in Parallel mode, which the core treats as online.
            /// </summary>
            public ExecutionMode Mode { get; set; } = ExecutionMode.Parallel;

            public string DeviceId => "test-device";

            public Task<Stream> DownloadStream(string fileName)
            {
                // The file is loaded by name from the test's output folder.
                XDocument settings = XDocument.Load(Path.Combine(AppContext.BaseDirectory, fileName));
                if (serverUrl != null)
                    settings.Root.Element("GarriniaProductionUrl").Value = serverUrl;
                var stream = new MemoryStream();
                settings.Save(stream);
                // Rewound after saving; otherwise the reader would start at the stream's end and
                // find no settings.
                stream.Position = 0;
                return Task.FromResult<Stream>(stream);
            }

            public Task<DeviceInfo> GetDeviceInfo() => Task.FromResult(new DeviceInfo { Model = "test-phone" });

            public AppInfo GetAppInfo() => new AppInfo { SdkVersion = "1.1.1.1" };

            public LocationData GetLastLocation() => new LocationData();

            public IProgressReporter CreateTimer(Action<object> action, int initialDelayMillis, int delayBetweenIterations)
            {
                // The timer first fires after initialDelayMillis, then every
                // delayBetweenIterations, and TimerReporter lets the core reschedule it through
                // Change.
                return new TimerReporter(new Timer(state => action(state), null, initialDelayMillis, delayBetweenIterations));
            }

            public void Put(string key, string value) => values[key] = value;

            public bool TryGet(string key, out string value) => values.TryGetValue(key, out value);

            /// <summary>
            /// Slideups are dropped, as no test here checks them.
            /// </summary>
            public void AddSlideupInternal(Slideup slideup)
            {
            }
        }

        private class TimerReporter : IProgressReporter
        {
            private readonly Timer timer;

            public TimerReporter(Timer timer)
            {
                this.timer = timer;
            }

            public void Change(int dueMilliseconds, int periodMilliseconds) => timer.Change(dueMilliseconds, periodMilliseconds);
        }
    }
}
