using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Framework.Social;
using Assets.Code.Tentacles2Touch.Advertising;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Tentacles2Touch;
using Lift.Infrastructure;
using UnityEngine;
using Xunit;
using static ElvaRen.Messages.Fabric.VolumeMessages;
using static ElvaRen.Messages.Tentacles2Touch.AdMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;

// Part 006's meta game: achievements, leaderboards, music and sound events, in-game ads,
// cross-promotion and prompts. The game's singletons and the bus are static, so these run in the
// engine's collection; each test owns the objects it makes and destroys them (their handlers go with them).
[Collection("Engine")]
public class MetaGameTests
{
    // ---- what the boot and the game's assets give before these parts run ----

    /// <summary>The session of the booted game (Game.Boot).</summary>
    static SessionHandler Session()
    {
        return MonoSingleton<SessionHandler>.Instance;
    }

    /// <summary>Messages of type T sent while the owner lives.</summary>
    static List<T> Record<T>(GameObject owner) where T : struct, Message
    {
        List<T> sent = new List<T>();
        MessageSystem.Register<T>(m => sent.Add(m), owner);
        return sent;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>Frames of a quarter second (the engine caps one frame's time).</summary>
    static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.25f) PlayerLoop.Step(0.25f);
    }

    /// <summary>A serialized field the scene sets and the class keeps protected.</summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    static FabricAudioEventTrigger Trigger(string eventName)
    {
        FabricEventObject e = ScriptableObject.CreateInstance<FabricEventObject>();
        e.name = eventName;
        return new FabricAudioEventTrigger { fabricEventObject = e, eventAction = Fabric.EventAction.PlaySound };
    }

    /// <summary>The Fabric stand-in's event manager hands each posted event to the listeners of its name.</summary>
    class Heard : Fabric.IEventListener
    {
        public readonly List<string> Events = new List<string>();

        public Heard(params string[] names) { foreach (string n in names) Fabric.EventManager.Instance.RegisterListener(this, n); }

        public Fabric.EventStatus Process(Fabric.Event e) { Events.Add(e._eventName); return Fabric.EventStatus.eventDone; }
    }

    /// <summary>The scene's audio manager: Fabric's event manager and the two volume groups.</summary>
    static FabricAudioManager AudioManager(GameObject root)
    {
        FabricAudioManager audio = Child<FabricAudioManager>(root, "RSC_FabricAudioManager");
        audio.eventManager = Fabric.EventManager.Instance;
        audio.musicVolume = Child<Fabric.GroupComponent>(audio.gameObject, "music");
        audio.sfxVolume = Child<Fabric.GroupComponent>(audio.gameObject, "sfx");
        audio.TimeStoppedEvent = Trigger("TimeStopped");
        audio.TimeStartedEvent = Trigger("TimeStarted");
        audio.FocusLostEvent = Trigger("FocusLost");
        audio.FocusGainedEvent = Trigger("FocusGained");
        return audio;
    }

    // ---- achievements ----

    static AchievementData Achievement(int id, bool unlocked, int gamerscore)
    {
        return new AchievementData((AchievementId)id, unlocked, gamerscore, null, "A" + id, "locked", "unlocked", DateTimeOffset.MinValue);
    }

    /// <summary>Nothing else answers the handler's request here (the Xbox stand-in is not signed in), so
    /// these tests know whether it has had a list yet.</summary>
    static bool s_listGiven;

    static void GiveList(params AchievementData[] list)
    {
        AchievementsHandler handler = AchievementsHandler.Instance;
        MessageSystem.Send(new ReceiveAchievements(list));
        s_listGiven |= list != null;
    }

    static T Checker<T>(GameObject root, int id) where T : AchievementChecker
    {
        T checker = Child<T>(root, typeof(T).Name);
        checker.AchievementReference = ScriptableObject.CreateInstance<AchievementReference>();
        checker.AchievementReference.Achievement = (AchievementId)id;
        return checker;
    }

