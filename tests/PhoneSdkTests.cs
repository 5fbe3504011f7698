/*
 * Runs the phone SDK's tests against a local server replacement that records each payload the SDK
 * sends. GarriniaTestServer starts that server once, rewrites the settings file so the shared SDK
 * instance is built pointing at it with a one-second flush, and then restores the file. Each test
 * counts the payloads already received, drives the SDK, and waits for a later payload matching a
 * JSON query. Because the server and SDK instance are shared, tests use unique names or pick the
 * newest match so that data left by earlier tests cannot satisfy them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Analytics.Data;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Notification;
using Newtonsoft.Json.Linq;
using RenreNex.PCL.Models.Incoming;
using RenreNex.PCL.Models.Incoming.Cards;
using RenreNex.PCL.Results;
using RenreNex.Phone;
using RenreNex.Phone.Managers;
using SdkServer;
using Xunit;

namespace Tests
{
    /// <summary>The tests that read GarriniaConfiguration.xml or use Garrinia.SharedInstance run one at a time.</summary>
    [CollectionDefinition("Garrinia")]
    public class GarriniaCollection
    {
    }

    /// <summary>
    /// One SDK server replacement for the test run. Garrinia.SharedInstance is made once, while its
    /// settings file (GarriniaConfiguration.xml in the app's folder) points at that server and
    /// flushes every second; the shipped file is put back once the SDK has read it.
    /// </summary>
    public static class GarriniaTestServer
    {
        /// <summary>
        /// Start runs at most once per process, on the first read of Server or Sdk, and every test
        /// class shares its result.
        /// </summary>
        private static readonly Lazy<GarriniaServer> server = new Lazy<GarriniaServer>(Start);

        public static GarriniaServer Server { get { return server.Value; } }

        public static IGarrinia Sdk
        {
            // Reading server.Value first forces Start, so the settings file is rewritten before
            // SharedInstance is first built.
            get { return server.Value == null ? null : Garrinia.SharedInstance; }
        }

        private static GarriniaServer Start()
        {
            var started = new GarriniaServer();
            // The root frame with a page is set before the SDK instance is made.
            Application.Current.RootVisual = new PhoneApplicationFrame { Content = new PhoneApplicationPage() };
            string file = Path.Combine(AppContext.BaseDirectory, "GarriniaConfiguration.xml");
            // The shipped text is kept so the finally block can restore the file even if parsing,
            // saving or SDK creation throws.
            string shipped = File.ReadAllText(file);
            try
            {
                XDocument settings = XDocument.Parse(shipped);
                // Both elements must exist in the shipped file; if one is missing, Element returns
                // null, the assignment throws, and the file is still restored.
                settings.Root.Element("GarriniaProductionUrl").Value = started.BaseUrl;
                settings.Root.Element("FlushIntervalSeconds").Value = "1";
                settings.Save(file);
                // The SDK reads its settings as it is made.
                Assert.NotNull(Garrinia.SharedInstance);
            }
            finally
            {
                File.WriteAllText(file, shipped);
            }
            return started;
        }
    }

    /// <summary>The SDK jobs through Garrinia.SharedInstance against the server replacement.</summary>
    [Collection("Garrinia")]
    public class PhoneSdkTests
    {
        /// <summary>
        /// Each test instance gets the same server and SDK, so payloads from earlier tests stay in
        /// Received.
        /// </summary>
        private readonly GarriniaServer server = GarriniaTestServer.Server;
        private readonly IGarrinia sdk = GarriniaTestServer.Sdk;

        private static IEnumerable<JToken> Sessions(ReceivedPayload payload)
        {
            // Payloads with no extras.sessions array yield an empty sequence rather than failing.
            return payload.Body.SelectTokens("extras.sessions[*]");
        }

        private static IEnumerable<JToken> Events(ReceivedPayload payload, string type)
        {
            // Keeps only the events whose "n" field equals the given type code.
            return payload.Body.SelectTokens("extras.sessions[*].events[*]").Where(e => (string)e["n"] == type);
        }

        [Fact]
        public async Task SessionOpenedAndClosed_ServerReceivesStartAndEnd()
        {
            // The count taken before acting is passed to WaitFor as the starting point for
            // matching payloads.
            int seen = server.Received.Count;
            Assert.True(sdk.OpenSession());
            ReceivedPayload opened = await server.WaitFor(p => Sessions(p).Any(s => s["end_time"] == null), seen);
            // Several sessions can still be open in one payload, so the one with the latest
            // start_time is taken. For example, with open sessions starting at 10 and 12, the guid
            // of the one starting at 12 is used.
            string current = (string)Sessions(opened).Where(s => s["end_time"] == null).OrderBy(s => (double)s["start_time"]).Last()["guid"];

            Assert.True(sdk.CloseSession());

            // The session ends when nothing resumes it within 5 seconds; the next flush carries its end.
            Assert.NotNull(await server.WaitFor(p => Sessions(p).Any(s => (string)s["guid"] == current && s["end_time"] != null), seen, 15000));
        }

        [Fact]
        public async Task ChangedUserIsInTheNextPayload()
        {
            // A fresh name per run keeps a header sent by an earlier test from matching.
            string user = "player-" + Guid.NewGuid().ToString("N");
            int seen = server.Received.Count;

            sdk.ChangeUser(user);

            // ContainsKey is checked first because the indexer would throw on payloads without the
            // header.
            Assert.NotNull(await server.WaitFor(p => p.Headers.ContainsKey("X-Garrinia-User-Identifier") && p.Headers["X-Garrinia-User-Identifier"] == user, seen));
        }

        [Fact]
        public async Task TimerFlushesLoggedEvents()
        {
            // The unique name identifies this event among all events flushed during the run.
            string name = "timer_" + Guid.NewGuid().ToString("N");
            Assert.True(sdk.EventLogger.LogCustomEvent(name));

            // No flush is asked for: the flush timer (every second here) sends it.
            Assert.NotNull(await server.WaitFor(p => Events(p, "ce").Any(e => (string)e["d"]["n"] == name)));
        }

        [Fact]
        public async Task FeedbackIsPostedToFeedback_EmptyMessageRefused()
        {
            IResult sent = await sdk.SubmitFeedback("player@example.com", "Love the tentacles", true);
            IResult empty = await sdk.SubmitFeedback("player@example.com", " ", false);

            Assert.True(sent.IsSuccessful);
            // Single requires exactly one feedback payload in the whole run, so the
            // whitespace-only submission must never reach the server.
            ReceivedPayload feedback = Assert.Single(server.Received, p => p.Endpoint == "feedback");
            Assert.Equal("Love the tentacles", (string)feedback.Body["feedback"]["message"]);
            Assert.True((bool)feedback.Body["feedback"]["is_bug"]);
            Assert.Equal(ErrorType.ArgumentError, empty.ErrorType);
        }

        [Fact]
        public async Task FeedCardsAreParsedIntoTheirClasses()
        {
            // The card is queued on the server before the feed is requested.
            server.PutCard(JObject.Parse("{type: 'short_news', id: 'card-7', title: 'New abyss', description: 'Dive deeper', url: 'http://127.0.0.1/news'}"));

            IResult feed = await sdk.RequestFeed();

            Assert.True(feed.HasCards);
            ShortNews news = Assert.IsType<ShortNews>(feed.Cards.Single(card => card.Id == "card-7"));
            Assert.Equal("New abyss", news.Title);
        }

        [Fact]
        public async Task SlideupShownInPopup_ImpressionAndClickLogged()
        {
            var factory = new ControlFactory();
            // The factory is set before the request so the slideup is built through it.
            sdk.SlideupManager.SlideupControlFactory = factory;
            server.PutSlideup(JObject.Parse("{message: 'Double coins today', slide_from: 'TOP', campaign_id: 'camp-8'}"));
            int seen = server.Received.Count;

            await sdk.RequestSlideup();
            // The factory's task completes when a control is first built; the wait fails after 10
            // seconds.
            UserControl shown = await factory.Shown.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal("Double coins today", factory.Slideup.Message);
            // Pending dispatcher work is run before the tap and again after it, so the impression
            // and click are processed before the flush.
            Deployment.Current.Dispatcher.RunPending();
            shown.RaiseTap();
            Deployment.Current.Dispatcher.RunPending();
            await sdk.RequestDataFlush();

            // Only the first campaign id of each event is compared.
            Func<JToken, bool> forCampaign = e => (string)e["d"]["campaign_ids"][0] == "camp-8";
            Assert.NotNull(await server.WaitFor(p => Events(p, "si").Any(forCampaign), seen));
            Assert.NotNull(await server.WaitFor(p => Events(p, "sc").Any(forCampaign), seen));
        }

        [Fact]
        public async Task ToastsOn_ChannelUriSentAsPushToken_PushOpenLogged()
        {
            int seen = server.Received.Count;

            sdk.PushManager.ToastOptInStatus = true;
            // The query value camp%2D9 decodes to camp-9, the cid the push-open event is expected
            // to carry.
            sdk.PushManager.NavigationEvent(null, new NavigationEventArgs(new Uri("/MainPage.xaml?_ab_pn_cid=camp%2D9", UriKind.Relative)));
            await sdk.RequestDataFlush();

            // The channel is looked up by name so its URI can be compared with the push_token sent
            // to the server.
            string channelUri = HttpNotificationChannel.Find("GarriniaPushChannel").ChannelUri.ToString();
            ReceivedPayload sent = await server.WaitFor(p => Events(p, "pc").Any(e => (string)e["d"]["cid"] == "camp-9"), seen);
            Assert.Equal(channelUri, (string)sent.Body["extras"]["device"]["push_token"]);
        }

        [Fact]
        public async Task DeviceInfoInThePayload()
        {
            int seen = server.Received.Count;

            await sdk.RequestFeed();

            // The first payload after the count is taken, whatever its endpoint.
            JToken device = (await server.WaitFor(p => true, seen)).Body["extras"]["device"];
            Assert.Equal("Stand-in " + Environment.MachineName, (string)device["model"]);
            Assert.Equal(Environment.OSVersion.ToString(), (string)device["operating_system"]);
            Assert.NotNull(device["locale"]);
            Assert.False(string.IsNullOrEmpty((string)device["time_zone"]));
        }

        /// <summary>The app's slideup view: a plain control, handed to the test once shown.</summary>
        private class ControlFactory : ISlideupControlFactory
        {
            public readonly TaskCompletionSource<UserControl> Shown = new TaskCompletionSource<UserControl>();
            public Slideup Slideup;

            public UserControl GetSlideupControl(Slideup slideup)
            {
                Slideup = slideup;
                var control = new UserControl();
                // TrySetResult leaves the first control as the result and does not throw if
                // another slideup is built later.
                Shown.TrySetResult(control);
                return control;
            }
        }
    }
}
