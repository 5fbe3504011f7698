/*
 * Starts the game's core and follows its high-level flow. On Awake it sets up logging and the
 * infrastructure layer, subscribes to time, pitstop, death and back-navigation messages, and from
 * then on keeps a coarse global state from those messages. CreateCoreComponents fills two ordered
 * queues of loaders. The first queue must drain before AllowLevelLoad turns true, and the second
 * finishes afterwards. Entries are either all loaded in one call or loaded one per
 * LoadNextComponent call, gated by the running loader's AllowLoadingNext. When both queues are
 * empty it moves to StartupFlow and sends CoreComponentsLoaded. Each frame Update works out
 * AnyKeyIsDown from mouse and touch input that misses the UI, and RestartLevel tears down the
 * current run and starts a new one.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Fabric;
using ElvaRen.Messages.Tentacles2Touch;
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Tentacles2Touch.Advertising;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;
using ElvaRen.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.CoreMessages;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SprintFlow;
using ElvaRen.LevelSections;


public class Core : MonoSingleton<Core>
{

    /// <summary>
    /// Only this class sets the state: Preloader in Awake, CreatingCore in CreateCoreComponents,
    /// StartupFlow when the queues empty, and the rest from flow messages. LoadingUnity is only the
    /// initial value.
    /// </summary>
    public enum State { LoadingUnity, Preloader, CreatingCore, StartupFlow, InPitstop, InGameplay, DeathFlow }

    /// <summary>
    /// Version data passed to InfrastructureManager.Create when the override does not ask for its
    /// own version data.
    /// </summary>
    public class LiveVersion : VersionData
    {
        public LiveVersion()
        {
            BaseUrl = "https://tentacles2-service.example";
        }
    }

    /// <summary>
    /// Starts as a default instance and is replaced in CreateCoreComponents when title-specific
    /// settings load. Awake and CreateCoreComponents read its flags.
    /// </summary>
    public static ConfigOverride ConfigurationOverride = new ConfigOverride();

    /// <summary>
    /// Cleared and recomputed at the start of every Update, so it reflects only the current frame.
    /// </summary>
    public static bool AnyKeyIsDown { get; private set; }
    private static State _globalState = State.LoadingUnity;
    public static State GlobalState
    {
        get { return _globalState; }
        private set
        {
            _globalState = value;
        }
    }


    //Load settings
    public static bool DoLoadUIAsync            = false;
    /// <summary>
    /// The async flags are read only while CreateCoreComponentList builds the queues, so they must
    /// be set before CreateCoreComponents runs. DoLoadFabricAsync has no effect when components
    /// load immediately.
    /// </summary>
    public static bool DoLoadPoolAsync          = false;
    public static bool DoLoadFabricAsync        = false;
    public static bool IsLowMemPhone            = false;

    protected override void Awake()
    {
        // Order matters here: infrastructure is created before the message handlers are
        // registered, and the state moves to Preloader only after both.
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);

        //Logging
        if (!Application.isEditor)
        {
            Log.Instance.SetConsole(true);
        }

        // Setup Infrastructure
        if (ConfigurationOverride.UseOverrideVersionData)
        {
            // Update client versions
            ConfigurationOverride.VersionData.UpdateClientVersion();
            // Client versions are updated on the override data before it is handed to the
            // infrastructure manager.
            Lift.Infrastructure.InfrastructureManager.Create(ConfigurationOverride.VersionData);
        }
        else
        {
            var version = new LiveVersion();
            Lift.Infrastructure.InfrastructureManager.Create(version);
        }

        // Each handler is registered with this instance as its owner, so they follow this object's
        // registration rather than a static one.
        MessageSystem.Register<TimeMessages.TimeStarted>(TimeStarted, this);
        MessageSystem.Register<TimeMessages.TimeStopped>(TimeStopped, this);
        MessageSystem.Register<BeforePrePitStop>(BeforePrePitStop, this);
        MessageSystem.Register<EnterPitStop>(OnEnterPitstop, this);
        MessageSystem.Register<ExitPitStop>(OnExitPitstop, this);
        MessageSystem.Register<ExitFirstPitStop>(OnExitFirstPitstop, this);
        MessageSystem.Register<LemmyDeath>(OnLemmyDeath, this);
        MessageSystem.Register<NavigateBack>(NavigateBack, this);

        GlobalState = State.Preloader;
    }

    private void NavigateBack(NavigateBack obj)
    {
        // While time is stopped, back quits the app unless the death flow is showing. This check
        // comes before the state check, so a stopped clock wins over the pause-menu case.
        if(_timeStopped && GlobalState != State.DeathFlow)
        {
            Application.Quit();
            return;
        }

        // In these four states back opens the pause menu through a PlayMaker broadcast. In
        // LoadingUnity, Preloader and CreatingCore it quits.
        if (GlobalState == State.InGameplay || GlobalState == State.InPitstop || GlobalState == State.StartupFlow || GlobalState == State.DeathFlow)
        {
            PlayMakerFSM.BroadcastEvent("OpenPauseMenu");
        }
        else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Follows TimeStarted and TimeStopped messages. It starts false, so back navigation treats
    /// time as running until a TimeStopped arrives.
    /// </summary>
    private bool _timeStopped = false;

    void TimeStarted(TimeMessages.TimeStarted t)
    {
        _timeStopped = false;
    }

    void TimeStopped(TimeMessages.TimeStopped t)
    {
        _timeStopped = true;
    }

    void BeforePrePitStop(BeforePrePitStop message)
    {
        // Unconditional, unlike OnEnterPitstop, which only moves out of StartupFlow.
        GlobalState = State.InPitstop;
    }

    void OnEnterPitstop(EnterPitStop message)
    {
        // Any other state is left as it is, for example InGameplay set by an earlier exit.
        if (GlobalState == State.StartupFlow)
        {
            GlobalState = State.InPitstop;
        }
    }

    void OnExitPitstop(ExitPitStop message)
    {
        // Both exit messages lead to gameplay, whichever pitstop was left.
        GlobalState = State.InGameplay;
    }

    void OnExitFirstPitstop(ExitFirstPitStop message)
    {
        GlobalState = State.InGameplay;
    }

    void OnLemmyDeath(LemmyDeath message)
    {
        // DeathFlow stays until a pitstop message changes it, and it keeps back navigation on the
        // pause menu even while time is stopped.
        GlobalState = State.DeathFlow;
    }

    void Update()
    {
        // checkedUI makes the UI hit test run at most once per frame for new mouse presses.
        // isButtonOverUI carries that one result to the other buttons.
        bool checkedUI = false;
        bool isButtonOverUI = false;
        AnyKeyIsDown = false;

        // Mouse buttons 0 to 2. A press that is not over UI both sends AnyInput and sets the flag.
        for (int i = 0; i < 3; i++)
        {
            if (Input.GetMouseButtonDown(i))
            {
                if (!checkedUI)
                {
                    isButtonOverUI = UIController.CheckForInterfaceHitGUIFront(Input.mousePosition);
                    checkedUI = true;
                }

                if (!isButtonOverUI)
                {
                    MessageSystem.Send(new AnyInput());
                    AnyKeyIsDown = true;
                }
            }
            

            // Held buttons only set AnyKeyIsDown and send no message. If no press happened this
            // frame, the UI test runs here instead.
            if (Input.GetMouseButton(i))
            {
                if (!checkedUI)
                {
                    isButtonOverUI = UIController.CheckForInterfaceHitGUIFront(Input.mousePosition);
                }

                if (!isButtonOverUI)
                {
                    AnyKeyIsDown = true;
                }
            }
        }

        // This only works on touch input
        checkedUI = false;

        // Same pattern as the mouse loop: Began sends AnyInput, while Moved and Stationary only
        // keep AnyKeyIsDown true.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.touches[i];

            if (touch.phase == TouchPhase.Began)
            {

                if (!checkedUI)
                {
                    isButtonOverUI = UIController.CheckForInterfaceHitGUIFront(touch.position);
                    checkedUI = true;
                }

                if (!isButtonOverUI)
                {
                    MessageSystem.Send(new AnyInput());
                    AnyKeyIsDown = true;
                }

            }

            // Held touches reuse the latest hit-test result once one has been taken; otherwise
            // they test their own position.
            if (touch.phase == TouchPhase.Moved ||
                touch.phase == TouchPhase.Stationary)
            {
                if (!checkedUI)
                {
                    isButtonOverUI = UIController.CheckForInterfaceHitGUIFront(touch.position);
                }

                if (!isButtonOverUI)
                {
                    AnyKeyIsDown = true;
                }
            }
        }

        // I know you just want to quit
        if(Application.platform == RuntimePlatform.WindowsPlayer && Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.Q))
        {
            // Windows player only, with Left Control and Q held together.
            QuitGame();
        }
    }

    
    /// <summary>
    /// Counts only the first queue. Entries that may load during a level load are not included, so
    /// this reaches 0 before loading has fully finished.
    /// </summary>
    public static int    PreLevelLoadComponentsLeft 
    { 
        get 
        { 
            return components.Count;
        } 
    }
    
    // This is true once all the core components have loaded or if they are already created
    public static bool   AllowLevelLoad             
    {
        get
        {
            // True once the first queue is empty, even while componentsAllowedDuringLevelLoad
            // still has entries. Before CreateCoreComponents it is also true, because both queues
            // start empty.
            return components.Count == 0;
        }
    }
    /// <summary>
    /// Set while loading is in progress and cleared when both queues empty. Together with the next
    /// flag, it keeps CreateCoreComponents from building the queues twice.
    /// </summary>
    public static bool coreComponentsBeingCreated = false;
    public static bool coreComponentsCreated = false;
    /// <summary>
    /// Entries that must finish before a level may load. LoadNextComponent always drains this queue
    /// before it starts the second one.
    /// </summary>
    private static readonly Queue<CoreComponentLoader> components = new Queue<CoreComponentLoader>();
    /// <summary>
    /// Loaded after the first queue, and possibly while a level is already loading. The comments
    /// below say the later entries depend on the Lemmy scene being loaded first.
    /// </summary>
    private static readonly Queue<CoreComponentLoader> componentsAllowedDuringLevelLoad = new Queue<CoreComponentLoader>();
    /// <summary>
    /// Total taken once when the list is built. It is the denominator for
    /// GetComponentsLoadedFraction.
    /// </summary>
    private static int coreComponentCount = 0;

    /// <summary>
    /// With true, every component loads inside this call. With false, it only builds the queues,
    /// and callers must then call LoadNextComponent until loading is done.
    /// </summary>
    public static void CreateCoreComponents(bool loadComponentsImmediatly)
    {
        // Later calls, made while loading is running or after it has finished, return without
        // doing anything.
        if (coreComponentsCreated || coreComponentsBeingCreated)
        {
            return;
        }

        // This is set before any loader runs. LoadNextComponent later replaces it with
        // StartupFlow.
        GlobalState = State.CreatingCore;

        float startTime = Time.realtimeSinceStartup;
        coreComponentsBeingCreated = true;

        // Inject potential configuration overrides before we create components
        ConfigOverride cfg = ConfigOverride.LoadTitleSpecificSettings();
        // Title-specific settings replace the default override only when the load returns an
        // object. These flags are copied before the list is built, so the DebugManager branch in
        // CreateCoreComponentList sees the updated setting.
        if(cfg != null)
        {
            ConfigurationOverride = cfg;
        }

        DebugManager.AllowDebugMenu = ConfigurationOverride.AllowDebugMenu;
        BuildVersionInfo.Get().DisableSyncItemsOnline = ConfigurationOverride.DisableSyncItemsOnline;

        CreateCoreComponentList(loadComponentsImmediatly);


        // Load all components immediatly
        if (loadComponentsImmediatly)
        {
            // Uses forced loads, so the loaders' AllowLoadingNext is never waited on in this path.
            LoadAllComponents();
            coreComponentsCreated = true;
        }
    }

    /// <summary>
    /// Queue order is load order, and the comments below record which entries depend on earlier
    /// ones. Entries given a false third argument are the async or coroutine-style loaders.
    /// </summary>
    private static void CreateCoreComponentList(bool loadComponentsImmediatly)
    {
        // The first one creates the Core, so it must go first
        components.Enqueue(new CoreComponentLoader(Create, "Create Core"));

        // This creats the time utils thingy
        components.Enqueue(new CoreComponentLoader(MonoSingleton<TimeUtils>.Create, "TimeUtils"));
        // StaticDataManager
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<StaticDataManager, StaticDataManager.Creator>.Create, "StaticDataManager"));

        components.Enqueue(new CoreComponentLoader(MonoSingleton<PrefabReferenceKeeper>.Create, "PrefabReferenceKeeper"));

        // GLOBAL LOCALIZATIONS READ A LOT FROM STATIC DATA, SO THIS MUST BE BEFORE IT
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<GlobalLocalizationsManager, GlobalLocalizationsManager.Creator>.Create, "GlobalLocalizationManager"));

        // Used by IAP
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Create, "ItemLibrary"));
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<ItemEffectManager, ItemEffectManager.Creator>.Create, "ItemEffectManager"));

        // UserItems
        components.Enqueue(new CoreComponentLoader(MonoSingleton<SessionHandler>.Create, "GameSession"));

        // InfoMessageHandler
        components.Enqueue(new CoreComponentLoader(MonoSingleton<InfoMessageHandler>.Create, "InfoMessageHandler"));

        // Set initial online status
        // This doesnt actually HAVE to be done before the IdentityHandler load, but it looks nicer for some reason, and fail safe
        components.Enqueue(new CoreComponentLoader(ConnectionStatusWidget.Init, "ConnectionStatusWidget"));

        // Idhandler
        components.Enqueue(new CoreComponentLoader(IdentityHandler.CreateAsync, "IdentityHandler", false));

        // Pool manager
        // It has to be initialized BEFORE the NewCloudSync or it will overwrite save data
        if (DoLoadPoolAsync)
        {
            // The async pool loader is passed false, like the other async entries. It keeps its
            // place before ScoreMultiplierHandler either way.
            components.Enqueue(new CoreComponentLoader(PoolManager.LoadPoolsAsync, "PoolManager.LoadPoolsAsync", false));
        }
        else
        {
            components.Enqueue(new CoreComponentLoader(PoolManager.LoadPools, "PoolManager.LoadPools"));
        }

        // Multiplier handler
        // SessionHandler and SaveGame must exist when this component loads
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>.Create, "ScoreMultiplierHandler"));

        // Achievements
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<AchievementsHandler, AchievementsHandler.Creator>.Create, "AchievementsHandler"));

        // Not needed by anyone, does things automatically
        // Hands messages between core objects when transitioning to levels
        components.Enqueue(new CoreComponentLoader(MonoSingleton<LevelLoadingFlow>.Create, "LevelLoadingInTransitionHandler"));

        // Render settings handler
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<RenderSettingsHandler, RenderSettingsHandler.Creator>.Create, "RenderSettingsHandler"));

        // SceneLoadingHandler
        components.Enqueue(new CoreComponentLoader(MonoSingleton<SceneLoadingHandler>.Create, "SceneLoadingHandler"));

        // Eggs and hammers
        components.Enqueue(new CoreComponentLoader(MonoSingleton<EggsAndHammers>.Create, "EggsAndHammers"));

        // Pitstop flow
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<PitStopFlow, PitStopFlow.Creator>.Create, "PitstopFlow"));

        components.Enqueue(new CoreComponentLoader(MonoSingleton<ForceFieldHandler>.Create, "ForceFieldHandler"));

        // Preview Screen
        components.Enqueue(new CoreComponentLoader(FSMMonoRSCSingleton<TransitionManagerGlobal, TransitionManagerGlobal.Creator>.Create, "TransitionManagerGlobal"));

        // Eye of ender
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<EnemyEyeHandler, EnemyEyeHandler.Creator>.Create, "EnemyEyeHandler"));

        // Tombstone handler
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<TombstoneHandler, TombstoneHandler.Creator>.Create, "TombstoneHandler"));

        // Level databases for resource management
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<LevelDatabase, LevelDatabase.Creator>.Create, "LevelDatabase"));
        components.Enqueue(new CoreComponentLoader(MonoRSCSingleton<LevelSectionDatabase, LevelSectionDatabase.Creator>.Create, "LevelSectionDatabase"));

        // Load lemmy at this point to hide pop in of various particles and ui
        // If placed too high, starting time stoppers and doing transitions looks bad
        // If placed too low, there is noticable pop in due to everything loading
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(LoadLemmy, "LoadLemmy"));


        // These must be loaded AFTER lemmy, as they are dependent on lemmy existing when they load
        // Touch VS Mouse
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoRSCSingleton<TouchVSMouseHandler, TouchVSMouseHandler.Creator>.Create, "TouchVSMouseHandler"));
        // UI Controller (Loads Main Menu)
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoRSCSingleton<UIController, UIController.Creator>.Create, "UIController"));



        // Placed after UIController and before the UI scene load, within the entries that run
        // after Lemmy.
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoSingleton<LevelSectionsLoader>.Create, "LevelSectionsLoader"));

        // Loading the UI can be done either synchronous or asynchronously. We always use the synchronous in the editor
        // (due to resource isolation, we cant test the asynchronous loading in the editor otherwise)
        if (DoLoadUIAsync)
        {
            // Async UI loading uses LoadUIAsync, which calls back when the scene operation is
            // done. The sync path loads MainMenu additively straight away.
            componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(LoadUIAsync, "LoadUIAsync", false));
        }
        else
        {
            componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(LoadUI, "LoadUI"));
        }

        // Challenge handler
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoRSCSingleton<ChallengeHandler, ChallengeHandler.Creator>.Create, "ChallengeHandler"));

        // Load sound stuffs
        if (loadComponentsImmediatly)
        {
            // Immediate loading always takes the synchronous audio scene load, whatever
            // DoLoadFabricAsync says.
            componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(FabricSceneTools.LoadFabricScene, "FabricAudioManager"));
        }
        else if (DoLoadFabricAsync)
        {
            componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(FabricSceneTools.LoadFabricSceneAsync, "FabricAudioManagerAsync", false));
        }
        else
        {
            // use synchronous if async is turned off
            componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(FabricSceneTools.LoadFabricScene, "FabricAudioManager"));
        }

        // Pickups
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoRSCSingleton<PickupSpawningHandler, PickupSpawningHandler.Creator>.Create, "PickupSpawningHandler"));

        // Upgrades
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoRSCSingleton<UpgradeHandler, UpgradeHandler.Creator>.Create, "UpgradeHandler"));

        // Cross platform promotion handler
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoSingleton<CrossPlatformPromotionHandler>.Create, "CrossPlatformPromotionHandler"));

        // App focus handler
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoSingleton<AppFocusHandler>.Create, "AppFocusHandler"));

        // Ad Handler
        componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoSingleton<AdHandler>.Create, "AdHandler"));

        // Debug commands menu
        if (DebugManager.AllowDebugMenu)
        {
            // These three are queued only when the debug menu is allowed, and that flag was copied
            // from ConfigurationOverride before this method ran.
            componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoRSCSingleton<DebugManager, DebugManager.Creator>.Create, "DebugManager"));
            componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoSingleton<DebugProfileMenu>.Create, "DebugProfileMenu"));
            componentsAllowedDuringLevelLoad.Enqueue(new CoreComponentLoader(MonoSingleton<DebugCommentSystem>.Create, "DebugCommentSystem"));
        }

        // Computed after every conditional entry is queued. For example, with 25 entries in the
        // first queue and 20 in the second, the total is 45.
        coreComponentCount = components.Count + componentsAllowedDuringLevelLoad.Count;
    }

    /// <summary>
    /// Each forced call dequeues and loads one entry, so this loop runs once per entry and ends
    /// when both queues are empty.
    /// </summary>
    private static void LoadAllComponents()
    {
        while (components.Count > 0 || componentsAllowedDuringLevelLoad.Count > 0)
        {
            LoadNextComponent(true);
        }
    }

    /// <summary>
    /// The last dequeued loader. Its AllowLoadingNext decides whether a non-forced call may start
    /// the next one. It is cleared when loading completes.
    /// </summary>
    private static CoreComponentLoader currentLoadingComponent;
    /// <summary>
    /// Returns true after completion or before any loader has run; otherwise it passes on the
    /// current loader's AllowLoadingNext.
    /// </summary>
    public static bool GetAllowLoadNextComponent()
    {
        if (coreComponentsCreated)
        {
            return true;
        }

        if (currentLoadingComponent == null)
        {
            return true;
        }
        return currentLoadingComponent.AllowLoadingNext;
    }

    public static float GetComponentsLoadedFraction()
    {
        if (coreComponentsCreated)
        {
            return 1;
        }

        if (coreComponentCount == 0)
        {
            // This line will probably never be run as an initialization thing, but I want to be safe
            return 1;
        }

        // Loaded fraction worked out from what remains: with 45 total and 18 still queued, 1 -
        // 18/45 gives 0.6.
        return 1 - ((float)(components.Count + componentsAllowedDuringLevelLoad.Count) / (float)coreComponentCount);
    }

    /// <summary>
    /// Loads the next component - used by RSCSingleton and MonoRSCSingleton where the framework depends on things in the core - cant have all components load instantly.
    /// </summary>
    public static void LoadNextComponent()
    {
        LoadNextComponent(false);
    }

    /// <summary>
    /// Starts at most one loader per call. Without forceLoadNext it waits while the current loader
    /// does not yet allow the next one.
    /// </summary>
    private static void LoadNextComponent(bool forceLoadNext)
    {
        // Do nothing if all components was created
        if (coreComponentsCreated)
        {
            return;
        }

        // The second queue is only touched once the first is empty, which keeps the entries that
        // must finish before a level load ahead of the rest.
        if (components.Count > 0)
        {
            if (currentLoadingComponent == null || currentLoadingComponent.AllowLoadingNext || forceLoadNext)
            {
                currentLoadingComponent = components.Dequeue();
                currentLoadingComponent.LoadComponent();
            }
        }
        else if (componentsAllowedDuringLevelLoad.Count > 0)
        {
            if (currentLoadingComponent == null || currentLoadingComponent.AllowLoadingNext || forceLoadNext)
            {
                currentLoadingComponent = componentsAllowedDuringLevelLoad.Dequeue();
                currentLoadingComponent.LoadComponent();
            }
        }

        // Completion is checked in the same call that dequeued the last entry, straight after that
        // entry's LoadComponent returns.
        if (components.Count == 0 && componentsAllowedDuringLevelLoad.Count == 0)
        {
            currentLoadingComponent = null;
            // After completion the state becomes StartupFlow and both flags change, so later
            // LoadNextComponent calls return early and CoreComponentsLoaded is sent only once.
            components.Clear();
            componentsAllowedDuringLevelLoad.Clear();
            GlobalState = State.StartupFlow;
            coreComponentsCreated = true;
            coreComponentsBeingCreated = false;
            MessageSystem.Send(new CoreComponentsLoaded());
        }
    }


    private static void LoadSmartIAPComponents()
    {
        Application.LoadLevelAdditive("SmartIAP");
    }

    private static void LoadLemmy()
    {
        Application.LoadLevelAdditive("Lemmy");
    }

    private static void LoadUI()
    {
        Application.LoadLevelAdditive("MainMenu");
    }

    /// <summary>
    /// Polls the additive load once per frame and calls the callback only after isDone, so the
    /// loader that owns this coroutine knows when MainMenu is loaded.
    /// </summary>
    private static IEnumerator LoadUIAsync(Action callback)
    {
        var operation = Application.LoadLevelAdditiveAsync("MainMenu");
        while (!operation.isDone)
        {
            yield return null;
        }
        callback();
    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    #region Core Utils

    /// <summary>
    /// Hands the scene straight to LevelLoadingFlow, which must already exist, so this is only
    /// valid after core loading has created it.
    /// </summary>
    public static void LoadLevel(SceneAsset level)
    {
        MonoSingleton<LevelLoadingFlow>.Instance.StartLoadLevelFlow(level, true);
    }

    public static void RestartLevel(SprintTier desiredTier)
    {
        
        // A null tier falls back to the current tier.
        desiredTier = desiredTier ?? SprintTier.CurrentTier;

        // Tell Lemmy To Die
        if (GlobalState == State.InGameplay)
        {
            // Death is made final only during gameplay. In pitstop, death or startup states the
            // restart goes ahead without it.
            Lemmy.Instance.healthLogic.DeathIsFinal();
        }

        // The score is checked in and the level session cashed in before GameEnded is sent, so
        // listeners to that message see a finished session.
        MonoSingleton<SessionHandler>.Instance.CheckInScore(true);
        MonoSingleton<SessionHandler>.Instance.CashInLevelSession();

        MessageSystem.Send(new GameEnded());

        // Input disables, open panels, FSMs and time stoppers are all flushed so that the new run
        // does not inherit blocked input or a paused clock.
        LemmyTouchInput.FlushDisableInputs();
        MonoRSCSingleton<UIController, UIController.Creator>.Instance.CloseAllPanelsImmediate();

        // Reset all fsms
        PlayMakerFSM.BroadcastEvent("ResetFSM");
        PlayMakerGlobals.Instance.Variables.FindFsmInt("LastSprintNumber").Value = -999;

        TimeUtils.FlushTimeStoppers();
        // The chosen tier is written to the save before the reload or sprint flow reads it.
        MonoSingleton<SessionHandler>.Instance.SaveGame.ActiveTier = desiredTier.TierIndex;

        // The time spent in the sprint is cast to int before it is sent.
        MessageSystem.Send(new RestartLayer((int)SessionHandler.SprintSession.TimeInSprint));

        // Endless mode with an endless tier reloads the endless scene. Because && binds tighter
        // than ||, the next branch means EndlessRunner with a non-endless tier, or a forced intro
        // in any mode. Every other case restarts the sprint flow in place, with no scene load.
        if (MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.Endless && desiredTier.IsEndless)
        {
            MonoSingleton<LevelLoadingFlow>.Instance.StartLoadLevelFlow(MonoRSCSingleton<LevelDatabase, LevelDatabase.Creator>.Instance.endlessAsset, true);
        }
        else if(MonoSingleton<SessionHandler>.Instance.GameMode == GameMode.EndlessRunner && !desiredTier.IsEndless || MonoSingleton<SessionHandler>.Instance.ForceIntroOnRestart)
        {
            MonoSingleton<LevelLoadingFlow>.Instance.StartLoadLevelFlow(MonoRSCSingleton<LevelDatabase, LevelDatabase.Creator>.Instance.campaignAsset, true);
        }
        else
        {
            MessageSystem.Send(new ResetSprintFlow(desiredTier));


            MessageSystem.Send(new StartSprintFlow());
        }
    }

    #endregion

}
