/*
 * Drives the game's flows end to end on the shared engine: the boot sequence, campaign and endless
 * runs inside a level built in code, game-mode switches and queued scene loads, the constraint
 * solver and sprint builder that pick sections, the sequencer that joins sections into one path,
 * and tutorial behaviour. Fixtures build in code what level and section scenes would hold, using
 * SetField for serialized non-public fields, and step the player loop so component callbacks run.
 * Tests put back what they change on the shared session, save game, tier and message bus, because
 * the booted state lasts across tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ElvaRen.Framework;
using ElvaRen.Framework.CSPSolver;
using ElvaRen.Framework.Localization;
using ElvaRen.LevelSections;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using Xunit;
using T2Analytics = ElvaRen.Messages.Tentacles2Touch.Analytics;

// 006's flows: boot, campaign and endless runs, sprint building and section sequencing, tutorial.
// The engine, the bus and Core are static: the game is booted once (Game.Boot) before these tests.
[Collection("Engine")]
public class FlowTests
{
    /// <summary>Sets a serialized field the way a scene or prefab gives it.</summary>
    static void SetField(object target, string field, object value)
    {
        // The search walks up the base types because GetField with these flags does not return
        // private fields declared on a base class.
        Type type = target.GetType();
        FieldInfo info = null;
        for (; info == null && type != null; type = type.BaseType)
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // If no class in the chain declares the field, info stays null and SetValue throws, so a
        // misspelt field name fails the test at once.
        info.SetValue(target, value);
    }

    // ---- boot ----

    [Fact]
    public void BootWorksCoresQueuesOneAComponentAFrameAndThenSendsCoreComponentsLoaded()
    {

        // These read what the single boot recorded: exactly one loaded message, sent while Core
        // was still in its startup flow.
        Assert.Equal(1, Game.LoadedMessages);
        Assert.Equal(Core.State.StartupFlow, Game.StateWhenLoaded);
        Assert.True(MonoSingleton<Core>.IsLoaded);
        Assert.True(Core.coreComponentsCreated);
        // The first queue shrinks by at most one a frame, down to empty.
        int[] left = Game.FirstQueueLeft.ToArray();
        // A peak above ten shows the queue held real work, so the one-a-frame check that follows
        // has something to check.
        Assert.True(left.Max() > 10);
        // From the frame after the peak, each count is the previous one or one below it and never
        // rises: 12, 11, 11, 10 passes, while 12, 10 or 10, 11 fails.
        for (int i = Array.IndexOf(left, left.Max()) + 1; i < left.Length; i++) Assert.InRange(left[i - 1] - left[i], 0, 1);
        // The second queue (Lemmy, UI, audio, ...) is worked through only after the first one is empty.
        int firstEmpty = Array.IndexOf(left, 0, Array.IndexOf(left, left.Max())), allDone = Game.LoadedFraction.IndexOf(1f, firstEmpty);
        // The fraction still being below 1 when the first queue empties shows the second queue was
        // worked through after it.
        Assert.True(Game.LoadedFraction[firstEmpty] < 1f);
        Assert.True(allDone > firstEmpty);
        // The startup flow: the Preloader loaded the campaign level and removed itself.
        Assert.Equal("Campaign", Game.FirstLevel);
        Assert.True(Game.PreloaderGone);
        Assert.True(IdentityHandler.IsInitDone);
    }

    /// <summary>
    /// Polls ready once a frame and calls done once it turns true; with a predicate that is never
    /// true, done is never called.
    /// </summary>
    static IEnumerator LoadUntil(Action done, Func<bool> ready)
    {
        while (!ready()) yield return null;
        done();
    }

    [Fact]
    public void AnAsyncCoreComponentHoldsTheQueueUntilItCallsBackUnlessItAsksNotTo()
    {
        bool ready = false;
        // The blocking loader uses the constructor's default; the free one passes false, which is
        // what lets it release the queue although its callback never comes.
        CoreComponentLoader blocking = new CoreComponentLoader(done => LoadUntil(done, () => ready), "probe");
        CoreComponentLoader free = new CoreComponentLoader(done => LoadUntil(done, () => false), "free probe", false);

        blocking.LoadComponent();
        free.LoadComponent();
        // Two frames give both coroutines time to poll, but the blocking predicate is still false,
        // so it has not called back.
        PlayerLoop.RunFrames(2);
        Assert.False(blocking.AllowLoadingNext);
        Assert.True(free.AllowLoadingNext);
        ready = true;
        // One more step lets the coroutine see ready, call done and so release the queue.
        PlayerLoop.Step();
        Assert.True(blocking.AllowLoadingNext);
    }

    // ---- campaign and endless runs ----

    /// <summary>A level's own camera path: two nodes 100 apart.</summary>
    static CurveNodePath MainPath(GameObject level)
    {
        GameObject go = new GameObject("MainPath");
        // Node0 is linked to Node1 before either node's Init runs, and the path is built from
        // Node0.
        CameraNode first = Node(go, "Node0", Vector3.zero), last = Node(go, "Node1", new Vector3(0, 0, 100));
        first.nextNode = last;
        first.Init();
        last.Init();
        CurveNodePath path = go.AddComponent<CurveNodePath>();
        path.Initialize(first);
        // Parenting the path to the level means destroying the level also removes the path.
        go.transform.parent = level.transform;
        return path;
    }

    /// <summary>What a pit stop's section scene holds: the section with its pit stop.</summary>
    static LevelSection PitstopSection(string id)
    {
        LevelSection section = SceneSection(id, 0, 30);
        GameObject pit = new GameObject("PitStop");
        // Kept inactive while the components are filled in, so the pit stop's Awake and OnEnable
        // only run once its condition and particle list are set.
        pit.SetActive(false);
        pit.transform.parent = section.transform;
        PitStop pitStop = pit.AddComponent<PitStop>();
        pitStop.enterPitstopCondition = pit.AddComponent<MessageCondition>();
        pitStop.brainActivatedParticles = new ParticleSystem[0];
        pit.SetActive(true);
        return section;
    }

    /// <summary>
    /// A level scene as it loads (the scenes are not shipped): its LevelHandler, camera path and run flow, Lemmy's
    /// scene if not loaded yet, and, when the flow asks for them, the pit stop sections' scenes. Records what the
    /// run sends. The player is a returning one (been in a pit stop), so the run starts at the start pit stop.
    /// </summary>
    sealed class Level : IDisposable
    {
        /// <summary>
        /// The layer index of each BeginRun message sent while the level exists, in order.
        /// </summary>
        public readonly List<int> Runs = new List<int>();
        /// <summary>
        /// How many SprintIsReady messages arrived.
        /// </summary>
        public int SprintsReady;
        /// <summary>
        /// Whether the section loader was loading right after the level's preload, which shows the
        /// flow asked for its pit stop scenes.
        /// </summary>
        public bool AskedForPitstops;
        readonly List<GameObject> objects = new List<GameObject>();
        readonly Action<T2Analytics.BeginRun> begun;
        readonly Action<LevelMessages.SprintIsReady> ready;
        /// <summary>
        /// The save game's pit stop flag from before the level set it, put back on Dispose.
        /// </summary>
        readonly bool wasInPitstop;

        public Level(Type flow)
        {
            wasInPitstop = SessionHandler.Instance.SaveGame.HasBeenInPitstop;
            SessionHandler.Instance.SaveGame.HasBeenInPitstop = true;
            LevelSectionDatabase sections = LevelSectionDatabase.Instance;
            // All four pit stop entries in the shared database are replaced with zero-duration
            // entries, so the ids the flow asks for match the sections built below.
            sections.introPitstop = SectionEntry("IntroPitstop", 0);
            sections.startRunPitstop = SectionEntry("StartRunPitstop", 0);
            sections.pitStopA = SectionEntry("PitstopA", 0);
            sections.pitStopB = SectionEntry("PitstopB", 0);
            // The handlers are kept in fields so Dispose can unregister the same delegate
            // instances.
            begun = m => Runs.Add(m.LayerIndex);
            ready = m => SprintsReady++;
            MessageSystem.Register(begun);
            MessageSystem.Register(ready);
            // Lemmy is only created when none exists yet, and is kept inactive until its
            // positionOnMainPath is set, so its Awake sees it.
            if (Lemmy.Instance == null)
            {
                GameObject lemmy = new GameObject("Lemmy");
                lemmy.SetActive(false);
                lemmy.AddComponent<Lemmy>().positionOnMainPath = lemmy.AddComponent<PositionOnMainPath>();
                lemmy.SetActive(true);
            }
            GameObject level = new GameObject(flow.Name);
            // The level stays inactive until CameraPathHandler has its default path, so the
            // handlers' activation callbacks see the path.
            level.SetActive(false);
            level.AddComponent<LevelHandler>();
            SetField(level.AddComponent<CameraPathHandler>(), "defaultPath", MainPath(level));
            level.SetActive(true);
            objects.Add(level);
            GameObject flowObject = new GameObject(flow.Name); // as the level's scene holds it: a flow destroys its own object on a mode switch
            flowObject.AddComponent(flow);
            objects.Add(flowObject);

            PlayerLoop.RunFrames(6); // LevelHandler sends LevelPreloadDone on its fourth frame
            // Read right after the frames in which the flow reacts to the preload, while its pit
            // stop request is still in progress.
            AskedForPitstops = LevelSectionsLoader.Instance.isLoading;
            // Sections A and B appear first and the start pit stop two frames later, each as its
            // loaded scene would provide it, with frames between so the loader and flow can react
            // to each.
            objects.Add(PitstopSection("PitstopA").gameObject);
            objects.Add(PitstopSection("PitstopB").gameObject);
            PlayerLoop.RunFrames(2);
            objects.Add(PitstopSection("StartRunPitstop").gameObject);
            PlayerLoop.RunFrames(2);
        }

        public void Dispose()
        {
            MessageSystem.UnRegister(begun);
            MessageSystem.UnRegister(ready);
            UnityEngine.Object.DestroyImmediate(GameObject.Find("++GameplayCore")); // the laid paths go first, as the scene load takes them
            // The check skips objects already destroyed, such as a flow object that removed itself
            // on a mode switch.
            foreach (GameObject go in objects) if (go) UnityEngine.Object.DestroyImmediate(go);
            SessionHandler.Instance.SaveGame.HasBeenInPitstop = wasInPitstop;
            TimeUtils.FlushTimeStoppers(); // as above: the run waited for a tap
        }
    }

    [Fact]
    public void CampaignLevelStartsTheRunFromTheStartPitstopOnceItsPitstopsAndIdentityAreReady()
    {
        using (Level level = new Level(typeof(CampaignFlow)))
        {
            Assert.True(level.AskedForPitstops);
            Assert.Equal(GameMode.Campaign, SessionHandler.Instance.GameMode);
            // Exactly one run began, and it used the current tier's number.
            Assert.Equal(new[] { SprintTier.CurrentTier.TierNumber }, level.Runs);
            Assert.True(level.SprintsReady > 0);
            // The run's first sprint is number 0.
            Assert.Equal(0, GameFlow.currentSprint.sprintNumber);
        }
    }

    [Fact]
    public void CampaignHitShortensTheSprintByTheTiersDeathDifficultyButNotBelowZero()
    {
        using (new Level(typeof(CampaignFlow)))
        {
            SprintTier tier = SprintTier.CurrentTier;
            int perDeath = tier.PerDeathAddedDifficulty;
            // With 15 per death and a 20-long sprint, one hit leaves 20 - 15 = 5, and a second
            // would give 5 - 15 = -10, which is held at 0.
            tier.PerDeathAddedDifficulty = 15;
            GameFlow.currentSprint.totalDuration = 20;
            DamageData damage = new DamageData();
            MessageSystem.Send(new LemmyMessages.LemmyDamage(ref damage));
            int afterOne = GameFlow.currentSprint.totalDuration;
            MessageSystem.Send(new LemmyMessages.LemmyDamage(ref damage));
            int afterTwo = GameFlow.currentSprint.totalDuration;
            // The tier's value is put back before asserting, so a failed assertion does not leave
            // it changed for later tests.
            tier.PerDeathAddedDifficulty = perDeath;

            Assert.Equal(5, afterOne);
            Assert.Equal(0, afterTwo);
        }
    }

    [Fact]
    public void EndlessLevelRunsInEndlessModeAndNamesTheNextPitstopOnApproach()
    {
        // Values are captured inside the using block and asserted only after Dispose, the
        // unregister and the mode reset, so a failing assertion cannot skip that cleanup.
        var reached = new List<int>();
        Action<LevelMessages.ReachedPitstopNumber> onReached = m => reached.Add(m.Number);
        MessageSystem.Register(onReached);
        GameMode mode;
        List<int> runs;
        int sprintNumber, tierNumber;
        bool endlessTier;
        using (Level level = new Level(typeof(EndlessFlow)))
        {
            mode = SessionHandler.Instance.GameMode;
            runs = level.Runs;
            endlessTier = SprintTier.CurrentTier.IsEndless;
            tierNumber = SprintTier.CurrentTier.TierNumber;
            sprintNumber = GameFlow.currentSprint.sprintNumber;
            // Approaching a pit stop should announce one past the current sprint's number.
            MessageSystem.Send(new LevelMessages.StartPitStopApproach(null));
        }
        MessageSystem.UnRegister(onReached);
        // The mode is put back to Campaign because the session is shared with the tests that
        // follow.
        SessionHandler.Instance.GameMode = GameMode.Campaign;

        Assert.Equal(GameMode.EndlessRunner, mode);
        Assert.True(endlessTier);
        Assert.Equal(new[] { tierNumber }, runs);
        Assert.Equal(new[] { sprintNumber + 1 }, reached);
    }

    [Fact]
    public void SwitchingFromTheCampaignToEndlessLoadsTheEndlessLevelInEndlessMode()
    {
        GameMode mode;
        bool flowGone;
        int activeTier = SessionHandler.Instance.SaveGame.ActiveTier;
        // The scene the switch must end up in, read before the switch.
        string endless = MonoRSCSingleton<LevelDatabase, LevelDatabase.Creator>.Instance.endlessAsset.SceneName;
        using (new Level(typeof(CampaignFlow)))
        {
            CampaignFlow flow = UnityEngine.Object.FindObjectOfType<CampaignFlow>();
            if (!Lemmy.Instance.rigidbody) Lemmy.Instance.gameObject.AddComponent<Rigidbody>(); // as Lemmy's scene has it
            MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.SwitchGameMode(GameMode.EndlessRunner));
            mode = SessionHandler.Instance.GameMode;
            // Steps frame by frame until the endless scene is loaded and no load is in progress;
            // the 100-step cap lets a stuck load fail the asserts instead of hanging.
            for (int i = 0; i < 100 && (Application.loadedLevelName != endless || SceneLoadingHandler.Instance.IsLoadingLevel); i++) PlayerLoop.Step();
            // A destroyed object compares false under Unity's bool check, so flowGone shows the
            // campaign flow removed itself during the switch.
            flowGone = !flow;
        }
        int saves = 0;
        Action<ElvaRen.Messages.Tentacles2Touch.SessionMessages.BeforeSave> saved = m => saves++;
        MessageSystem.Register(saved);
        MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.BeforeSave());
        MessageSystem.UnRegister(saved);
        SessionHandler.Instance.GameMode = GameMode.Campaign;
        // The switch changes the mode and the save game's active tier, so both are put back for
        // later tests.
        SessionHandler.Instance.SaveGame.ActiveTier = activeTier;

        Assert.Equal(GameMode.EndlessRunner, mode);
        Assert.Equal(endless, Application.loadedLevelName);
        Assert.True(flowGone);
        Assert.Equal(1, saves); // the bus still delivers after the load
    }

    // A level asked for while another loads is loaded once that one is done, and only its caller is told, once.
    [Fact]
    public void ALevelAskedForWhileAnotherLoadsIsLoadedNext()
    {
        SceneLoadingHandler loader = SceneLoadingHandler.Instance;
        int done = 0;
        loader.LoadScene("FirstLevel");
        // Waits until the first load is under way, so the second request arrives while it is still
        // in progress.
        for (int i = 0; i < 10 && !loader.IsLoadingLevel; i++) PlayerLoop.Step();
        loader.LoadScene("SecondLevel", () => done++);
        // The same capped wait as above: the second scene loaded and nothing left loading.
        for (int i = 0; i < 100 && (Application.loadedLevelName != "SecondLevel" || loader.IsLoadingLevel); i++) PlayerLoop.Step();

        Assert.Equal("SecondLevel", Application.loadedLevelName);
        // The loader's object is inactive once no load is left.
        Assert.False(loader.gameObject.activeSelf);
        // Only the second request passed a callback, and it ran once.
        Assert.Equal(1, done);
    }

    // ---- the CSP solver ----

    static Solver IntSolver(int[] values, int variables, params Constraint[] constraints)
    {
        Solver solver = new Solver();
        Domain<int> domain = new Domain<int>(values);
        // Variables are named "1" to n and all share one domain; the constraints apply to the
        // whole set.
        for (int i = 1; i <= variables; i++) solver.AddVariable(i.ToString(), domain);
        foreach (Constraint c in constraints) solver.AddConstraint(c);
        return solver;
    }

    [Fact]
    public void SolverStopsAtTheFirstRunOfVariablesThatMeetsTheConstraints()
    {
        // A sprint is as many sections as it takes to fill its duration: 5 + 3 already reaches 8.
        Solution solution = IntSolver(new[] { 5, 3, 8, 1 }, 3, new UniqueConstraint(), new SumConstraint(8, 10)).FirstSolution();

        // The solution lists indices into the domain: 0 and 1 pick 5 and 3, whose sum of 8 is
        // inside 8..10, so no third variable is added.
        Assert.Equal("0,1", solution.ToString());
    }

    [Fact]
    public void PresetVariableOnlyTakesItsPresetValue()
    {
        Solver solver = new Solver();
        Domain<int> domain = new Domain<int>(new[] { 4, 5, 6 });
        // The third argument presets this variable to index 2 of the domain, which is why every
        // solution starts with 2.
        solver.AddVariable("1", domain, 2);
        solver.AddVariable("2", domain);
        solver.AddConstraint(new UniqueConstraint());

        // Take(5) bounds the lazily produced solutions.
        List<Solution> solutions = solver.Solutions().Take(5).ToList();
        Assert.NotEmpty(solutions);
        Assert.All(solutions, s => Assert.Equal(2, s.Values.First()));
    }

    // ---- sprint building and section sequencing ----

    /// <summary>A section's database entry: a straight piece 100 long whose blobs never overlap.</summary>
    static LevelSectionDatabaseEntry SectionEntry(string id, int duration)
    {
        LevelSectionDatabaseEntry entry = ScriptableObject.CreateInstance<LevelSectionDatabaseEntry>();
        entry.name = entry.sectionID = id;
        entry.data = new LevelSectionData
        {
            gameplayDuration = duration,
            allowedTiers = new List<int> { SprintTier.CurrentTier.TierIndex },
            superBlob = new SpatialBlob(),
            EndNodeMatricMatrixSerializer = new MatrixSerializer(),
            startCategories = new List<ConnectionCategory>(), endCategories = new List<ConnectionCategory>(),
            startBlacklist = new List<ConnectionCategory>(), endBlacklist = new List<ConnectionCategory>(),
        };
        entry.data.EndNodeTransformMatrix = Matrix4x4.TRS(new Vector3(0, 0, 100), Quaternion.identity, Vector3.one);
        return entry;
    }

    static SprintData LastSprint(params string[] sections)
    {
        // Starts from the start sprint and replaces its entries, so the new sprint must avoid
        // these ids and be numbered one past it.
        SprintData last = SprintData.CreateStartSprint();
        last.entries = new List<string>(sections);
        return last;
    }

    [Fact]
    public void SprintIsUniqueSectionsNotInTheLastSprintThatFillItsDurationAndNoBlacklistedJoin()
    {
        // Twelve sections, s0 to s11, lasting 10 to 21.
        List<LevelSectionDatabaseEntry> library = Enumerable.Range(0, 12).Select(i => SectionEntry("s" + i, 10 + i)).ToList();
        // Nothing may follow the cliff: its end refuses what every other section starts with.
        library[5].data.endBlacklist.Add((ConnectionCategory)1);
        foreach (LevelSectionDatabaseEntry e in library) if (e.sectionID != "s5") e.data.startCategories.Add((ConnectionCategory)1);
        LevelSectionDatabaseEntry start = SectionEntry("PitstopA", 0), end = SectionEntry("PitstopB", 0);
        // A fixed seed makes the ten runs repeatable.
        System.Random random = new System.Random(7);

        for (int run = 0; run < 10; run++)
        {
            SprintData last = LastSprint("s0", "s1");
            SprintData sprint = SprintRandomizer.CreateSprint(library, last, 40, start, end, random);

            int[] durations = sprint.entries.Select(id => library.First(e => e.sectionID == id).data.gameplayDuration).ToArray();
            Assert.Equal(last.sprintNumber + 1, sprint.sprintNumber);
            Assert.Equal(sprint.entries.Count, sprint.entries.Distinct().Count());
            Assert.DoesNotContain("s0", sprint.entries);
            Assert.DoesNotContain("s1", sprint.entries);
            // The total must reach the 40 asked for and stay at most 60; for example, s9 and s11
            // give 19 + 21 = 40 and pass.
            Assert.InRange(durations.Sum(), 40, 60);
            Assert.Equal(durations.Sum(), sprint.totalDuration);
            int cliff = sprint.entries.IndexOf("s5");
            // The cliff may only come last, since its end refuses every other section's start.
            Assert.True(cliff == -1 || cliff == sprint.entries.Count - 1);
        }
    }

    [Fact]
    public void SprintIsEmptyWhenNoSectionsFitItsDuration()
    {
        // Every section lasts 100, past the 40 asked for, so none fits and the sprint comes back
        // empty.
        List<LevelSectionDatabaseEntry> library = Enumerable.Range(0, 5).Select(i => SectionEntry("long" + i, 100)).ToList();

        SprintData sprint = SprintRandomizer.CreateSprint(library, LastSprint(), 40, SectionEntry("PitstopA", 0), SectionEntry("PitstopB", 0), new System.Random(1));

        Assert.Empty(sprint.entries);
    }

    // Unloading sections that include one the level's scene came with destroys only the loaded ones, and then says
    // it is done.
    [Fact]
    public void UnloadingSectionsKeepsTheLevelsOwnAndThenSaysItIsDone()
    {
        // Created directly, as if the level's scene had brought it, with no load request behind
        // it.
        LevelSection own = SceneSection("OwnSection", 0, 10);
        // The load is requested first, so LoadedSection counts as one the loader brought in; its
        // object then appears as its scene would provide it.
        LevelSectionsLoader.Instance.LoadSectionIntoScene("LoadedSection", null);
        LevelSection loaded = SceneSection("LoadedSection", 0, 10);
        PlayerLoop.Step();
        int done = 0;

        LevelSectionsLoader.Instance.UnloadCollectionOfSections(new List<string> { "OwnSection", "LoadedSection" }, () => done++);
        PlayerLoop.RunFrames(2);
        // Read before cleanup, because the DestroyImmediate that follows would make own compare
        // false.
        bool ownKept = own, loadedGone = !loaded;
        if (own) UnityEngine.Object.DestroyImmediate(own.gameObject);

        Assert.Equal(1, done);
        Assert.True(ownKept);
        Assert.True(loadedGone);
    }

    static CameraNode Node(GameObject section, string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = section.transform;
        go.transform.localPosition = position;
        return go.AddComponent<CameraNode>();
    }

    /// <summary>What a section's scene holds: the section, its entry, and its start and end camera nodes.</summary>
    static LevelSection SceneSection(string id, int duration, float length)
    {
        GameObject go = new GameObject(id);
        // Kept inactive until its entry and nodes are set, so the section's activation callbacks
        // see them.
        go.SetActive(false);
        LevelSection section = go.AddComponent<LevelSection>();
        section.databaseReference = SectionEntry(id, duration);
        section.startNode = Node(go, "Start", Vector3.zero);
        section.endNode = Node(go, "End", new Vector3(0, 0, length));
        // Start links to End, so the section's own path runs its full length.
        section.startNode.nextNode = section.endNode;
        go.SetActive(true);
        return section;
    }

    [Fact]
    public void SequencerLinesUpPitstopSprintSectionsAndEndPitstopEndToEndAndLaysANewMainPath()
    {
        GameObject level = null;
        // Reuses a CameraPathHandler left by earlier setup; otherwise one is made here and
        // destroyed afterwards.
        if (UnityEngine.Object.FindObjectOfType<CameraPathHandler>() == null)
        {
            level = new GameObject("CameraPathHandler");
            level.AddComponent<CameraPathHandler>();
        }
        // Durations are 10 and 20 for the two sprint sections; lengths are 30, 50, 70 and 30.
        LevelSection pitstop = SceneSection("SeqPitstopA", 0, 30), first = SceneSection("SeqB", 10, 50), second = SceneSection("SeqA", 20, 70), endPitstop = SceneSection("SeqPitstopB", 0, 30);
        PlayerLoop.Step();
        // The sprint lists SeqB before SeqA, so the chain must follow the sprint's order, not
        // creation order or name.
        SprintData sprint = LastSprint("SeqB", "SeqA");
        GameObject origin = new GameObject("Origin");
        origin.transform.position = new Vector3(5, 0, 0);
        int loaded = 0, done = 0;
        SessionHandler.Instance.GameMode = GameMode.Campaign;

        // The seed fixes any random choices the sequencer makes.
        LevelSectionSequencer.LoadAndSetupSections(pitstop, endPitstop, origin.transform, sprint, () => loaded++, () => done++, new System.Random(3));
        List<LevelSection> order = new List<LevelSection> { pitstop };
        while (order[order.Count - 1].nextSection != null) order.Add(order[order.Count - 1].nextSection);
        Vector3[] positions = order.Select(s => s.transform.position).ToArray();
        Vector3[] ends = order.Select(s => s.endNode.transform.position).ToArray();
        // Read before the sections are destroyed.
        string path = CameraPathHandler.Instance.MainPath.name;
        foreach (LevelSection s in order) UnityEngine.Object.DestroyImmediate(s.gameObject);
        UnityEngine.Object.DestroyImmediate(origin);
        if (level != null) UnityEngine.Object.DestroyImmediate(level);

        Assert.Equal(new[] { pitstop, first, second, endPitstop }, order);
        Assert.Equal(new Vector3(5, 0, 0), positions[0]);
        for (int i = 1; i < positions.Length; i++) Assert.Equal(ends[i - 1], positions[i]);
        // Trace: the pit stop sits at z 0 and ends at 30, SeqB runs from 30 to 80, SeqA from 80 to
        // 150, so the end pit stop sits at (5, 0, 150).
        Assert.Equal(new Vector3(5, 0, 150), positions[3]);
        // The sprint's total is set from its sections' durations, 10 + 20 = 30.
        Assert.Equal(30, sprint.totalDuration);
        Assert.Equal(1, loaded);
        Assert.Equal(1, done);
        Assert.Equal("NewMainPath", path);
    }

    // ---- tutorial ----

    // The intro cutscene freezes the game while it plays; the campaign destroys it when it ends, before time resumes
    // (a positive offset), and time still resumes.
    [Fact]
    public void IntroCutsceneDestroyedWhenItEndsStillResumesTime()
    {
        GameObject go = new GameObject("IntroCutscene");
        // Kept inactive while its arrays, label and skip button are set.
        go.SetActive(false);
        AnimatedCutsceneController cutscene = go.AddComponent<AnimatedCutsceneController>();
        cutscene.cameras = new CutsceneCamera[0];
        cutscene.bakedCameras = new CutsceneCamera[0];
        cutscene.animations = new CutsceneAnimation[0];
        cutscene.Subtitles = new CutsceneSubtitle[0];
        cutscene.SubtitlesLable = go.AddComponent<UILabel>();
        GameObject skip = new GameObject("SkipButton");
        skip.transform.parent = go.transform;
        cutscene.SkipButton = skip.AddComponent<AnimatedPanel>();
        cutscene.SkipButton.OnClosingAudioEvent = new FabricAudioEventTrigger(); // as the scene gives them
        cutscene.SkipButton.OnClosedAudioEvent = new FabricAudioEventTrigger();
        cutscene.activeCameraCurve = new AnimationCurve();
        cutscene.removePauseTimeOffset = 0.5f;
        int resumed = 0;
        // Deactivating first stops the object's behaviour at once, because Destroy only takes
        // effect at the end of the frame.
        Action<CutsceneMessages.Ended> ended = m => { go.SetActive(false); UnityEngine.Object.Destroy(go); };
        Action<CutsceneMessages.TimeResumed> onResumed = m => resumed++;
        MessageSystem.Register(ended);
        MessageSystem.Register(onResumed);

        cutscene.PlayCutscene();
        // Three frames let the cutscene end, the destroy complete and the delayed resume still
        // fire.
        PlayerLoop.RunFrames(3);
        MessageSystem.UnRegister(ended);
        MessageSystem.UnRegister(onResumed);

        // The object compares false once destroyed.
        Assert.False(go);
        Assert.Equal(1, resumed);
        // A time scale above zero shows the freeze was lifted.
        Assert.NotEqual(0f, Time.timeScale);
    }

    [Fact]
    public void SectionScriptShowsTheTutorialTipOnLevelPreloadDoneAndAnEmptyOneHidesIt()
    {
        // The HUD's tutorial label.
        GameObject hud = new GameObject("TutorialHUD");
        // The HUD stays inactive until the controller's label is set.
        hud.SetActive(false);
        TutorialController controller = hud.AddComponent<TutorialController>();
        GameObject labelObject = new GameObject("InfoLabel");
        labelObject.transform.parent = hud.transform;
        UILabel label = labelObject.AddComponent<UILabel>();
        SetField(controller, "_infoLabel", label);
        hud.SetActive(true);
        // A section's script: when the level's preload is done, show the tip.
        BasicTutorialInfo tip = ScriptableObject.CreateInstance<BasicTutorialInfo>();
        LocalizedString message = new LocalizedString(); // no key: the localizations are not shipped
        SetField(tip, "message", message);
        GameObject script = new GameObject("TutorialTrigger");
        script.SetActive(false);
        script.AddComponent<LevelPreloadDoneCondition>();
        SetField(script.AddComponent<ToggleTutorialMessageAction>(), "info", tip);
        // The script activates only after its condition and action are both in place.
        script.SetActive(true);
        // A second action whose info is never set.
        ToggleTutorialMessageAction hider = new GameObject("TutorialHide").AddComponent<ToggleTutorialMessageAction>();

        // Frames pass with no preload message, to check the label stays hidden until one arrives.
        PlayerLoop.RunFrames(4);
        Assert.False(labelObject.activeSelf);
        MessageSystem.Send(new LevelMessages.LevelPreloadDone());
        PlayerLoop.RunFrames(2);
        bool shown = labelObject.activeSelf;
        // The text is read before the hider runs.
        string text = label.text;
        hider.Activate(); // a script with no tip hides it
        bool hidden = !labelObject.activeSelf;
        UnityEngine.Object.DestroyImmediate(script);
        UnityEngine.Object.DestroyImmediate(hider.gameObject);
        UnityEngine.Object.DestroyImmediate(hud);

        Assert.True(shown);
        // The label shows the tip's message as its LocalizedString resolves it.
        Assert.Equal(message.Text, text);
        Assert.True(hidden);
    }

    [Fact]
    public void TutorialStepGateReportsStepsOnlyBeforeTheFirstPitStop()
    {
        var steps = new List<string>();
        Action<T2Analytics.TutorialStepStart> started = m => steps.Add("start " + m.StepNumber + " " + m.StepName);
        MessageSystem.Register(started);
        GameObject gate = new GameObject("Gate");
        TutorialStepGate step = gate.AddComponent<TutorialStepGate>();
        // Both fields are set through reflection, as the inspector would set them.
        SetField(step, "StepNumber", 2);
        SetField(step, "StepName", "Swipe");
        bool wasInPitstop = SessionHandler.Instance.SaveGame.HasBeenInPitstop;

        SessionHandler.Instance.SaveGame.HasBeenInPitstop = false;
        // A player who has not been in a pit stop gets the step reported.
        step.Activate();
        // Reset clears the gate, so whether the next Activate reports is decided only by the pit
        // stop flag.
        step.Reset();
        SessionHandler.Instance.SaveGame.HasBeenInPitstop = true;
        // Now that the player has been in a pit stop, this Activate must report nothing.
        step.Activate();
        SessionHandler.Instance.SaveGame.HasBeenInPitstop = wasInPitstop;
        MessageSystem.UnRegister(started);
        UnityEngine.Object.DestroyImmediate(gate);

        // Only the first activation was reported, carrying the number and name set above.
        Assert.Equal(new[] { "start 2 Swipe" }, steps);
    }
}
