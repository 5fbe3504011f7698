/*
 * Tests the game's backend client against the local GameBackend server. Each test boots the game,
 * points InfrastructureManager at the server through the shipped title settings, and drives the
 * login coroutine by hand. It then checks the calls the server recorded for registration, login,
 * telemetry, receipt validation and tombstones. The constructor records the version data and login
 * status, and Dispose puts them back. Game state is touched under PlayerLoop.Sync so the test
 * thread doesn't run inside an engine frame, and results that arrive asynchronously are polled
 * with fixed limits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using ElvaRen.Framework;
using ElvaRen.LevelSections;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;
using GameServer;
using Lift.Infrastructure;
using Microsoft.ElvaRen.Tentacles2.Win8;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game's backend client shares the game's singletons, its InfrastructureManager and login state with the other
    /// game tests: so its tests run alone, after theirs, on the booted game (Game.Boot).
    /// </summary>
    [CollectionDefinition("Backend", DisableParallelization = true)]
    public class BackendCollection
    {
    }

    /// <summary>
    /// The game's backend client against the backend stand-in: login, telemetry, receipts, tombstones.
    /// The tests put back the backend address and the login status.
    /// </summary>
    [Collection("Backend")]
    public class BackendTests : IDisposable
    {
        /// <summary>
        /// Static and shared by every test, so its Calls list only grows; tests compare against a
        /// count taken just before they act, never against the whole list.
        /// </summary>
        private static readonly GameBackend server = Game.Server;
        private readonly VersionDataBase before;
        /// <summary>
        /// Field initializers run before the constructor body, so this is the status from before
        /// this test's Boot and login.
        /// </summary>
        private readonly LoginStatus statusBefore = Login.Status;

        public BackendTests()
        {
            Game.Boot();
            // Read before Version replaces it, so Dispose can restore whatever the previous test
            // or the game had set.
            before = InfrastructureManager.Instance.VersionData;
            // Each test starts pointed at the shared server; only the call's effect on
            // InfrastructureManager matters here, not its return value.
            Version(server.BaseUrl);
        }

        public void Dispose()
        {
            // Restores the backend address for tests that used Version with another URL, such as
            // the unreachable one.
            InfrastructureManager.Instance.VersionData = before;
            Login.Status = statusBefore;
        }

        /// <summary>The version data the shipped TitleSpecificSettings.xml gives, as Core reads it, pointed at baseUrl.</summary>
        private static VersionDataBase Version(string baseUrl)
        {
            ConfigOverride settings = ConfigOverride.LoadTitleSpecificSettings();
            settings.VersionData.UpdateClientVersion();
            // ChooseUrl is given the address explicitly, so the client talks to baseUrl rather
            // than the address the settings file ships with.
            settings.VersionData.ChooseUrl(baseUrl);
            // Create runs under the engine's lock because frames stepped on the engine's thread
            // may read the manager at the same moment.
            lock (PlayerLoop.Sync)
                InfrastructureManager.Create(settings.VersionData);
            // Set again after Create, so the instance and the returned object hold the same
            // version data.
            InfrastructureManager.Instance.VersionData = settings.VersionData;
            return settings.VersionData;
        }

        /// <summary>Runs the game's login coroutine to its end and gives the status its callback got.</summary>
        private static LoginStatus AutoLogin(VersionDataBase version)
        {
            LoginStatus? ended = null;
            // The callback is the only place ended gets a value; the loop alone doesn't tell
            // success from failure.
            IEnumerator login = Login.AutoLogin(version, (status, config) => ended = status);
            bool more = true;
            // Up to 3000 steps 5 ms apart, about fifteen seconds plus lock waits; the loop stops
            // as soon as MoveNext reports the coroutine finished.
            for (int i = 0; i < 3000 && more; i++)
            {
                lock (PlayerLoop.Sync)
                    more = login.MoveNext();
                Thread.Sleep(5);
            }
            // If the callback never ran, ended.Value throws InvalidOperationException and the test
            // fails here.
            return ended.Value;
        }

        private static void LogIn()
        {
            // Tests that need a session call this first, so a failed login shows up as this
            // assertion rather than a later, less clear one.
            Assert.Equal(LoginStatus.LoginSuccess, AutoLogin(Version(server.BaseUrl)));
        }

        private static T WaitFor<T>(Func<T> found) where T : class
        {
            // Polls up to 1000 times 10 ms apart, about ten seconds, then calls found once more so
            // the value returned is the latest; that value is null if nothing turned up.
            for (int i = 0; i < 1000 && found() == null; i++)
                Thread.Sleep(10);
            return found();
        }

        /// <summary>The backend calls since the before-th, without the telemetry that goes out on its own time.</summary>
        private static string[] CallsSince(int before)
        {
            // Telemetry is dropped because it goes out on its own schedule and could fall between
            // the expected calls. Example: with Calls holding five entries and before = 3, only
            // the fourth and fifth remain, minus any telemetry.
            return server.Calls.Skip(before).Where(call => call != "/2.0/telemetry").ToArray();
        }

        [Fact]
        public void AutoLoginRegistersLogsInAndTheNextStartLogsInWithTheStoredTokens()
        {
            VersionDataBase version = Version(server.BaseUrl);
            UserProfile profile = InfrastructureManager.Instance.UserProfile;
            // Unloading the profile and deleting the local config leave no tokens anywhere, so the
            // first login must go through factory and register.
            profile.UnLoad();
            Login.DeleteLocalConfig();
            int before = server.Calls.Count;

            Assert.Equal(LoginStatus.LoginSuccess, AutoLogin(version));
            Assert.Equal(new[] { "/2.0/factory", "/2.0/register", "/2.0/login" }, CallsSince(before));
            string token = profile.AccessToken;

            // The next start: nothing in memory, the tokens come from the encrypted file.
            profile.UnLoad();
            // The config file written by the first login is kept this time, so only the login call
            // is expected and the access token must match.
            before = server.Calls.Count;
            Assert.Equal(LoginStatus.LoginSuccess, AutoLogin(version));
            Assert.Equal(new[] { "/2.0/login" }, CallsSince(before));
            Assert.Equal(token, profile.AccessToken);
        }

        [Fact]
        public void WithTheBackendDownLoginFailsAndTheGameStaysOffline()
        {
            string down;
            // Disposing the server at once leaves an address with nothing answering, so the login
            // below cannot reach a backend.
            using (var gone = new GameBackend())
                down = gone.BaseUrl;
            InfrastructureManager.Instance?.UserProfile.UnLoad();

            Assert.Equal(LoginStatus.LoginFailed, AutoLogin(Version(down)));
            Assert.Equal(LoginStatus.LoginFailed, Login.Status);
        }

        [Fact]
        public void AGameMessageBecomesItsTelemetryEventInTheNextBatch()
        {
            // The login starts the session's telemetry (T2Telemetry), which turns game messages into events.
            LogIn();
            // Both messages are sent and the flush requested inside one lock, so the events are
            // queued before the batch goes out.
            lock (PlayerLoop.Sync)
            {
                MessageSystem.Send(new ElvaRen.Messages.CommerceMessages.FreeGoldAdded("Backend_Gift", 7));
                MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.FocusLost());
                // The batch goes out when flushed.
                new ServiceRequest().Flush();
            }

            // The gift may arrive in any batch, since telemetry also leaves on its own time, so
            // the search is over all recorded batches.
            JArray batch = WaitFor(() => server.TelemetryBatches.FirstOrDefault(b => b.Any(e => (string)e["Reason"] == "Backend_Gift")));
            Assert.NotNull(batch);
            JToken gift = batch.First(e => (string)e["Reason"] == "Backend_Gift");
            Assert.Equal("Gold_Receive", (string)gift["EventType"]);
            Assert.Equal("7", (string)gift["Amount"]);
            // The event carries the session id of the profile that LogIn logged in.
            Assert.Equal(InfrastructureManager.Instance.UserProfile.SessionId, (string)gift["SessionID"]);
            // Losing focus is reported as a focus loss.
            JArray focus = WaitFor(() => server.TelemetryBatches.FirstOrDefault(b => b.Any(e => ((string)e["EventType"]).StartsWith("Client_Focus"))));
            // Matched by prefix first, then the exact event type is checked.
            Assert.Equal("Client_FocusLost", (string)focus.First(e => ((string)e["EventType"]).StartsWith("Client_Focus"))["EventType"]);
        }

        // A telemetry batch takes a payload only while the batch stays within its size, except that an empty batch
        // takes any payload, so none is dropped.
        [Fact]
        public void ABatchStaysWithinItsSizeAndAnEmptyOneTakesAnyPayload()
        {
            // Both batches have a size of 20. A first 10-character payload fits, a second one is
            // refused, and the batch keeps only the first; the empty batch still takes 30
            // characters.
            ServiceRequestBatch batch = new ServiceRequestBatch(new Uri("http://127.0.0.1/telemetry"), null, null, 20, TimeSpan.FromSeconds(10), null);
            ServiceRequestBatch fresh = new ServiceRequestBatch(new Uri("http://127.0.0.1/telemetry"), null, null, 20, TimeSpan.FromSeconds(10), null);

            Assert.True(batch.AddPayload("0123456789"));
            Assert.False(batch.AddPayload("0123456789"));
            Assert.True(fresh.AddPayload(new string('x', 30)));
            Assert.Equal("0123456789", batch.Payload);
        }

        /// <summary>The app's receipt check (a class internal to the app), as its store integration runs it after a purchase.</summary>
        private static bool Validate(string receipt)
        {
            bool? valid = null;
            // The type is looked up by name in the app's assembly, because it isn't visible to the
            // tests.
            Type validator = typeof(WindowsStoreIntegration).Assembly.GetType("Microsoft.ElvaRen.Tentacles2.Win8.RecepitValidator");
            // Built with the receipt and a null second argument; Validate reports through the
            // callback, which the loop below waits on for about ten seconds.
            validator.GetMethod("Validate").Invoke(Activator.CreateInstance(validator, receipt, null), new object[] { new Action<bool>(ok => valid = ok) });
            for (int i = 0; i < 1000 && valid == null; i++)
                Thread.Sleep(10);
            return valid.Value;
        }

        [Fact]
        public void ReceiptIsPostedForValidationAndOnlyA200AnswerCounts()
        {
            LogIn();
            const string receipt = "<Receipt><ProductReceipt ProductId=\"tentacles.gold.small\" /></Receipt>";
            int before = server.Calls.Count;

            // By default the server refuses receipts, and the check makes exactly one call to the
            // validate route.
            Assert.False(Validate(receipt));
            Assert.Equal(new[] { "/2.0/receipt/validate" }, CallsSince(before));

            server.AcceptReceipts = true;
            try
            {
                Assert.True(Validate(receipt));
            }
            finally
            {
                // Reset in finally so later tests on the shared server see refusals again even if
                // the assertion fails.
                server.AcceptReceipts = false;
            }
        }

        /// <summary>A level section, as the section's scene holds it, with its database entry.</summary>
        private static LevelSection Section(string name)
        {
            var go = new GameObject(name);
            // Kept inactive while the component is added and its database entry set, so the
            // component's activation code only runs once sectionID is in place.
            go.SetActive(false);
            LevelSection section = go.AddComponent<LevelSection>();
            section.databaseReference = ScriptableObject.CreateInstance<LevelSectionDatabaseEntry>();
            section.databaseReference.sectionID = name;
            go.SetActive(true);
            return section;
        }

        [Fact]
        public void TombstonePostedAtADeathComesBackInTheNextFetch()
        {
            LogIn();
            SaveGame save = SessionHandler.Instance.SaveGame;
            // Saved here and restored in finally, because the test changes both through the shared
            // save and the bus.
            bool wasInPitstop = save.HasBeenInPitstop, wasOnline = SessionHandler.IsOnline;
            LevelSection section = Section("Backend_Section");
            GameObject lemmy = new GameObject("Lemmy"), marker = new GameObject("Tombstone"), camera = new GameObject("MainCamera");
            TombstoneHandler handler;
            lock (PlayerLoop.Sync)
                handler = MonoRSCSingleton<TombstoneHandler, TombstoneHandler.Creator>.Instance;
            Transform prefabBefore = handler.TombstonePrefab;
            try
            {
                lock (PlayerLoop.Sync)
                {
                    // The marker prefab, its face on a renderer; the creature where it died; the level's camera.
                    marker.SetActive(false);
                    TombstonePickup pickup = marker.AddComponent<TombstonePickup>();
                    MeshRenderer face = marker.AddComponent<MeshRenderer>();
                    face.sharedMaterial = new Material(Shader.Find("Diffuse"));
                    // The private face renderer is set by reflection, since the pickup is built by
                    // hand instead of loaded from a prefab.
                    typeof(TombstonePickup).GetField("_faceRenderer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pickup, face);
                    marker.SetActive(true);
                    handler.TombstonePrefab = marker.transform;
                    lemmy.SetActive(false);
                    lemmy.AddComponent<Lemmy>();
                    // The death position; the fetched marker must come back at this same point.
                    lemmy.transform.position = new Vector3(1, 2, 3);
                    lemmy.SetActive(true);
                    // An already loaded MainCamera is kept; otherwise one is built with its four
                    // private cameras filled by reflection.
                    if (!MainCamera.IsLoaded)
                    {
                        camera.SetActive(false);
                        MainCamera main = camera.AddComponent<MainCamera>();
                        foreach (string name in new[] { "_gameplayInputCam", "_gameplayRenderCam", "_inPitstopBackCam", "_inPitstopCamera" })
                            typeof(MainCamera).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, new GameObject(name).AddComponent<Camera>());
                        camera.SetActive(true);
                    }

                    save.HasBeenInPitstop = true;
                    MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.WindowsMessages.NetworkStatusChanged(true));
                    LevelSection.CurrentSection = section;
                    // The death is sent last, after the pit stop flag, online status and current
                    // section are set, and it leads to the create call awaited below.
                    MessageSystem.Send(new LemmyMessages.LemmyDeath());
                }
                Assert.NotNull(WaitFor(() => server.Calls.FirstOrDefault(call => call == "/2.0/tombstone/create")));

                var sprint = new SprintData();
                // The sprint lists the section by name, and the wait below expects a marker with a
                // backend id for it.
                sprint.entries.Add(section.name);
                lock (PlayerLoop.Sync)
                    MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SectionMessages.SprintDataLoaded(sprint));

                // Placed in the section: the player's own marker and, once fetched, the one the backend gave back.
                TombstonePickup fetched = WaitFor(() =>
                {
                    lock (PlayerLoop.Sync)
                    {
                        // Placement is retried on each poll until a marker carrying an id appears;
                        // the true argument also searches inactive children.
                        handler.PlaceTombstones(new List<LevelSection> { section });
                        return section.GetComponentsInChildren<TombstonePickup>(true).FirstOrDefault(p => p.Tombstone != null && p.Tombstone.Id != null);
                    }
                });
                Assert.NotNull(fetched);
                Assert.Equal(section.name, fetched.Tombstone.level);
                // Compared as a local position, against the death point set on the creature.
                Assert.Equal(new Vector3(1, 2, 3), fetched.transform.localPosition);
            }
            finally
            {
                lock (PlayerLoop.Sync)
                {
                    save.HasBeenInPitstop = wasInPitstop;
                    handler.TombstonePrefab = prefabBefore;
                    MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.WindowsMessages.NetworkStatusChanged(wasOnline));
                    // All four objects are destroyed, including the camera object even when it
                    // stayed empty because a MainCamera was already loaded.
                    foreach (GameObject go in new[] { section.gameObject, lemmy, marker, camera })
                        UnityEngine.Object.DestroyImmediate(go);
                }
            }
        }
    }
}
