using System;
using System.Collections.Generic;
using System.IO;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using Xunit;

/// <summary>
/// The engine, the bus, Core and the game's singletons are static: the tests that use them share one booted game.
/// The "Engine" collection boots it before its first test; the App and Backend collections call Game.Boot().
/// </summary>
[CollectionDefinition("Engine")]
public class EngineCollection : ICollectionFixture<EngineCollection>
{
    public EngineCollection() { Game.Boot(); }
}

/// <summary>
/// The game's first scene: the Preloader (given its splash and renderers, blank, as Program does), with the one set of
/// prefab and tuning data every test reads, where the (not shipped) scenes and assets held it, or over the shipped
/// data (ElvaRen/Resources) where the tests need more: the level database's level scene names, the
/// transition's clips, the sprint tiers, the multiplier tiers, the default gear, the challenges, the localizations;
/// and the game's backend (the stand-in). Runs frames until Core has sent
/// CoreComponentsLoaded, the Preloader has loaded the campaign level and the player's identity is loaded.
/// </summary>
public static class Game
{
    public static readonly GameServer.GameBackend Server = new GameServer.GameBackend();
    public static readonly List<int> FirstQueueLeft = new List<int>();
    public static readonly List<float> LoadedFraction = new List<float>();
    public static int LoadedMessages;
    public static Core.State StateWhenLoaded;
    public static bool PreloaderGone;
    public static string FirstLevel;
    /// <summary>The level's start pit stop (inactive), which the tests' runs leave: its ExitPitStop starts no sprint.</summary>
    public static PitStop StartPitStop;

    static bool ran;