    // The handler asks for the list until it comes; a checker then awards through its reference.
    [Fact]
    public void AchievementsLoadOnRequestAndACheckersAwardIsSentAsAnUnlock()
    {
        GameObject root = new GameObject("test");
        List<LoadAchievements> requests = Record<LoadAchievements>(root);
        List<AchievementsLoaded> loaded = Record<AchievementsLoaded>(root);
        List<UnlockAchievement> unlocks = Record<UnlockAchievement>(root);
        // The handler asks until a first list comes and then stops for good, so the asking is seen unless
        // an earlier test in this process gave it a list.
        bool asking = !s_listGiven;
        AchievementsHandler handler = AchievementsHandler.Instance;
        Wait(5.25f);
        Assert.True(requests.Count > 0 || !asking);

        AchievementData mindbuster = Achievement(3, false, 20);
        GiveList(mindbuster);
        Checker<AchievementCheckerMindbuster>(root, 3);
        PlayerLoop.RunFrames(1);
        MessageSystem.Send(new PowerMessages.BombRoundoff(4));
        MessageSystem.Send(new PowerMessages.BombRoundoff(5));
        UnityEngine.Object.DestroyImmediate(root);

        Assert.Single(loaded);
        Assert.True(AchievementsHandler.IsAchievementsLoaded);
        Assert.Same(mindbuster, Assert.Single(unlocks).Achievement);
    }

    // Only a loaded, known, still locked achievement is asked to unlock; a reload empties the list.
    [Fact]
    public void AwardAchievementAsksOnlyForLoadedLockedAchievements()
    {
        GameObject root = new GameObject("test");
        List<UnlockAchievement> unlocks = Record<UnlockAchievement>(root);
        List<OnReloadAchievements> reloads = Record<OnReloadAchievements>(root);
        AchievementsHandler handler = AchievementsHandler.Instance;
        GiveList(Achievement(1, false, 10), Achievement(2, true, 30), Achievement(0, false, 5));

        handler.AwardAchievement((AchievementId)0);
        handler.AwardAchievement((AchievementId)2);
        handler.AwardAchievement((AchievementId)9);
        handler.AwardAchievement((AchievementId)1);
        Assert.Equal(30, handler.GetUnlockedGamerScore());
        GiveList(null);
        Assert.True(AchievementsHandler.IsAchievementsLoaded);
        MessageSystem.Send(new ReloadAchievements());
        handler.AwardAchievement((AchievementId)1);
        UnityEngine.Object.DestroyImmediate(root);

        Assert.Equal((AchievementId)1, Assert.Single(unlocks).Achievement.Achievement);
        Assert.Single(reloads);
        Assert.False(AchievementsHandler.IsAchievementsLoaded);
    }

