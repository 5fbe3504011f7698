/*
 * Sets up the phone-side services once the host supplies its UI dispatcher, which MessageSystemWP
 * and the integrations use to return to the UI thread. Initialize creates the Xbox Live, store,
 * social, live tile and ad integrations, and starts Garrinia unless the memory test rules it out.
 * It reports network availability to the game at once, on every address change and on request. It
 * also reschedules the come-back toast whenever a savegame loads or the toast setting changes.
 */
using static ElvaRen.Messages.Tentacles2Touch.CoreMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using Template;
using Tentacles.Native;
using UnityEngine;
using System;
using ElvaRen.Messages.Tentacles2Touch.WindowsMessages;
using ElvaRen.Framework;
using ElvaRen.Framework.Sound;
using ElvaRen.Tentacles2Touch;
using Template.Native;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using Windows.Graphics.Display;
using Windows.Storage;
using Microsoft.ElvaRen.Tentacles2.Win8;
using Microsoft.Phone.Info;
using Microsoft.Phone.Scheduler;
using System.Windows.Threading;
using ElvaRen.Framework.RSC;
namespace Microsoft.ElvaRen.Tentacles2.Win8
{
    public static class PluginBootstrapper
    {
        /// <summary>
        /// Stored in static fields so other code can reach each integration after Initialize has
        /// run.
        /// </summary>
        public static XboxLiveIntegration XboxLive;
        public static WindowsStoreIntegration WindowsStore;
        static SocialServices social;
        public static AdIntegration AdIntegration;
        public static GarriniaIntegration GarriniaIntegration = null;
        public static float dpi = 0f;
        public static Dispatcher Dispatcher;

        public static void Initialize(Dispatcher dispatcher)
        {
            // Stored first, because the Register calls below deliver their callbacks through this
            // dispatcher.
            Dispatcher = dispatcher;
            ScreenTools.DefaultDPI = DisplayProperties.LogicalDpi;

            // Queued onto the Unity thread, so the language may still be loading when Initialize
            // returns.
            UnityPlayer.UnityApp.BeginInvoke(LoadLanguages);
            

            XboxLive = new XboxLiveIntegration();
            XboxLive.Initialize();

            WindowsStore = new WindowsStoreIntegration();
            WindowsStore.Initialize();

            social = new SocialServices();
            social.Initialize();

            LiveTiles.BeginLiveTiles();

            NetworkChange.NetworkAddressChanged += NetworkChangeOnNetworkAddressChanged;
            // Called once by hand so the game gets the current status without waiting for an
            // address change.
            NetworkChangeOnNetworkAddressChanged(null, EventArgs.Empty);
            MessageSystemWP.Register<RequestNetworkStatusChanged>(OnRequestNetworkStatus);
            AdIntegration = new AdIntegration();
            AdIntegration.Initialize();

            // Run the memory check before decide to initialize Garrinia, as Garrinia is very memory intense!
            Version osVersion = Environment.OSVersion.Version;
            // The value is cast to long and compared in bytes; for example a limit of 150000000
            // gives lowMem true, so on OS 8.0 Garrinia is not created.
            bool lowMem = (long)(DeviceExtendedProperties.GetValue("ApplicationWorkingSetLimit")) < 190000000;  // 190mb
            // Garrinia is skipped only on a low-memory phone running OS 8.0; any other case starts
            // it.
            if (lowMem && osVersion.Major == 8 && osVersion.Minor == 0)
            {
                // WP8. skip Garrinia
            }
            else
            {
                GarriniaIntegration = new GarriniaIntegration();
                GarriniaIntegration.Initialize();
            }

            // Set after the Garrinia choice, on both branches, so the game can scale down by the
            // same test.
            Core.IsLowMemPhone = lowMem;

            // Both messages lead to the same reschedule, so the toast file follows the latest save
            // data and setting.
            MessageSystemWP.Register<SavegameLoadDone>((m) =>
            {
                ScheduleComeBackToast();
            });

            MessageSystemWP.Register<ToastNotificationsEnabledChanged>((m) =>
            {
                ScheduleComeBackToast();
            });

        }

