using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Messages.Tentacles2Touch;
using Microsoft.ElvaRen.Tentacles2.Win8;
using Microsoft.Phone.Controls;
using RenreNex.Phone;
using UnityEngine;

namespace Tentacles
{
    /// <summary>
    /// The start, doing what the phone app's page did (the page is missing): it makes the phone's UI dispatcher and
    /// root frame, starts the engine's player with the first scene's entry object (the game's Preloader, its art
    /// blank placeholders), then runs frames and the dispatcher's queue until the game quits or the number of frames
    /// given on the command line has run (no number: until it quits). After the first frame (the page's engine-loaded
    /// callback) it hands the dispatcher to PluginBootstrapper; at the stop it closes the SDK's session, as the app's
    /// suspend handler would.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;

            // The phone runs the app in its installed folder, from which the app opens its package's files.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            // The app's local folder and the engine's persistent data path are one folder.
            string data = Environment.GetEnvironmentVariable("PHONE_APP_DATA");
            if (string.IsNullOrEmpty(data))
                data = Path.Combine(AppContext.BaseDirectory, "appdata");
            Environment.SetEnvironmentVariable("PHONE_APP_DATA", data);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
            UnityEngine.Debug.Log("Start: app data in " + data);

            Dispatcher dispatcher = Deployment.Current.Dispatcher;
            System.Windows.Application.Current.RootVisual = new PhoneApplicationFrame { Content = new PhoneApplicationPage() };

            StartPreloader();
            MessageSystem.Register<CoreMessages.CoreComponentsLoaded>(m => UnityEngine.Debug.Log("Start: CoreComponentsLoaded sent"));

            var clock = Stopwatch.StartNew();
            int frame = 0;
            while (frame < frames && !PlayerLoop.QuitRequested)
            {
                PlayerLoop.Step();
                dispatcher.RunPending();
                frame++;
                LogBoot(frame);
                // The page's engine-loaded callback: the first scene has woken and run its first frame.
                if (frame == 1)
                {
                    PluginBootstrapper.Initialize(dispatcher);
                    UnityEngine.Debug.Log("Start: PluginBootstrapper initialized: Xbox Live " + Up(PluginBootstrapper.XboxLive)
                        + ", store " + Up(PluginBootstrapper.WindowsStore) + ", social services and live tile up, ads "
                        + Up(PluginBootstrapper.AdIntegration) + ", SDK hooks " + Up(PluginBootstrapper.GarriniaIntegration));
                }
                // Frames run at the engine's frame rate, so the app's timers and network calls keep pace.
                int ahead = (int)(frame * PlayerLoop.DefaultDeltaTime * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0)
                    Thread.Sleep(ahead);
            }
            UnityEngine.Debug.Log("Start: stopped after " + frame + " frames (" + (PlayerLoop.QuitRequested ? "the game quit" : "frame count reached") + ")");
            if (!Core.coreComponentsCreated)
                UnityEngine.Debug.Log("Start: the boot stopped before CoreComponentsLoaded, at: " + bootState + "; the first exception logged after that line says why");
            // The app's suspend handler: the SDK's session is closed, and its pause timer ends it 5 s later.
            Garrinia.SharedInstance.CloseSession();
            Thread.Sleep(5500);
            // The phone ends the app's process, and with it the game's own threads (its request thread never ends).
            Environment.Exit(0);
            return 0;
        }

        private static string bootState;

        /// <summary>Logs how far the game's boot is whenever it moves: the game's state and Core's component queues.</summary>
        private static void LogBoot(int frame)
        {
            string state = Core.GlobalState + (Core.IsLoaded ? ", Core created" : "");
            if (Core.coreComponentsBeingCreated || Core.coreComponentsCreated)
                state += ", " + Core.PreLevelLoadComponentsLeft + " pre-level-load component(s) left, "
                    + (int)(Core.GetComponentsLoadedFraction() * 100) + "% of all loaded";
            if (state != bootState)
                UnityEngine.Debug.Log("Start: frame " + frame + ": " + state);
            bootState = state;
        }

        private static string Up(object service)
        {
            return service != null ? "up" : "not started";
        }

        /// <summary>
        /// The first scene's entry object, as the scene would load it: the game's Preloader, given its splash and
        /// the two renderers it draws on, all blank (the scene and its art are not shipped).
        /// </summary>
        private static void StartPreloader()
        {
            var entry = new GameObject("Preloader");
            entry.SetActive(false);
            var preloader = entry.AddComponent<Preloader>();
            preloader.splashes = new[] { new SplashEntry { texture = new LocalizedTexture { ElementID = "Splash" } } };
            preloader.fadeToBlackRenderer = BlankRenderer("FadeToBlack", entry);
            preloader.splashRenderer = BlankRenderer("Splash", entry);
            entry.SetActive(true);
        }

        private static Renderer BlankRenderer(string name, GameObject parent)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            var renderer = child.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
            return renderer;
        }
    }
}