    public static void Boot()
    {
        if (ran) return;
        ran = true;
        LevelDatabase levels = Resources.Load<LevelDatabase>("Core/RSC_LevelDatabase");
        levels.campaignAsset = new SceneAsset { SceneName = "Campaign" };
        levels.endlessAsset = new SceneAsset { SceneName = "Endless" };
        TransitionManagerGlobal transition = Resources.Load<TransitionManagerGlobal>("Core/RSC_TransitionManagerGlobal");
        transition.animation = transition.gameObject.AddComponent<Animation>();
        foreach (string clip in new[] { "in", "loop", "out" }) transition.animation.AddClip(new AnimationClip(), clip);
        transition.startTransitionAnimationClip = "in";
        transition.midTransitionLoopAnimationClip = "loop";
        transition.endTransitionAnimationClip = "out";
        TweakableData data = TweakableData.Instance;
        data.SprintTiers = new[]
        {
            new SprintTier { tierName = new LocalizedString { ElementID = 1001 }, RequiredEyesToComplete = 50, MinimumDurationBetweenPitstops = 40, PerDeathAddedDifficulty = 15 },
            new SprintTier { tierName = new LocalizedString { ElementID = 1002 }, RequiredEyesToComplete = -1, MinimumDurationBetweenPitstops = 40, PerDeathAddedDifficulty = 15 },
        };
        data.EndlessTier = new SprintTier { RequiredEyesToComplete = -1 };
        data.MultiplierTiers = new[] { 10f, 20f };
        data.spawnReviveTokenStockpileModifier = new AnimationCurve(new Keyframe(0, 1), new Keyframe(5, 0));
        data.GuestName = LocalizedString.Empty;
        ItemLibrary library = Resources.Load<ItemLibrary>("Core/RSC_ItemLibrary");
        library.DefaultGear = new ItemTypeGear[Enum.GetValues(typeof(VanityType)).Length];
        for (int i = 0; i < library.DefaultGear.Length; i++)
            library.DefaultGear[i] = Item<ItemTypeGear>("DefaultGear" + (VanityType)i, (ItemCategory)((int)ItemCategory.Body << i));
        library.ReviveToken = Item<ItemTypeReviveToken>("ReviveToken", ItemCategory.ReviveToken);
        library.shieldResource = Item<ItemTypePowerResource>("ShieldAmmo", ItemCategory.PowerResource);
        library.bombResource = Item<ItemTypePowerResource>("BombAmmo", ItemCategory.PowerResource);
        library.bezerkResource = Item<ItemTypePowerResource>("BezerkAmmo", ItemCategory.PowerResource);
        ChallengeHandler challenges = Resources.Load<ChallengeHandler>("Core/RSC_ChallengeHandler");
        challenges.challengeLibrary = new List<BaseChallenge>
        {
            Challenge<ChallengeSingleRunKillEnemy>("KillTwo", 2, 0f),
            Challenge<ChallengeSingleRunKillEnemy>("KillFive", 5, 1f),
        };
        challenges.ProceduralKillEnemyBlueprint = Challenge<ChallengeSingleRunKillEnemy>("ProceduralKillEnemy", 0, -1f);
        challenges.ProceduralTakeDamageBlueprint = Challenge<ChallengeSingleRunTakeDamage>("ProceduralTakeDamage", 0, -1f);
        challenges.ProceduralReachMultiplierBluePrint = Challenge<ChallengeReachMultiplier>("ProceduralReachMultiplier", 0, -1f);
        // The languages, a text in each, and the updates (none) the player's language reads.
        GameLocalizationSettings settings = Resources.Load<GameLocalizationSettings>("Localization/LocalizationSettings");
        settings.Languages = new[] { "enUS", "svSE" };
        settings.LanguageMap = new[]
        {
            new LanguageMapping { deviceLanguage = "en-US", gameLanguage = "enUS" },
            new LanguageMapping { deviceLanguage = "sv-SE", gameLanguage = "svSE" },
        };
        Resources.Load<GameLocalizor>("Localization/GameLocalizor - enUS").UpdateText(101, "Play");
        Resources.Load<GameLocalizor>("Localization/GameLocalizor - svSE").UpdateText(101, "Spela");
        Localizor.PreferredLanguage = "en-US";
        LocalizationUpdates updates = Resources.Load<LocalizationUpdates>("Localization/LocalizationUpdates");
        if (updates.Updates == null) updates.Updates = new LanguageUpdate[0];

        // A new player: no save or login of an earlier run.
        foreach (string file in Directory.GetFiles(Application.persistentDataPath))
            if (file.EndsWith("SaveGame") || file.EndsWith("loginConfig.dat")) File.Delete(file);
        Action<CoreMessages.CoreComponentsLoaded> loaded = m => { LoadedMessages++; StateWhenLoaded = Core.GlobalState; };
        MessageSystem.Register(loaded);
        GameObject entry = new GameObject("Preloader");
        entry.SetActive(false);
        Preloader preloader = entry.AddComponent<Preloader>();
        preloader.splashes = new[] { new SplashEntry { texture = new LocalizedTexture() } };
        preloader.fadeToBlackRenderer = BlankRenderer("FadeToBlack", entry);
        preloader.splashRenderer = BlankRenderer("Splash", entry);
        entry.SetActive(true);
        for (int frame = 0; frame < 600 && (LoadedMessages == 0 || preloader); frame++)
        {
            PlayerLoop.Step();
            // Core has read the shipped TitleSpecificSettings.xml and not yet made its infrastructure: point the
            // backend address it names at the backend stand-in.
            if (Core.coreComponentsBeingCreated && !MonoSingleton<Core>.IsLoaded)
                Core.ConfigurationOverride.VersionData.ChooseUrl(Server.BaseUrl);
            FirstQueueLeft.Add(Core.PreLevelLoadComponentsLeft);
            LoadedFraction.Add(Core.GetComponentsLoadedFraction());
        }
        PreloaderGone = !preloader;
        FirstLevel = Application.loadedLevelName;
        // The startup flow logs in (the backend answers on its own thread) and loads the player's identity.
        for (int i = 0; i < 1000 && !IdentityHandler.IsInitDone; i++)
        {
            PlayerLoop.Step();
            System.Threading.Thread.Sleep(5);
        }
        // The loading flow now waits, with time stopped, for the level's first sprint and the player's tap:
        // let time run for the tests, in a first sprint (a level's flow makes its own).
        TimeUtils.FlushTimeStoppers();
        GameFlow.currentSprint = ElvaRen.LevelSections.SprintData.CreateStartSprint();
        if (PoolManager.generalPool == null) new GameObject("PoolManager").AddComponent<SpawnPool>();
        GameObject pit = new GameObject("StartPitStop");
        pit.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(pit);
        StartPitStop = pit.AddComponent<PitStop>();
        StartPitStop.IsOpeningPitstop = true;
    }

    static T Item<T>(string key, ItemCategory category) where T : ItemType
    {
        T item = ScriptableObject.CreateInstance<T>();
        item.name = key;
        typeof(ItemType).GetField("_category", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(item, category);
        return item;
    }

    // A challenge prefab: a component on an asset object (inactive, so it wakes only in its clones), with its reward.
    static T Challenge<T>(string id, int maxProgress, float difficulty) where T : BaseChallenge
    {
        T challenge = Resources.Load<GameObject>("Challenges/" + id).AddComponent<T>();
        challenge.challengeID = id;
        challenge.maxProgress = maxProgress;
        challenge.difficultyIndex = difficulty;
        challenge.reward = ScriptableObject.CreateInstance<CoinReward>();
        challenge.reward.name = id + "Reward";
        return challenge;
    }

    static Renderer BlankRenderer(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        MeshRenderer renderer = child.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        return renderer;
    }
}