        /// <summary>
        /// Writes a ".toast" file in the local folder holding the toast time as DateTime.ToBinary,
        /// then the title and text as length-prefixed strings. The file is deleted instead when the
        /// delay is zero or less, the title is blank or toasts are off. The file work is queued on
        /// the Unity thread, while the periodic task is replaced at once on the calling thread, so
        /// the two steps run in no fixed order.
        /// </summary>
        static void ScheduleComeBackToast()
        {
            UnityPlayer.UnityApp.BeginInvoke(() =>
            {
                string title = GlobalLocalizationsManager.Instance.Info.ComeBackToastTitle.Text;
                string text = GlobalLocalizationsManager.Instance.Info.ComeBackToastText.Text;
                // Local time; for example DaysBeforeToastMessage of 3 sets the toast three days
                // from now.
                DateTime toastTime = DateTime.Now.AddDays(TweakableData.Instance.DaysBeforeToastMessage);

                string fileName = Path.Combine(ApplicationData.Current.LocalFolder.Path, ".toast");
                // Any exception here, including one from the data reads in the condition, is
                // caught and ignored.
                try
                {
                    if (TweakableData.Instance.DaysBeforeToastMessage > 0 &&
                        !string.IsNullOrWhiteSpace(title) &&
                        SessionHandler.Instance.SaveGame.ToastNotificationsEnabled)
                    {
                        using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
                        {
                            writer.Write(toastTime.ToBinary());
                            writer.Write(title);
                            writer.Write(text);
                        }
                    }
                    else
                    {
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }
                    }
                }
                catch (Exception)
                {
                }
			});
			// Prepare the toast notification to fire in X days.
            PeriodicTask pTask = ScheduledActionService.Find("ToastMessageTask") as PeriodicTask;

            // An existing task under the same name is removed first, because Add rejects a name
            // that is already scheduled.
            if (pTask != null)
            {
                try
                {
                    ScheduledActionService.Remove("ToastMessageTask");
                }
                catch (Exception)
                {
                    // don't care
                }
            }

            pTask = new PeriodicTask("ToastMessageTask")
            {
                Description = "Tentacles: Enter the mind"
            };

            // Add is outside any try, so a failure here reaches the message callback that asked
            // for the reschedule.
            ScheduledActionService.Add(pTask);
        }

        /// <summary>
        /// Sets the preferred language from the app resources and loads it only when it differs
        /// from the loaded one, so a repeat call does not reload.
        /// </summary>
        static void LoadLanguages()
        {
			global::ElvaRen.Framework.Localization.Localizor.PreferredLanguage = Tentacles.Resources.AppResources.LanguageID;

			global::ElvaRen.Framework.Localization.LanguageID languageToLoad = global::ElvaRen.Framework.Localization.Localizor.IDToLanguage(Tentacles.Resources.AppResources.LanguageID);

			if (global::ElvaRen.Framework.Localization.Localizor.LoadedLanguage != languageToLoad)
			{
				global::ElvaRen.Framework.Localization.Localizor.LoadNewLanguage(languageToLoad);
			}
        }

        /// <summary>
        /// Builds a request for the URL with the given value as its Authorization header.
        /// </summary>
        static HttpWebRequest RequestFactory(string url, string authHeader)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Headers["Authorization"] = authHeader;
            return httpWebRequest;

        }

        /// <summary>
        /// Sender and arguments are ignored; the current availability is sent to the game through
        /// the Unity thread.
        /// </summary>
        static void NetworkChangeOnNetworkAddressChanged(object sender, EventArgs eventArgs)
        {
            MessageSystemWP.Send(new NetworkStatusChanged(NetworkInterface.GetIsNetworkAvailable()));
        }

        /// <summary>
        /// Lets the game ask for the status at any time, through the same path as a real address
        /// change.
        /// </summary>
        static void OnRequestNetworkStatus(RequestNetworkStatusChanged obj)
        {
            NetworkChangeOnNetworkAddressChanged(null, EventArgs.Empty);
        }

    }
}