    // The checkers' rules, each driven by the game messages (or engine messages) it listens to.
    [Theory]
    [InlineData("Freudian: only reaching tier 7 counts", 1)]
    [InlineData("Pacifist: a pit stop after a stretch with no kill", 1)]
    [InlineData("KillOnlyCreature: a streak of the chosen type", 1)]
    [InlineData("HumptyDumpty: every cracked egg", 2)]
    [InlineData("GrabThreeDucks: three ducks held at once", 1)]
    [InlineData("ExplosiveLove: all three powers unlocked", 1)]
    public void AchievementCheckerAwardsByItsRule(string rule, int awards)
    {
        SessionHandler session = Session();
        GameObject root = new GameObject("test");
        List<UnlockAchievement> unlocks = Record<UnlockAchievement>(root);
        GiveList(Achievement(3, false, 20));
        switch (rule.Substring(0, rule.IndexOf(':')))
        {
            case "Freudian":
                Checker<AchievementCheckerFreudian>(root, 3);
                PlayerLoop.RunFrames(1);
                SprintTier[] tiers = TweakableData.Instance.SprintTiers; // a tier's number is its place in this list
                TweakableData.Instance.SprintTiers = Enumerable.Range(0, 8).Select(i => new SprintTier()).ToArray();
                foreach (int index in new[] { 5, 6, 7 }) MessageSystem.Send(new NewTierReached(TweakableData.Instance.SprintTiers[index]));
                TweakableData.Instance.SprintTiers = tiers;
                break;
            case "Pacifist":
                Checker<AchievementCheckerPacifist>(root, 3);
                PlayerLoop.RunFrames(1);
                MessageSystem.Send(new EnterPitStop(null)); // the first stretch started with Lemmy's spawn
                MessageSystem.Send(new EnterPitStop(null)); // no kill since: awards
                MessageSystem.Send(new EnemyMessages.EnemyDeath(null));
                MessageSystem.Send(new EnterPitStop(null));
                MessageSystem.Send(new LemmyMessages.LemmySpawned());
                MessageSystem.Send(new EnterPitStop(null));
                break;
            case "KillOnlyCreature":
                AchievementCheckerKillOnlyCreature kills = Checker<AchievementCheckerKillOnlyCreature>(root, 3);
                EnemyType chosen = ScriptableObject.CreateInstance<EnemyType>(), other = ScriptableObject.CreateInstance<EnemyType>();
                kills.KillTypes = new[] { chosen };
                kills.KillCount = 2;
                PlayerLoop.RunFrames(1);
                foreach (EnemyType type in new[] { chosen, other, chosen, chosen })
                {
                    BaseEnemy enemy = Child<BaseEnemy>(root, "enemy");
                    enemy.connectedType = type;
                    MessageSystem.Send(new EnemyMessages.EnemyDeath(enemy));
                }
                break;
            case "HumptyDumpty":
                Checker<AchievementCheckerHumptyDumpty>(root, 3);
                PlayerLoop.RunFrames(1);
                MessageSystem.Send(new CrackEgg("EggGold"));
                MessageSystem.Send(new CrackEgg("EggSilver"));
                break;
            case "GrabThreeDucks":
                GameObject[] ducks = Enumerable.Range(0, 3).Select(i => Checker<AchievementCheckerGrabThreeDucks>(root, 3).gameObject).ToArray();
                PlayerLoop.RunFrames(1);
                ducks[0].SendMessage("OnTentacleConnect", (TentacleTip)null);
                ducks[1].SendMessage("OnTentacleConnect", (TentacleTip)null);
                ducks[0].SendMessage("OnTentacleDisconnect", (TentacleTip)null);
                ducks[2].SendMessage("OnTentacleConnect", (TentacleTip)null); // two held
                MessageSystem.Send(new LemmyMessages.LemmyDeath()); // a death lets go of all
                ducks[0].SendMessage("OnTentacleConnect", (TentacleTip)null);
                ducks[1].SendMessage("OnTentacleConnect", (TentacleTip)null);
                ducks[2].SendMessage("OnTentacleConnect", (TentacleTip)null); // three held
                break;
            case "ExplosiveLove":
                SaveGame save = session.SaveGame;
                bool[] powers = { save.BombsUnlocked, save.ShieldUnlocked, save.BezerkUnlocked };
                save.BombsUnlocked = save.ShieldUnlocked = true;
                save.BezerkUnlocked = false;
                Checker<AchievementCheckerExplosiveLove>(root, 3);
                PlayerLoop.RunFrames(1);
                MessageSystem.Send(new PowerMessages.PowerUnlocked());
                save.BezerkUnlocked = true;
                MessageSystem.Send(new ExitPitStop(Game.StartPitStop));
                save.BombsUnlocked = powers[0]; save.ShieldUnlocked = powers[1]; save.BezerkUnlocked = powers[2];
                break;
        }
        UnityEngine.Object.DestroyImmediate(root);
        Assert.Equal(awards, unlocks.Count);
    }

    // ---- leaderboards ----

    /// <summary>The pit stop's leaderboard panel as its scene builds it, inactive until shown.</summary>
    static SimpleLeaderboardController LeaderboardPanel(GameObject root)
    {
        GameObject go = new GameObject("SimpleLeaderboard");
        go.transform.parent = root.transform;
        go.SetActive(false);
        SimpleLeaderboardController board = go.AddComponent<SimpleLeaderboardController>();
        board.DraggablePanelFull = Child<UIScrollView>(go, "full");
        board.DraggablePanelPartial = Child<UIScrollView>(go, "partial");
        board.ButtonGrid = Child<UIGrid>(go, "buttons");
        board.FacebookButton = Child<UIButton>(go, "facebook");
        board.XBoxButton = Child<UIButton>(go, "xbox");
        board.ConnectGroup = Child<Transform>(go, "connect").gameObject;
        board.LoadingDisplay = Child<Transform>(go, "loading").gameObject;
        board.LeaderboardFull = Child<Transform>(go, "leaderboard full").gameObject;
        board.LeaderboardPartial = Child<Transform>(go, "leaderboard partial").gameObject;
        board.NotConnected = Child<Transform>(go, "not connected").gameObject;
        board.fbMessageLabel = Child<UILabel>(go, "message");
        board.leaderboardFullGrid = Child<UIGrid>(go, "full grid");
        board.leaderboardPartialGrid = Child<UIGrid>(go, "partial grid");
        board.parentPanel = Child<UIPanel>(go, "panel");
        return board;
    }

