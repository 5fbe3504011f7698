/*
 * Builds the gameplay objects by hand (Lemmy with its health, tentacles and powers, the main
 * camera, the camera path, kamikaze enemies with eyes), then drives them through MessageSystem
 * messages, direct calls and PlayerLoop steps, and asserts on health, session stats and the
 * messages a Heard recorder caught. Every test shares the one game booted for the "Engine"
 * collection, so singletons, the save game, the vault and the loaded Resources assets carry over
 * between tests. This is why tests reset the session fields they read, and undo temporary items,
 * time-scale mods and the objects they made. CreateLemmyWithTentacles needs the camera, the
 * tentacle assets and the camera path to exist before Lemmy is activated, and DestroyLemmy removes
 * what that build left behind.
 */
using System;
using System.Collections.Generic;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using Xunit;

// Part 006's gameplay: Lemmy's health, tentacles and claws, powers, enemies, score.
// The scenes and prefabs that held these objects are not shipped; each test builds the objects the
// "Lemmy" scene and the level held, with their components, and steps the player loop.
[Collection("Engine")]
public class GameplayTests
{
    /// <summary>
    /// Writes a field by name through reflection, public or private, on the target's runtime type;
    /// used for serialized private fields such as the cameras, eye tables and item effects. If the
    /// name is not found, GetField returns null and the SetValue call throws. A private field
    /// declared only in a base class is not found this way.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
            .SetValue(target, value);
    }

    // Unity's serializer leaves no [Serializable] field of a component null (audio triggers, bling data, ...);
    // the prefabs gave them their values. This fills the null ones with the class's defaults.
    static T Serialized<T>(T component) where T : Component
    {
        // Walks every instance field of the runtime type, public or not, and decides per field
        // whether Unity would have constructed it.
        foreach (var field in component.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
        {
            Type type = field.FieldType;
            // A field is filled only if it is serialized (public or [SerializeField]) and still
            // null. Its type must also be a concrete [Serializable] class that is not a
            // UnityEngine.Object, since Unity does not construct object references, and it must
            // have a parameterless constructor for Activator. Fields that already hold a value are
            // left alone, so calling this again on the same component changes nothing.
            if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && field.GetValue(component) == null
                && type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                field.SetValue(component, Activator.CreateInstance(type));
        }
        // Returns the same component so a call can wrap AddComponent inline.
        return component;
    }

    // The level's main camera with its four cameras and its shake, built once.
    static void EnsureMainCamera()
    {
        // The camera lives for the whole shared run, so only the first test to need it builds it;
        // later tests reuse that instance.
        if (MainCamera.IsLoaded) return;
        GameObject go = new GameObject("MainCamera");
        // The object stays inactive while the component and its fields are set, so MainCamera's
        // Awake and OnEnable run only at SetActive(true), with every camera and the shake already
        // in place.
        go.SetActive(false);
        MainCamera main = go.AddComponent<MainCamera>();
        main.camShake = Serialized(go.AddComponent<ShakeObject>());
        main.defaultCamController = new GameObject("FixedCam").AddComponent<FixedCamController>();
        // Each name serves both as the child object's name and as the private MainCamera field
        // that Set fills with that child's Camera.
        foreach (string name in new[] { "_gameplayInputCam", "_gameplayRenderCam", "_inPitstopBackCam", "_inPitstopCamera" })
        {
            GameObject cam = new GameObject(name);
            cam.transform.parent = go.transform;
            Set(main, name, cam.AddComponent<Camera>());
        }
        go.SetActive(true);
    }

    // What the "Lemmy" scene holds: the creature with its body, tentacles, health and damage sequence, and its death ripple.
    static LemmyHealthLogic CreateLemmy()
    {
        // The health logic comes back through the out parameter, and the tentacle logic that
        // CreateLemmyWithTentacles returns is dropped.
        LemmyHealthLogic health;
        CreateLemmyWithTentacles(out health);
        return health;
    }

    // Lemmy and what it made: the tips, claw and tentacles in its graphics folder and the claw's rig; and the
    // camera path made for it (a level's singleton).
    static void DestroyLemmy(LemmyHealthLogic health)
    {
        // Only the handler that EnsureCameraPath made, found by its "GameplayCameraPath" name, is
        // removed, together with the object of its MainPath.
        CameraPathHandler paths = UnityEngine.Object.FindObjectOfType<CameraPathHandler>();
        if (paths && paths.name == "GameplayCameraPath")
        {
            UnityEngine.Object.DestroyImmediate(paths.MainPath.gameObject);
            UnityEngine.Object.DestroyImmediate(paths.gameObject);
        }
        UnityEngine.Object.DestroyImmediate(health.gameObject);
        UnityEngine.Object.DestroyImmediate(OrganizeSceneHierachy.FindOrCreateOrganizationGO("++LemmyGFX", true).gameObject);
        // The activeInHierarchy check leaves inactive rigs in place; only live rigs made for a
        // Lemmy are destroyed.
        foreach (ClawRig rig in UnityEngine.Object.FindObjectsOfType<ClawRig>())
            if (rig.gameObject.activeInHierarchy) UnityEngine.Object.DestroyImmediate(rig.gameObject);
        // The null test skips tentacles already destroyed earlier in this loop, for example as
        // children of a destroyed object. Inactive tentacle objects are kept.
        foreach (Tentacle tentacle in UnityEngine.Object.FindObjectsOfType<Tentacle>())
            if (tentacle && tentacle.gameObject.activeSelf) UnityEngine.Object.DestroyImmediate(tentacle.gameObject);
    }

    // Records every message of type M sent while the test runs; Dispose unregisters.
    sealed class Heard<M> : IDisposable where M : struct, Message
    {
        /// <summary>
        /// Messages are appended in the order sent, so tests can compare the whole list as well as
        /// the count.
        /// </summary>
        public readonly List<M> All = new List<M>();
        readonly Action<M> handler;
        /// <summary>
        /// The delegate is stored so that Dispose unregisters the very instance that was
        /// registered; the using blocks make sure this happens even when an assertion throws.
        /// </summary>
        public Heard() { handler = All.Add; MessageSystem.Register(handler); }
        public int Count { get { return All.Count; } }
        public void Dispose() { MessageSystem.UnRegister(handler); }
    }

    /// <summary>
    /// Damages the target through BaseDamager with no attacker and no source in the DamageData, so
    /// only the amount matters.
    /// </summary>
    static void Hit(GameObject target, float damage)
    {
        BaseDamager.DamageFromTo(null, target, new DamageData(null, damage));
    }

    // ---- Lemmy's health, damage, death and revive ----

    // The job: bullets hit Lemmy through "TakeDamage" until it dies; the death is in limbo until it is final.
    [Fact]
    public void HitsPastZeroHealthPutLemmyInLimboAndTheFinalDeathIsCounted()
    {
        LemmyHealthLogic health = CreateLemmy();
        try
        {
            // The per-run damage total lives in the shared session, so it is zeroed before this
            // run's damage is counted.
            SessionHandler.GameSession.LemmyDamage = 0;
            // The save game persists across tests, so deaths are checked as a difference from this
            // baseline.
            int deathsBefore = SessionHandler.Instance.SaveGame.PlayerStats.TotalDeaths;
            using (var damage = new Heard<LemmyMessages.LemmyDamage>())
            using (var limbo = new Heard<LemmyMessages.LemmyInLimbo>())
            using (var death = new Heard<LemmyMessages.LemmyDeath>())
            using (var posted = new Heard<ElvaRen.Messages.Tentacles2Touch.SocialMessages.PostHighscore>())
            {
                // Lemmy starts at 3 hearts: two hits of 1 leave 1, and each hit sends one
                // LemmyDamage.
                Hit(health.gameObject, 1);
                Hit(health.gameObject, 1);
                Assert.Equal(1f, health.Health);
                Assert.Equal(2, damage.Count);
                Assert.Equal(0, limbo.Count);

                // A 1.5 hit with only 1 heart left goes past zero: the test expects limbo (Lemmy
                // deactivated) but no LemmyDeath yet.
                Hit(health.gameObject, 1.5f);
                Assert.Equal(1, limbo.Count);
                Assert.False(health.gameObject.activeSelf);
                Assert.Equal(0, death.Count);

                // Only DeathIsFinal sends LemmyDeath, posts a highscore and adds one to
                // TotalDeaths.
                health.DeathIsFinal();
                Assert.Equal(1, death.Count);
                Assert.Equal(1, posted.Count);
                Assert.Equal(deathsBefore + 1, SessionHandler.Instance.SaveGame.PlayerStats.TotalDeaths);
                // The run took 1 + 1 + 1.5 = 3.5, or 3 if the last hit is capped at the remaining
                // heart; ">= 3" accepts both.
                Assert.True(SessionHandler.Instance.SaveGame.PlayerStats.MostDamageTakenInOneRun >= 3);
            }
        }
        finally
        {
            // Restores the time scale and the meshes before destroying Lemmy, so later tests do
            // not run with anything the death left changed.
            TimeUtils.FlushTimeScaleMods();
            health.ShowLemmyMeshes();
            DestroyLemmy(health);
        }
    }

    /// <summary>
    /// Covers revive only from limbo: a living Lemmy is not revived, and a second revive after one
    /// kill does nothing.
    /// </summary>
    [Fact]
    public void ReviveAfterAKillRestoresFullHealthOnceAndOnlyFromLimbo()
    {
        LemmyHealthLogic health = CreateLemmy();
        try
        {
            using (var revive = new Heard<LemmyMessages.LemmyRevive>())
            using (var sequence = new Heard<LemmyMessages.StartReviveSequence>())
            {
                // Lemmy is alive at full health here, so no LemmyRevive is expected.
                health.Revive();
                Assert.Equal(0, revive.Count);

                Hit(health.gameObject, 1);
                // KillLemmy kills outright; the test expects the same limbo state a lethal hit
                // gives, with the object inactive.
                MessageSystem.Send(new LemmyMessages.KillLemmy());
                Assert.False(health.gameObject.activeSelf);
                health.Revive();
                health.Revive();

                // Revive restores MaxHealth, not the 2 hearts left before the kill.
                Assert.Equal(health.MaxHealth, health.Health);
                Assert.True(health.gameObject.activeSelf);
                Assert.Equal(1, revive.Count);
                Assert.Equal(1, sequence.Count);
            }
        }
        finally
        {
            TimeUtils.FlushTimeScaleMods();
            health.ShowLemmyMeshes();
            DestroyLemmy(health);
        }
    }

    // Filters soak before they multiply; invincibility ends with its duration, pit-stop invincibility on exit.
    [Fact]
    public void DamageFiltersAbsorbHitsUntilTheyExpireOrThePitStopEnds()
    {
        LemmyHealthLogic health = CreateLemmy();
        SessionHandler.GameSession.LemmyDamage = 0;
        using (var damage = new Heard<LemmyMessages.LemmyDamage>())
        {
            // A half-second invincibility: the hit is still reported, with its damage set to 0,
            // and health stays at 3.
            MessageSystem.Send(new LemmyMessages.MakeLemmyInvincible(0.5f));
            Hit(health.gameObject, 1);
            Assert.Equal(0f, damage.All[0].Damage.damage);
            Assert.Equal(3f, health.Health);
            // Forty frames of the default step are expected to outlast the half second, so the
            // next hit of 1 lands: 3 to 2.
            for (int i = 0; i < 40; i++) PlayerLoop.Step();
            Hit(health.gameObject, 1);
            Assert.Equal(2f, health.Health);

            // A soak filter of 1 with no time limit: a hit of 2 becomes 1, so health goes 2 to 1.
            MessageSystem.Send(new LemmyMessages.AddLemmyDamageFilter(SoakFilter.InfiniteDuration(1)));
            Hit(health.gameObject, 2);
            Assert.Equal(1f, health.Health);

            // During the pit-stop approach a hit of 5 is expected to do nothing.
            MessageSystem.Send(new LevelMessages.StartPitStopApproach(null));
            Hit(health.gameObject, 5);
            Assert.Equal(1f, health.Health);
            // Leaving the start pit stop ends that protection. The 0.5 hit then lands whole, 1 to
            // 0.5, so the soak of 1 added earlier no longer takes part either.
            MessageSystem.Send(new LevelMessages.ExitPitStop(Game.StartPitStop));
            Hit(health.gameObject, 0.5f);
            Assert.Equal(0.5f, health.Health);
        }
        DestroyLemmy(health);
    }

    [Fact]
    public void HealingANextHeartRoundsUpToAWholeHeartAndNeverPassesMaxHealth()
    {
        LemmyHealthLogic health = CreateLemmy();
        SessionHandler.GameSession.LemmyDamage = 0;
        // Health is 3 - 1.5 = 1.5, half a heart short of 2.
        Hit(health.gameObject, 1.5f);
        using (var fullHeart = new Heard<LemmyMessages.LemmyFullHeart>())
        {
            // The first heal rounds 1.5 up to 2, a whole heart, and sends one LemmyFullHeart.
            health.HealNextHeart();
            Assert.Equal(2f, health.Health);
            Assert.Equal(1, fullHeart.Count);
            health.HealNextHeart();
            // The heals take 2 to 3, and the next one stops at MaxHealth 3 instead of going to 4.
            health.HealNextHeart();
            Assert.Equal(3f, health.Health);
            Assert.True(health.AtMaxHealth);
        }
        DestroyLemmy(health);
    }

    // ---- score, multiplier, highscores, tiers ----

    static ScoreMultiplierHandler CreateMultiplier()
    {
        // Create makes the singleton, and Serialized fills its null serialized fields. The
        // ResetSprintFlow with the first tier then puts the multiplier back to its starting value
        // of 1, clearing whatever an earlier test left.
        ScoreMultiplierHandler.Create();
        ScoreMultiplierHandler handler = Serialized(ScoreMultiplierHandler.Instance);
        MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SprintFlow.ResetSprintFlow(TweakableData.Instance.SprintTiers[0]));
        return handler;
    }

    // The job: coins picked up in a run pay gold times the multiplier and raise the multiplier.
    [Fact]
    public void CoinsPayGoldTimesTheMultiplierAndRaiseIt()
    {
        ScoreMultiplierHandler multiplier = CreateMultiplier();
        // The daily bonus, the VIP multiplier and the gold are cleared, and one multiplier amount
        // is set per coin, so gold is exactly coins times the run multiplier.
        SessionHandler.Instance.DailyMultiplierEnabled = false;
        SessionHandler.Instance.SaveGame.VIPMultiplier = 0;
        TweakableData.Instance.MuliplierAmountPerCoin = 1;
        SessionHandler.SprintSession.ResetGold();

        // The 12 coins pay 12 × 1 = 12 gold at the multiplier they arrive at. Because the flag is
        // true they also add 12 multiplier amount, which passes the first tier width of 10 and
        // gives multiplier 2.
        MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.AddGold(12, true));
        Assert.Equal(12, SessionHandler.SprintSession.Gold);
        Assert.Equal(2f, multiplier.scoreMultiplier);
        // With the flag false the 5 coins pay 5 × 2 = 10, for 22 in all, and the multiplier stays
        // 2.
        MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.AddGold(5, false));
        Assert.Equal(22, SessionHandler.SprintSession.Gold);
        Assert.Equal(2f, multiplier.scoreMultiplier);
    }

    // Past the last tier its width repeats; decay waits out the safe time; real damage drops to the floor.
    [Fact]
    public void MultiplierDecaysAfterTheSafeTimeAndDamageResetsIt()
    {
        ScoreMultiplierHandler multiplier = CreateMultiplier();
        // Tier widths are 10 and then 20, with 20 repeating: multiplier 2 at 10, 3 at 30, 4 at 50,
        // 5 at 70. An amount of 55 gives 4.
        MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.IncreaseMultiplier(55));
        Assert.Equal(4f, multiplier.scoreMultiplier);

        MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SprintFlow.ResetSprintFlow(TweakableData.Instance.SprintTiers[0]));
        Assert.Equal(1f, multiplier.scoreMultiplier);
        MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.IncreaseMultiplier(15));
        Assert.Equal(2f, multiplier.scoreMultiplier);
        // Twenty steps of 0.1 s make 2 s, still inside the delay before decay, so the amount stays
        // 15.
        for (int i = 0; i < 20; i++) PlayerLoop.Step(0.1f);
        Assert.Equal(15f, multiplier.currentMuliplierAmount);
        // Within another 2 s the decay takes the amount back below the first width of 10, and the
        // multiplier returns to 1.
        for (int i = 0; i < 20; i++) PlayerLoop.Step(0.1f);
        Assert.Equal(1f, multiplier.scoreMultiplier);

        MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.IncreaseMultiplier(20));
        // LemmyDamage takes its DamageData by ref, hence the locals. A zero-damage message leaves
        // the multiplier at 2, while a damage of 1 drops the amount to 0.
        DamageData none = new DamageData(null, 0), some = new DamageData(null, 1);
        MessageSystem.Send(new LemmyMessages.LemmyDamage(ref none));
        Assert.Equal(2f, multiplier.scoreMultiplier);
        MessageSystem.Send(new LemmyMessages.LemmyDamage(ref some));
        Assert.Equal(0f, multiplier.currentMuliplierAmount);
    }

    // A run's eyes replace the campaign highscore only when higher; the highscore is posted either way.
    [Fact]
    public void HighscoreIsOnlyReplacedByAHigherScore()
    {
        SessionHandler session = SessionHandler.Instance;
        SprintTier first = TweakableData.Instance.SprintTiers[0];
        // The save game's highscore carries over from earlier tests, so the run scores are taken
        // relative to it: 5 above, then 2 above the new best.
        int best = session.SaveGame.Highscore + 5;
        using (var posted = new Heard<ElvaRen.Messages.Tentacles2Touch.SocialMessages.PostHighscore>())
        {
            session.ResetRun(first, best);
            session.CheckInScore(false);
            // The second run scores best - 3, below the stored best, so the highscore keeps its
            // value.
            session.ResetRun(first, best - 3);
            session.CheckInScore(false);
            Assert.Equal(best, session.SaveGame.Highscore);
            // Both posts carry the stored highscore, not the run's score, so the lower run still
            // posts best.
            Assert.Equal(new[] { best, best }, posted.All.ConvertAll(m => m.Score));
        }
    }

    // Entering the pit stop with the tier's eyes collected moves to the next tier.
    [Fact]
    public void ReachingTheTiersEyesBeforeAPitStopMovesToTheNextTier()
    {
        SessionHandler session = SessionHandler.Instance;
        // The active tier lives in the shared save game; it is set to 0 here and put back to 0 at
        // the end.
        session.SaveGame.ActiveTier = 0;
        // The first tier needs 50 eyes, and the run starts with 49.
        session.ResetRun(TweakableData.Instance.SprintTiers[0], 49);
        using (var begin = new Heard<ElvaRen.Messages.Tentacles2Touch.Analytics.BeginLayer>())
        {
            // With 49 of 50 eyes, the check before the pit stop keeps tier 0.
            session.BeforePrePitstop();
            Assert.Equal(0, session.SaveGame.ActiveTier);
            MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.SessionMessages.AwardEyes(1));
            // With 50 eyes the same check moves to tier 1, marks NewTierReached and sends one
            // BeginLayer with LayerIndex 2.
            session.BeforePrePitstop();
            Assert.Equal(1, session.SaveGame.ActiveTier);
            Assert.True(SessionHandler.GameSession.NewTierReached);
            Assert.Equal(new[] { 2 }, begin.All.ConvertAll(m => m.LayerIndex));
        }
        session.SaveGame.ActiveTier = 0;
    }

    // ---- enemies, their eyes ----

    class Ripper : MonoBehaviour
    {
        /// <summary>
        /// Counts deflected rips. RipDeflected is private and has no caller in this code: the test
        /// expects the eye to reach it by its name.
        /// </summary>
        public int deflected;
        void RipDeflected() { deflected++; }
    }

    // A level's enemy: the kamikaze creature with its eye container and two eyes.
    static Kamikaze CreateKamikaze(Vector3 position)
    {
        // The enemy object is inactive while its components and fields are wired, so its
        // components wake up fully set.
        GameObject go = new GameObject("Kamikaze");
        go.SetActive(false);
        go.transform.position = position;
        Kamikaze kamikaze = Serialized(go.AddComponent<Kamikaze>());
        kamikaze.animator = go.AddComponent<Animator>();
        kamikaze.baseEnemy = Serialized(go.AddComponent<BaseEnemy>());
        kamikaze.deathParticles = new GameObject("DeathParticles").AddComponent<ParticleSystem>();
        go.AddComponent<EnemyEyeContainer>();
        EnemyEyeHandler eyeTable = EnemyEyeHandler.Instance;
        // The left, center and right tables of the shared eye handler all get the same two-entry
        // array.
        EnemyEyeData[] states = { new EnemyEyeData(), new EnemyEyeData() };
        foreach (string name in new[] { "leftEyes", "centerEyes", "rightEyes" }) Set(eyeTable, name, states);
        // Two eye children, each with an EnemyEye and a controller holding its renderer, its
        // filter and a single "idle" state; later asserts count on exactly these two eyes.
        for (int i = 0; i < 2; i++)
        {
            GameObject eye = new GameObject("Eye" + i);
            eye.transform.parent = go.transform;
            Serialized(eye.AddComponent<EnemyEye>());
            EnemyEyeController controller = eye.AddComponent<EnemyEyeController>();
            Set(controller, "meshRenderer", eye.AddComponent<MeshRenderer>());
            Set(controller, "meshFilter", eye.AddComponent<MeshFilter>());
            Set(controller, "eyeStates", new List<EnemyEyeController.EyeStateSetting> { new EnemyEyeController.EyeStateSetting { name = "idle", blinkRandomMultiplier = 1 } });
        }
        go.SetActive(true);
        // One frame after activation lets the Start methods run, which the later eye counts rely
        // on.
        PlayerLoop.Step();
        return kamikaze;
    }

    // The job: a claw rips the eyes one by one; each eye scores, the last one kills the enemy.
    [Fact]
    public void RippingAllEyesScoresEachEyeAndKillsTheEnemy()
    {
        LemmyHealthLogic lemmy = CreateLemmy();
        // At z = 500 the enemy is far from Lemmy at the origin, unlike the kamikaze at z = 40 that
        // attacks.
        Kamikaze kamikaze = CreateKamikaze(new Vector3(0, 0, 500));
        // A plain object serves as the claw; it has no Ripper component, so nothing records a
        // deflection.
        GameObject ripper = new GameObject("Claw");
        int eyesBefore = SessionHandler.GameSession.RippedEyes;
        using (var deaths = new Heard<ElvaRen.Messages.Tentacles2Touch.EnemyMessages.EnemyDeath>())
        {
            EnemyEye[] eyes = kamikaze.GetComponentsInChildren<EnemyEye>();
            // After one rip the enemy keeps 1 eye and is still alive.
            eyes[0].RipEye(ripper);
            Assert.Equal(0, deaths.Count);
            Assert.Equal(1, kamikaze.baseEnemy.GetEyeCount());
            eyes[1].RipEye(ripper);

            // Each ripped eye counts once, so the session gains 2, and only the last rip sends
            // EnemyDeath.
            Assert.Equal(eyesBefore + 2, SessionHandler.GameSession.RippedEyes);
            Assert.Equal(1, deaths.Count);
            Assert.Same(kamikaze.baseEnemy, deaths.All[0].Enemy);
            Assert.Equal(BaseEnemy.EnemyDeathReason.allEyesRipped, kamikaze.baseEnemy.DeathReason);
        }
        // The dead enemy is expected to remove itself within 40 frames; Unity's == null then
        // reports the destroyed object as null.
        for (int i = 0; i < 40; i++) PlayerLoop.Step();
        Assert.True(kamikaze == null);
        DestroyLemmy(lemmy);
    }

    [Fact]
    public void ABombExplodesEveryEyeAndTheEnemyDiesOfTheBomb()
    {
        LemmyHealthLogic lemmy = CreateLemmy();
        Kamikaze kamikaze = CreateKamikaze(new Vector3(0, 0, 500));
        using (var deaths = new Heard<ElvaRen.Messages.Tentacles2Touch.EnemyMessages.EnemyDeath>())
        {
            // Explode is expected to report the 2 eyes it blew up, and the EnemyDeath with reason
            // powerBomb to follow within 3 frames.
            Assert.Equal(2, ((IBombTarget)kamikaze.baseEnemy).Explode());
            PlayerLoop.RunFrames(3);
            Assert.Equal(1, deaths.Count);
            Assert.Equal(BaseEnemy.EnemyDeathReason.powerBomb, kamikaze.baseEnemy.DeathReason);
        }
        UnityEngine.Object.DestroyImmediate(kamikaze.gameObject);
        DestroyLemmy(lemmy);
    }

    [Fact]
    public void AnInvincibleEnemysEyeDeflectsTheRip()
    {
        LemmyHealthLogic lemmy = CreateLemmy();
        Kamikaze kamikaze = CreateKamikaze(new Vector3(0, 0, 500));
        Ripper ripper = new GameObject("Claw").AddComponent<Ripper>();
        int eyesBefore = SessionHandler.GameSession.RippedEyes;
        // While invincible, the rip goes back to the ripper's RipDeflected once, the enemy keeps
        // both eyes and the session's ripped eyes stay unchanged.
        kamikaze.baseEnemy.SetInvincible(true);
        kamikaze.GetComponentInChildren<EnemyEye>().RipEye(ripper.gameObject);
        Assert.Equal(1, ripper.deflected);
        Assert.Equal(2, kamikaze.baseEnemy.GetEyeCount());
        Assert.Equal(eyesBefore, SessionHandler.GameSession.RippedEyes);
        UnityEngine.Object.DestroyImmediate(kamikaze.gameObject);
        DestroyLemmy(lemmy);
    }

    // A kamikaze that sees Lemmy close by flies at it and blows itself up, costing Lemmy a heart.
    [Fact]
    public void AKamikazeNearLemmyFliesAtItAndExplodesForOneHeart()
    {
        LemmyHealthLogic lemmy = CreateLemmy();
        SessionHandler.GameSession.LemmyDamage = 0;
        Kamikaze kamikaze = CreateKamikaze(new Vector3(0, 0, 40));
        // LookRotation of the negated position turns the enemy to face Lemmy at the origin.
        kamikaze.transform.rotation = Quaternion.LookRotation(-kamikaze.transform.position);
        // The test steps at most 300 frames of 0.05 s (15 s) and stops early once the enemy has
        // destroyed itself.
        for (int i = 0; i < 300 && kamikaze != null; i++) PlayerLoop.Step(0.05f);
        Assert.True(kamikaze == null);
        // The explosion is expected to cost exactly one heart.
        Assert.Equal(lemmy.MaxHealth - 1, lemmy.Health);
        DestroyLemmy(lemmy);
    }

    // ---- powers and the item effects that tune them ----

    // A temporary item (bought in the pit stop) whose one effect is a shield upgrade.
    static ItemTypeTemporary ShieldItem(float hits, float duration)
    {
        // The effect adds `hits` to the shield's hit count and `duration` to its duration; the
        // item holds it in its private _itemEffects list.
        ShieldEffect effect = ScriptableObject.CreateInstance<ShieldEffect>();
        effect.hitsAdd = hits;
        effect.durationAdd = duration;
        ItemTypeTemporary item = ScriptableObject.CreateInstance<ItemTypeTemporary>();
        Set(item, "_itemEffects", new ItemEffect[] { effect });
        return item;
    }

    /// <summary>
    /// Empties the vault's stock of shield ammo, so the test starts from a count of 0, and returns
    /// the ammo key.
    /// </summary>
    static string ShieldAmmo()
    {
        string key = ItemLibrary.Instance.shieldResource.Key;
        if (IdentityHandler.Vault.Count(key) > 0) IdentityHandler.Vault.ConsumeIfAvailable(key, IdentityHandler.Vault.Count(key));
        return key;
    }

    // The job: a swipe uses the shield, paid with one shield from the vault; it soaks hits, then cools down.
    [Fact]
    public void TheShieldCostsOneAmmoSoaksItsHitsThenCoolsDown()
    {
        LemmyHealthLogic lemmy = CreateLemmy();
        SessionHandler.GameSession.LemmyDamage = 0;
        LemmyPowers powers = lemmy.GetComponent<LemmyPowers>();
        // The shield component is added and assigned by hand so that LemmyPowers can find it.
        powers.shield = Serialized(lemmy.gameObject.AddComponent<LemmyPowerShield>());
        string ammo = ShieldAmmo();
        // This temporary item adds 2 hits and 10 s to the shield settings; the finally block
        // undoes it.
        ItemEffectManager.Instance.ActivateTemporaryItem(ShieldItem(2, 10));
        try
        {
            using (var on = new Heard<ElvaRen.Messages.Tentacles2Touch.PowerMessages.ShieldActivated>())
            using (var off = new Heard<ElvaRen.Messages.Tentacles2Touch.PowerMessages.ShieldDeactivated>())
            {
                // With no ammo in the vault the shield is not used, so no ShieldActivated is sent.
                LemmyPowers.UseShield();
                Assert.Equal(0, on.Count);

                IdentityHandler.Vault.Give(ammo, 1);
                // With one ammo given, the shield turns on and takes it, so the count goes back to
                // 0.
                LemmyPowers.UseShield();
                Assert.Equal(1, on.Count);
                Assert.Equal(0, IdentityHandler.Vault.Count(ammo));
                // Both hits are soaked and health stays at 3.
                Hit(lemmy.gameObject, 1);
                Hit(lemmy.gameObject, 1);
                Assert.Equal(3f, lemmy.Health);

                // The test expects the two hits to use the shield up, so it turns off on the next
                // frame and goes into cooldown. The hit after that lands, 3 to 2.
                PlayerLoop.Step();
                Assert.Equal(1, off.Count);
                Assert.True(powers.shield.InCooldown);
                Hit(lemmy.gameObject, 1);
                Assert.Equal(2f, lemmy.Health);
            }
        }
        finally
        {
            ItemEffectManager.Instance.ResetTemporaryItem();
            DestroyLemmy(lemmy);
        }
    }

    // A bomb, paid with one bomb from the vault, slows time, explodes the enemies in its range and reports the kills.
    [Fact]
    public void ABombKillsTheEnemiesInItsRangeAndRestoresTime()
    {
        LemmyHealthLogic lemmy = CreateLemmy();
        LemmyPowers powers = lemmy.GetComponent<LemmyPowers>();
        // The bomb's graphics fields are filled with empty objects. The single gfx entry has a max
        // range of 1000, and the expansion takes 1 s.
        LemmyPowerBomb bomb = powers.bomb = Serialized(lemmy.gameObject.AddComponent<LemmyPowerBomb>());
        bomb.sphereRenderer = new GameObject("BombSphere");
        bomb.sphereRendererB = new GameObject("BombSphereB");
        bomb.bombMeshRenderers = new Renderer[0];
        bomb.expansionDuration = 1;
        bomb.gfxSettings = new[] { new BombGFXSettings { MaxRange = 1000, RippleEffect = new GameObject("BombRipple").AddComponent<BombRippleEffect>() } };
        // The bomb pays with its own resource asset, so the vault count checked is the one under
        // this asset's Key.
        bomb.bombResource = ScriptableObject.CreateInstance<ItemTypePowerResource>();
        bomb.bombResource.name = "BombAmmoForTest";
        // A temporary item that adds 50 to the kill range. With it, the range is expected to reach
        // the enemy at 30 but not the one at 400.
        BombEffect bigger = ScriptableObject.CreateInstance<BombEffect>();
        bigger.killRangeAdd = 50;
        ItemTypeTemporary item = ScriptableObject.CreateInstance<ItemTypeTemporary>();
        Set(item, "_itemEffects", new ItemEffect[] { bigger });
        ItemEffectManager.Instance.ActivateTemporaryItem(item);
        Kamikaze near = CreateKamikaze(new Vector3(0, 0, 30)), far = CreateKamikaze(new Vector3(0, 0, 400));
        try
        {
            IdentityHandler.Vault.Give(bomb.bombResource.Key, 1);
            using (var roundoff = new Heard<ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombRoundoff>())
            {
                LemmyPowers.UseBomb();
                Assert.Equal(0, IdentityHandler.Vault.Count(bomb.bombResource.Key));
                // The test steps up to 600 frames, waiting for BombRoundoff; the roundoff is
                // expected to report one kill.
                for (int i = 0; i < 600 && roundoff.Count == 0; i++) PlayerLoop.Step();
                Assert.Equal(new[] { 1 }, roundoff.All.ConvertAll(m => m.DeathCount));
            }
            Assert.Equal(BaseEnemy.EnemyDeathReason.powerBomb, near.baseEnemy.DeathReason);
            Assert.False(far.baseEnemy.IsDead);
            // Two more frames after the roundoff, time is expected to run at scale 1 again.
            PlayerLoop.RunFrames(2);
            Assert.Equal(1f, Time.timeScale);
        }
        finally
        {
            ItemEffectManager.Instance.ResetTemporaryItem();
            TimeUtils.FlushTimeScaleMods();
            // The near enemy may already have destroyed itself after its death, so it is checked
            // before being destroyed; the far one is still alive.
            if (near) UnityEngine.Object.DestroyImmediate(near.gameObject);
            UnityEngine.Object.DestroyImmediate(far.gameObject);
            DestroyLemmy(lemmy);
        }
    }

    // The temporary item's effects replace the previous one's; without it the initial settings come back.
    [Fact]
    public void ATemporaryItemsEffectsReplaceThePreviousOnesAndResetRestoresTheInitialSettings()
    {
        // The settings object is fetched once and read after each change, which works because
        // activation changes this same instance.
        PowerShieldSettings shield = ItemEffectManager.Instance.GetSettings<PowerShieldSettings>();
        float initialHits = shield.hits;
        ItemEffectManager.Instance.ActivateTemporaryItem(ShieldItem(2, 0));
        Assert.Equal(initialHits + 2, shield.hits);
        // The second item replaces the first rather than adding to it: initial + 5, not initial +
        // 7.
        ItemEffectManager.Instance.ActivateTemporaryItem(ShieldItem(5, 0));
        Assert.Equal(initialHits + 5, shield.hits);
        ItemEffectManager.Instance.ResetTemporaryItem();
        Assert.Equal(initialHits, shield.hits);
        Assert.Same(shield, PowerShieldSettings.Get());
    }

    // ---- tentacles and claws ----

    // A prefab asset (blank placeholder from Resources) holding T, which the test then fills as the asset did.
    static T Asset<T>(string path) where T : Component
    {
        // Returns the component on the loaded asset. Changes made to it stay in memory for the
        // rest of the shared run, so the fillers below check whether they have already run.
        return (T)Resources.Load(path, typeof(T));
    }

    static Transform Child(Component parent, string name)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent.transform;
        return child;
    }

    // The tentacle model: a skinned chain of three joints.
    static Tentacle TentaclePrefab()
    {
        Tentacle tentacle = Asset<Tentacle>("Tests/Tentacle");
        // The asset keeps its joints once filled, so later calls return it as it is and nothing is
        // added twice.
        if (tentacle.joints != null && tentacle.joints.Length > 0) return tentacle;
        tentacle.joints = new[] { Child(tentacle, "j0"), Child(tentacle, "j1"), Child(tentacle, "j2") };
        // The position fraction maps linearly from 0 to 1, and the thickness stays at 1 along the
        // whole tentacle.
        tentacle.getPositionFractionCurve = AnimationCurve.Linear(0, 0, 1, 1);
        tentacle.thicknessCurve = AnimationCurve.Linear(0, 1, 1, 1);
        // A skinned renderer with an empty mesh, whose bones are the three joints.
        SkinnedMeshRenderer skin = tentacle.gameObject.AddComponent<SkinnedMeshRenderer>();
        skin.sharedMesh = new Mesh();
        skin.bones = tentacle.joints;
        tentacle.renderer = skin;
        return tentacle;
    }

    // What the tip, claw and claw rig assets and the tuning data hold for shooting.
    static void EnsureTentacleAssets()
    {
        TweakableData data = TweakableData.Instance;
        // A shoot speed of 0 is read as "not yet set", so the tuning values are written only once.
        if (data.shootSpeed == 0)
        {
            // All five curves share one constant curve at 1, so every distance-scaled force uses
            // its base value.
            data.shootSpeedDistanceCurve = data.tentacleWallSearchSphereRadiusCurve = data.tentacleWallSearchForceCurve
                = data.tentacleDragForceCurve = data.yankCurve = AnimationCurve.Linear(0, 1, 1, 1);
            data.shootSpeed = 300;
            data.shootDistance = 100;
            data.connectionDragDistance = 50;
            data.connectionDragForce = 1000;
        }
        TentacleTip tip = Asset<TentacleTip>("Gameplay/RSC_TentacleTip");
        // The tip rigidbody is added only if missing; Serialized runs on every call and changes
        // nothing once the fields are filled.
        if (!tip.rigidbody) tip.gameObject.AddComponent<Rigidbody>();
        Serialized(tip);
        Claw claw = Asset<Claw>("Gameplay/RSC_Claw");
        // The claw and its rig are set up once, keyed on whether the claw already has a rig
        // prefab.
        if (claw.clawRigPrefab == null)
        {
            Serialized(claw);
            claw.gameObject.AddComponent<Animator>();
            ClawRig rig = Asset<ClawRig>("Tests/ClawRig");
            rig.gameObject.AddComponent<JointResetter>();
            rig.root = Child(rig, "root");
            rig.clavicle = Child(rig, "clavicle");
            rig.shoulder = Child(rig, "shoulder");
            rig.elbow = Child(rig, "elbow");
            rig.wrist = Child(rig, "wrist");
            rig.hand = Child(rig, "hand");
            claw.clawRigPrefab = rig;
        }
    }

    // The level's camera path (two nodes 100 apart) and its handler.
    static void EnsureCameraPath()
    {
        // The path is built only while no handler is loaded, so a leftover path from an earlier
        // test is reused.
        if (CameraPathHandler.IsLoaded) return;
        CurveNodePath path = new GameObject("MainPath").AddComponent<CurveNodePath>();
        CurveNode first = Child(path, "first").gameObject.AddComponent<CurveNode>();
        CurveNode last = Child(path, "last").gameObject.AddComponent<CurveNode>();
        last.transform.position = new Vector3(0, 0, 100);
        // The two nodes are linked both ways: first at the origin and last at z = 100, before the
        // path is initialized from the first node.
        first.nextNode = last;
        last.previousNode = first;
        path.Initialize(first);
        GameObject go = new GameObject("GameplayCameraPath");
        // The handler's object is inactive until its private defaultPath is set. Its name is what
        // DestroyLemmy looks for.
        go.SetActive(false);
        Set(go.AddComponent<CameraPathHandler>(), "defaultPath", path);
        go.SetActive(true);
    }

    // Lemmy with its tentacle logic, claw and powers, as the "Lemmy" scene holds it, wearing a tentacle.
    static LemmyTentacleLogic CreateLemmyWithTentacles(out LemmyHealthLogic health)
    {
        // The camera, the tentacle and claw assets, and the camera path must exist before Lemmy is
        // activated.
        EnsureMainCamera();
        EnsureTentacleAssets();
        EnsureCameraPath();
        GameObject go = new GameObject("Lemmy");
        // Lemmy stays inactive while every component and reference is wired, then wakes with all
        // of them in place.
        go.SetActive(false);
        go.AddComponent<Rigidbody>();
        go.AddComponent<Lemmy>();
        LemmyTentacleLogic logic = go.AddComponent<LemmyTentacleLogic>();
        logic.body = go;
        logic.clawRoot = new GameObject("ClawRoot");
        logic.clawRoot.transform.parent = go.transform;
        logic.clawTentaclePrefab = TentaclePrefab();
        new GameObject("Model").AddComponent<Animator>().transform.parent = go.transform;
        go.AddComponent<LemmyAnimator>();
        go.AddComponent<LemmyVanityItemsHandler>();
        // The damage sequence, the death ripple and an empty object list are given to the health
        // logic, and the Lemmy component is pointed at it.
        health = Serialized(go.AddComponent<LemmyHealthLogic>());
        health.lemmyDamageSequence = Serialized(go.AddComponent<LemmyDamageSequence>());
        health.deathRippleEffect = new GameObject("Ripple").AddComponent<BombRippleEffect>();
        health.lemmyObjects = new GameObject[0];
        go.GetComponent<Lemmy>().healthLogic = health;
        go.SetActive(true);
        // The tentacle is applied after activation, and one frame then lets the Start methods run
        // before any test uses the tips.
        logic.ApplyTentacleToTips(TentaclePrefab());
        PlayerLoop.Step();
        return logic;
    }

    // The job: spawning shoots tentacles at the checkpoint's anchors; with no wall in reach they come back.
    [Fact]
    public void ShotTentaclesFlyThenComeBackWhenTheyMissAndTheNextShotTakesAFreeTip()
    {
        LemmyHealthLogic health;
        LemmyTentacleLogic logic = CreateLemmyWithTentacles(out health);
        try
        {
            // The two anchors sit 50 to either side of Lemmy; the shoot message is expected to
            // fire one shot at each.
            Transform a = new GameObject("AnchorA").transform, b = new GameObject("AnchorB").transform;
            a.position = new Vector3(50, 0, 0);
            b.position = new Vector3(-50, 0, 0);
            using (var shots = new Heard<LemmyMessages.OnLemmyShoot>())
            {
                MessageSystem.Send(new LemmyMessages.ShootTentaclesAtTransforms(new[] { a, b }));
                Assert.Equal(2, shots.Count);
            }
            TentacleTip free = logic.GetNextTentacle();
            Assert.True(free.isAvailable);
            free.Shoot(Vector3.up);
            Assert.True(free.isShooting);
            // After the manual shot, the next tentacle is expected to be one still shooting and
            // not the tip just shot.
            TentacleTip reused = logic.GetNextTentacle();
            Assert.True(reused.isShooting);
            Assert.NotSame(free, reused);

            // Steps 100 frames of 0.02 s (2 s). No wall is in reach, so every tip is expected to
            // have come back and be available.
            for (int i = 0; i < 100; i++) PlayerLoop.Step(0.02f);
            Assert.True(logic.GetNextTentacle().isAvailable);
            Assert.True(free.isAvailable);
        }
        finally
        {
            DestroyLemmy(health);
        }
    }

    class Wall : MonoBehaviour
    {
        /// <summary>
        /// Counts the connects. OnTentacleConnect has no caller in this code; the test expects the
        /// tip to call it by name on the object it hits.
        /// </summary>
        public int connects;
        void OnTentacleConnect(TentacleTip tip) { connects++; }
    }

    // A tip that connects to a wall pulls Lemmy toward it until all tentacles are released.
    [Fact]
    public void AConnectedTentaclePullsLemmyTowardTheWallUntilReleased()
    {
        LemmyHealthLogic health;
        LemmyTentacleLogic logic = CreateLemmyWithTentacles(out health);
        try
        {
            Wall wall = new GameObject("Wall").AddComponent<Wall>();
            TentacleTip tip = logic.GetNextTentacle();
            using (var connected = new Heard<LemmyMessages.TentacleConnected>())
            {
                // The tip connects at x = 30 with a surface normal pointing left, back toward
                // Lemmy at the origin.
                tip.Connect(wall.gameObject, new Vector3(30, 0, 0), Vector3.left);
                Assert.Equal(1, connected.Count);
            }
            Assert.Equal(1, wall.connects);
            Assert.True(tip.isConnected);
            // The velocity is zeroed first, so a positive x after three frames can only come from
            // the pull toward the wall at +x.
            health.rigidbody.velocity = Vector3.zero;
            PlayerLoop.RunFrames(3);
            Assert.True(health.rigidbody.velocity.x > 0);

            // The release is expected to free the tip at once, without a frame in between.
            MessageSystem.Send(new LemmyMessages.ReleaseAllTentacles());
            Assert.True(tip.isAvailable);
            UnityEngine.Object.DestroyImmediate(wall.gameObject);
        }
        finally
        {
            DestroyLemmy(health);
        }
    }

    // A path object optimized before the build after its Start ran is listed once, so its destroy leaves no trace.
    [Fact]
    public void PathDistanceObjectOptimizedAfterStartIsListedOnce()
    {
        DeactivateOnPathDistance item = new GameObject("deactivate").AddComponent<DeactivateOnPathDistance>();
        // One frame lets Start run, which lists the object in allObjects.
        PlayerLoop.Step();

        item.OnPreBuildOptimize();
        // The entries are counted by reference, before the object is destroyed; the expected count
        // is 1 even though both Start and OnPreBuildOptimize ran.
        int listed = DeactivateOnPathDistance.allObjects.FindAll(o => ReferenceEquals(o, item)).Count;
        UnityEngine.Object.DestroyImmediate(item.gameObject);

        Assert.Equal(1, listed);
        // After DestroyImmediate the object is expected to be gone from the static list.
        Assert.DoesNotContain(item, DeactivateOnPathDistance.allObjects);
    }
}