    // Not signed in to Xbox Live, the panel offers to connect, asks no board at the pit stop and shows
    // "not connected" for an empty answer.
    [Fact]
    public void LeaderboardPanelWithoutXboxOffersToConnect()
    {
        Session();
        GameObject root = new GameObject("test");
        List<LoadLeaderboard> requests = Record<LoadLeaderboard>(root);
        List<Connect> connects = Record<Connect>(root);
        SimpleLeaderboardController board = LeaderboardPanel(root);
        board.gameObject.SetActive(true);
        PlayerLoop.RunFrames(1);
        bool offered = board.ConnectGroup.activeSelf && !board.LoadingDisplay.activeSelf;

        MessageSystem.Send(new EnterPitStop(null));
        EventDelegate.Execute(board.XBoxButton.onClick);
        MessageSystem.Send(new ReceivedLeaderboard(new LeaderboardRow[0], GameMode.Campaign));
        bool notConnectedShown = board.NotConnected.activeSelf;
        UnityEngine.Object.DestroyImmediate(root);

        Assert.True(offered);
        Assert.Empty(requests);
        Assert.Equal(SocialAccount.XBoxLive, Assert.Single(connects).Network);
        Assert.True(notConnectedShown);
    }

    // A received board raises the local campaign best from the player's own row only (never lowers it,
    // never from the endless board) and counts the other rows as friends.
    [Fact]
    public void ReceivedLeaderboardRaisesTheCampaignBestFromTheOwnRowAndCountsFriends()
    {
        SessionHandler session = Session();
        int best = session.SaveGame.Highscore;
        session.SaveGame.Highscore = 100;
        LeaderboardRow Row(Person p, long score) => new LeaderboardRow { Person = p, Score = score };
        Person me = IdentityHandler.Guest, friend = Person.CreateFacebook("fb-7", "Friend", null, null);

        MessageSystem.Send(new ReceivedLeaderboard(new[] { Row(me, 900), Row(friend, 5000) }, GameMode.EndlessRunner));
        int afterEndless = session.SaveGame.Highscore;
        MessageSystem.Send(new ReceivedLeaderboard(new[] { Row(me, 50), Row(friend, 5000) }, GameMode.Campaign));
        int afterLower = session.SaveGame.Highscore;
        MessageSystem.Send(new ReceivedLeaderboard(new[] { Row(friend, 5000), Row(me, 700), Row(friend, 10) }, GameMode.Campaign));
        int afterHigher = session.SaveGame.Highscore;
        session.SaveGame.Highscore = best;

        Assert.Equal(100, afterEndless);
        Assert.Equal(100, afterLower);
        Assert.Equal(700, afterHigher);
        Assert.Equal(2, session.NumberOfFriends);
    }

    // The board's order: highest score first, missing rows last.
    [Fact]
    public void LeaderboardOrderPutsHigherScoresFirstAndNullRowsLast()
    {
        GameObject go = new GameObject("board");
        go.SetActive(false);
        SimpleLeaderboardController board = go.AddComponent<SimpleLeaderboardController>();
        List<LeaderboardRow> rows = new List<LeaderboardRow> { new LeaderboardRow { Score = 5 }, null, new LeaderboardRow { Score = 50 }, new LeaderboardRow { Score = 20 } };
        rows.Sort(board.Compare);
        UnityEngine.Object.DestroyImmediate(go);
        Assert.Equal(new long?[] { 50, 20, 5, null }, rows.Select(r => r == null ? (long?)null : r.Score));
    }

    // ---- music and sound events ----

    // The audio manager applies the saved on/off settings at start, follows volume messages and posts
    // its time and focus events to Fabric.
    [Fact]
    public void AudioManagerAppliesSavedSettingsFollowsVolumeMessagesAndPostsTimeEvents()
    {
        SessionHandler session = Session();
        session.SaveGame.MusicOn = false;
        session.SaveGame.SoundOn = true;
        GameObject root = new GameObject("test");
        List<MusicVolumeChanged> musicChanges = Record<MusicVolumeChanged>(root);
        Heard heard = new Heard("TimeStopped", "FocusLost");
        FabricAudioManager audio = AudioManager(root);
        PlayerLoop.RunFrames(1);
        float startMusic = audio.musicVolume.Volume, startSfx = audio.sfxVolume.Volume;

        MessageSystem.Send(new SetMusicVolume(0.5f));
        MessageSystem.Send(new TimeMessages.TimeStopped());
        MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.GraphicsMessages.FocusLost());
        float music = audio.musicVolume.Volume;
        UnityEngine.Object.DestroyImmediate(root);
        session.SaveGame.MusicOn = true;

        Assert.Equal(0f, startMusic);
        Assert.Equal(1f, startSfx);
        Assert.Equal(0.5f, music);
        Assert.Equal(new[] { 0f, 0.5f }, musicChanges.Select(m => m.NewVolume));
        Assert.Equal(new[] { "TimeStopped", "FocusLost" }, heard.Events);
    }

    // A trigger without an event object posts nothing; a debug-marked event also posts the debug cue.
    [Fact]
    public void EventTriggerPostsOnlyWithAnEventObjectAndAddsTheDebugCue()
    {
        Session();
        GameObject root = new GameObject("test");
        AudioManager(root);
        PlayerLoop.RunFrames(1);
        Heard heard = new Heard("Explosion", "DebugPlayback");
        FabricAudioEventTrigger debug = Trigger("Explosion");
        debug.fabricEventObject.debugPlay = true;

        new FabricAudioEventTrigger().PostEvent();
        Trigger("Explosion").PostEvent(root);
        debug.PostEvent();
        UnityEngine.Object.DestroyImmediate(root);

        Assert.Equal(new[] { "Explosion", "DebugPlayback", "Explosion" }, heard.Events);
    }

    // The music's creature-count layers come on two seconds after a pit stop, once, and go off on the
    // approach to the next.
    [Fact]
    public void MusicLayersFollowTheCreatureCountAroundPitStops()
    {
        Session();
        GameObject root = new GameObject("test");
        AudioManager(root);
        MusicAndSFXHandler music = Child<MusicAndSFXHandler>(root, "MusicAndSFX");
        Set(music, "_mediumCreatureCountOn", Trigger("MediumOn"));
        Set(music, "_mediumCreaturesCountOff", Trigger("MediumOff"));
        Set(music, "_highCreatureCountOn", Trigger("HighOn"));
        Set(music, "_highCreatureCountOff", Trigger("HighOff"));
        Set(music, "_highCreatureCount", 6);
        Heard heard = new Heard("MediumOn", "MediumOff", "HighOn", "HighOff");
        for (int i = 0; i < 5; i++) Child<BaseEnemy>(root, "enemy");
        PlayerLoop.RunFrames(2);
        bool silentBeforeFirstPitStop = heard.Events.Count == 0;

        MessageSystem.Send(new ExitPitStop(Game.StartPitStop));
        Wait(1f);
        bool silentDuringDelay = heard.Events.Count == 0;
        Wait(1.25f);
        PlayerLoop.RunFrames(3);
        MessageSystem.Send(new StartPitStopApproach());
        UnityEngine.Object.DestroyImmediate(root);

        Assert.True(silentBeforeFirstPitStop);
        Assert.True(silentDuringDelay);
        Assert.Equal(new[] { "MediumOn", "MediumOff" }, heard.Events);
    }

    // ---- ads, cross-promotion, prompts ----

    // After the first pit stop, an ad is asked at the settings' starting exit and every gap after it,
    // with the sound faded first; an ad that failed to show is asked again at the next exit.
    [Fact]
    public void AdsAreAskedOnTheirPitStopScheduleAndRetriedWhenNotShown()
    {
        SessionHandler session = Session();
        bool beenInPitstop = session.SaveGame.HasBeenInPitstop;
        session.SaveGame.HasBeenInPitstop = true;
        AdSettings settings = Resources.Load<AdSettings>("AdSettings");
        settings.AdStartingPitstop = 2;
        settings.PitstopsBetweenAds = 2;
        settings.FadeSoundBeforeAd = Trigger("FadeForAd");
        settings.AdUnitsWP = new AdUnit[0];
        GameObject root = new GameObject("test");
        AudioManager(root);
        List<ShowAd> ads = Record<ShowAd>(root);
        Heard heard = new Heard("FadeForAd");
        AdHandler handler = MonoSingleton<AdHandler>.Instance;
        Set(handler, "_pitstopsExited", 0); // the count of a fresh session (the handler lives for the process)
        PlayerLoop.RunFrames(1);
        List<int> askedAt = new List<int>();
        for (int exit = 1; exit <= 6; exit++)
        {
            int before = ads.Count;
            MessageSystem.Send(new ExitPitStop(Game.StartPitStop));
            if (ads.Count > before) askedAt.Add(exit);
            if (exit == 4) MessageSystem.Send(new AdShown(0, 0, false));
        }
        UnityEngine.Object.DestroyImmediate(root);
        session.SaveGame.HasBeenInPitstop = beenInPitstop;

        Assert.Equal(new[] { 2, 4, 5 }, askedAt);
        Assert.Equal(3, heard.Events.Count);
    }

    // The in-pit-stop prompts: news once per changed text, then the rate request once past the eyes
    // threshold, whose choice sends RateGame.
    [Fact]
    public void PitStopPromptsShowNewsOnceThenTheRateRequestOnce()
    {
        SessionHandler session = Session();
        bool rateAsked = session.SaveGame.HasGottenRateRequest;
        int eyesBeforeRate = TweakableData.Instance.EyesBeforeRateRequest;
        session.SaveGame.LastNewInGameTextHash = 0;
        session.SaveGame.HasGottenRateRequest = false;
        TweakableData.Instance.EyesBeforeRateRequest = -1;
        GameObject root = new GameObject("test");
        List<ShowInfoDialouge> infos = Record<ShowInfoDialouge>(root);
        List<ShowChoiceDialouge> choices = Record<ShowChoiceDialouge>(root);
        List<RateGame> rates = Record<RateGame>(root);
        MonoSingleton<InfoMessageHandler>.Create();

        MessageSystem.Send(new EnterPitStop(null));
        int newsShown = infos.Count, choicesAfterNews = choices.Count;
        MessageSystem.Send(new EnterPitStop(null));
        int choicesAfterRate = choices.Count;
        choices.Last().ChoiceACallback();
        UnityEngine.Object.DestroyImmediate(root);
        bool rateAskedNow = session.SaveGame.HasGottenRateRequest;
        session.SaveGame.HasGottenRateRequest = rateAsked;
        TweakableData.Instance.EyesBeforeRateRequest = eyesBeforeRate;

        Assert.Equal(1, newsShown);
        Assert.Equal(0, choicesAfterNews);
        Assert.Equal(1, choicesAfterRate);
        Assert.True(rateAskedNow);
        Assert.Single(rates);
    }

    // The cross-platform note opens once, at the pit stop the settings name, and only once per profile.
    [Fact]
    public void CrossPlatformNoteOpensAtTheNamedPitStopOnlyOnce()
    {
        SessionHandler session = Session();
        bool beenInPitstop = session.SaveGame.HasBeenInPitstop;
        session.SaveGame.HasBeenInPitstop = true;
        session.SaveGame.PlatformData.Clear();
        AdSettings settings = Resources.Load<AdSettings>("AdSettings");
        settings.AlwaysShowCrossPlatformWarning = true;
        settings.ShowCrossPlatformAfterPitstop = 2;
        GameObject root = new GameObject("test");
        List<ShowInfoDialouge> infos = Record<ShowInfoDialouge>(root);
        CrossPlatformPromotionHandler promotion = MonoSingleton<CrossPlatformPromotionHandler>.Instance;
        List<int> ShownAt()
        {
            List<int> shownAt = new List<int>();
            for (int pitstop = 1; pitstop <= 4; pitstop++)
            {
                int before = infos.Count(i => i.Title == settings.CrossPlatformInfoTitle);
                MessageSystem.Send(new EnterPitStop(null));
                if (infos.Count(i => i.Title == settings.CrossPlatformInfoTitle) > before) shownAt.Add(pitstop);
            }
            return shownAt;
        }
        List<int> forced = ShownAt();
        // Unforced, the profile's flag is set when the note opens, not at the first pit stop counted.
        settings.AlwaysShowCrossPlatformWarning = false;
        new GameObject("promotion").AddComponent<CrossPlatformPromotionHandler>();
        List<int> unforced = ShownAt();
        UnityEngine.Object.DestroyImmediate(root);
        session.SaveGame.HasBeenInPitstop = beenInPitstop;

        Assert.Equal(new[] { 2 }, forced);
        Assert.Equal(new[] { 2 }, unforced);
        Assert.True(session.SaveGame.GetPlatformSaveData().HasShownCrossPromotion);
    }
}
