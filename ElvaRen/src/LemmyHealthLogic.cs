/*
 * Keeps the player character's damage on the shared game session, runs each incoming hit through a
 * list of damage filters, and drives death, a frozen limbo, revive and respawn. Start registers
 * the message handlers, Update ticks the filters and drops destroyed ones, and TakeDamage adds the
 * filtered damage and calls KillLemmy once health reaches zero. From limbo, either DeathIsFinal or
 * Revive ends the death; both return early unless the character is dead. The serialization methods
 * write, read and remap the inspector fields in one fixed order.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using SprintFlow = ElvaRen.Messages.Tentacles2Touch.SprintFlow;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using UnityEngine.Serialization;

using Debug = UnityEngine.Debug;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;

/// <summary>
/// An optional script that controls the health of lemmy.
/// </summary>
public class LemmyHealthLogic : MonoBehaviour, IUnitySerializable
{
    public LemmyHealthLogic()
    {
    }

    protected internal LemmyHealthLogic(System.UIntPtr dummy) : base(dummy)
    {
    }

    private Lemmy lemmy;
    private HealthSettings settings;
    /// <summary>
    /// Sum of each hit's damage truncated to an int, so hits of 0.5 and 1.7 add 0 and 1. It is
    /// reset only by SpawnLemmyImmediate and feeds MostDamageTakenInOneRun.
    /// </summary>
    private int totalDamageTaken = 0;
    /// <summary>
    /// Set by KillLemmy and cleared by Revive and SpawnLemmyImmediate. It stops a second kill while
    /// in limbo and gates DeathIsFinal and Revive.
    /// </summary>
    private bool isDead;
    /// <summary>
    /// A single instance created in Start, so the pitstop handlers can add and remove the same
    /// filter by reference.
    /// </summary>
    private InvincibleFilter inPitstopInvincibility;
    /// <summary>
    /// Filters run in list order. Both message-driven additions and the pitstop filter live here
    /// until they report IsDestroyed.
    /// </summary>
    private readonly List<LemmyDamageFilter> damageFilters = new List<LemmyDamageFilter>();

    public GameObject[] lemmyObjects;
    /// <summary>
    /// Found or created lazily the first time the meshes are hidden or shown.
    /// </summary>
    private Transform lemmyGFX;
    
    public BombRippleEffect deathRippleEffect;
    
    public bool PopReviveMenu;
    public UIBlingData heartUIBling;
    public UIBlingData fullHeartUIBling;
    /// <summary>
    /// Overwritten by KillLemmy with the hit that caused the death.
    /// </summary>
    public DamageData deathDamageData;
    public FabricAudioEventTrigger ReviveAudio;
    public FabricAudioEventTrigger DeathIsFinalAudio;

    public LemmyDamageSequence lemmyDamageSequence;

    public int MaxHealth
    {
        get { return settings.MaxLife; }
    }

    /// <summary>
    /// Stored on the game session rather than on this component, so other systems reading
    /// LemmyDamage see the same value.
    /// </summary>
    public float Damage
    {
        get { return SessionHandler.GameSession.LemmyDamage; }
        private set { SessionHandler.GameSession.LemmyDamage = value; }
    }

    public float Health
    {
        // TakeDamage adds damage without clamping, so this can drop below zero. Healing clamps
        // Damage into 0..MaxHealth.
        get { return MaxHealth - Damage; }
    }

    public float healthFraction
    {
        get { return Health / MaxHealth; }
    }

    /// <summary>
    /// True whenever Damage is zero or less.
    /// </summary>
    public bool AtMaxHealth
    {
        get { return !(Health < MaxHealth); }
    }

    private void Awake()
    {
        lemmy = GetComponent<Lemmy>();
        // MaxHealth reads these settings, so the health properties are only valid after Awake.
        settings = ItemEffectManager.Instance.GetSettings<HealthSettings>();

        // Move out of scene
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(deathRippleEffect.gameObject);
    }

    private void Start()
    {
        // Created before the handlers are registered, so the pitstop handlers never see a null
        // filter.
        inPitstopInvincibility = new InvincibleFilter(float.PositiveInfinity);

        MessageSystem.Register<LemmyMessages.EnableGodMode>(EnableGodMode, gameObject);
        MessageSystem.Register<LemmyMessages.KillLemmy>(KillLemmy, gameObject);
        MessageSystem.Register<LemmyMessages.AddLemmyDamageFilter>(AddLemmyDamageFilter, gameObject);
        MessageSystem.Register<LemmyMessages.SpawnLemmyImmediate>(OnSpawnLemmyImmediate, gameObject);
        MessageSystem.Register<LemmyMessages.MakeLemmyInvincible>(SetLemmyInvincible, gameObject);
        MessageSystem.Register<LevelMessages.StartPitStopApproach>(OnStartPitstopApproach, gameObject);
        MessageSystem.Register<LevelMessages.ExitPitStop>(OnExitPistop, gameObject);
        MessageSystem.Register<SprintFlow.ResetSprintFlow>(OnRestartLevel, gameObject);
    }

    private void OnDestroy()
    {
        MessageSystem.UnRegister<LemmyMessages.EnableGodMode>(EnableGodMode);
        MessageSystem.UnRegister<LemmyMessages.KillLemmy>(KillLemmy);
        MessageSystem.UnRegister<LemmyMessages.AddLemmyDamageFilter>(AddLemmyDamageFilter);
        MessageSystem.UnRegister<LemmyMessages.SpawnLemmyImmediate>(OnSpawnLemmyImmediate);
        MessageSystem.UnRegister<LemmyMessages.MakeLemmyInvincible>(SetLemmyInvincible);
        MessageSystem.UnRegister<LevelMessages.StartPitStopApproach>(OnStartPitstopApproach);
        MessageSystem.UnRegister<LevelMessages.ExitPitStop>(OnExitPistop);
    }

    private void Update()
    {
        UpdateDamageFilters();
    }

    private void OnStartPitstopApproach(LevelMessages.StartPitStopApproach message)
    {
        // The Contains check stops repeated approach messages from adding the shared instance
        // twice, which keeps the single Remove on exit sufficient.
        if (!damageFilters.Contains(inPitstopInvincibility))
        {
            damageFilters.Add(inPitstopInvincibility);
        }
    }

    private void OnExitPistop(LevelMessages.ExitPitStop message)
    {
        damageFilters.Remove(inPitstopInvincibility);
        // Keeps at least 0.1 health after a pitstop and clears negative damage. With MaxHealth 3
        // and Damage 3.5, Damage becomes 2.9 and Health 0.1.
        Damage = Mathf.Clamp(Damage, 0, MaxHealth - 0.1f);
    }

    public void HealNextHeart()
    {
        // heal damage by 1 pushing damage to the next even point or 0
        float healthBefore = Health;

        // Subtracts one, clamps, then rounds damage up to a whole number. Damage 1.6 becomes 0.6,
        // then 1, so Health goes from 1.4 to 2. Damage 2 becomes 1.
        Damage = Mathf.Clamp(Damage - 1, 0, MaxHealth);
        Damage = Mathf.CeilToInt(Damage);

        // The bling always fires, even when damage was already zero and nothing changed.
        // HealthChanged is passed as its callback.
        fullHeartUIBling.FireBling(HealthChanged);
        
        // Compares truncated health with the earlier value. With healthBefore 1.4 and Health 2,
        // the check is 2 > 1.4, so a full heart is reported.
        if ((int)Health > healthBefore)
        {
            MessageSystem.Send<LemmyMessages.LemmyFullHeart>(new LemmyMessages.LemmyFullHeart(Health));
        }
    }

    public void Heal(float healing)
    {
        float healthBefore = Health;

        // Clamping means healing never lifts Health above MaxHealth.
        Damage = Mathf.Clamp(Damage - healing, 0, MaxHealth);

        // Damage 1.3 healed by 0.5 moves Health from 1.7 to 2.2, and (int)2.2 = 2 > 1.7 gives a
        // full heart. Healed by 0.2, Health is 1.9 and (int)1 fails, so the partial branch runs.
        if ((int)Health > healthBefore)
        {
            fullHeartUIBling.FireBling(HealthChanged, Vector3.up * .08f);
            MessageSystem.Send<LemmyMessages.LemmyFullHeart>(new LemmyMessages.LemmyFullHeart(Health));
        }
        else if (Health != healthBefore)
        {
            Vector3 lemmyScreenPos = MainCamera.Instance.WorldToScreenPoint(transform.position);
            Vector3 lemmyScreenPosFront = MainCamera.Instance.WorldToScreenPoint(transform.position - transform.forward);
            // Screen direction from the character toward the point one unit behind it, with z
            // dropped and the vector normalized. The offset below scales with 0.068 of the screen
            // width.
            Vector3 lemmyDirection = (lemmyScreenPosFront - lemmyScreenPos).ThrowAwayZ().normalized;

            heartUIBling.FireBling(HealthChanged, lemmyDirection * 0.068f * Screen.width);
        }
    }

    private void HealthChanged()
    {
        MessageSystem.Send<LemmyMessages.LemmyHealthChange>(new LemmyMessages.LemmyHealthChange(Health));
    }

    public void TakeDamage(DamageData damageData)
    {
        // All soak passes run before any multiply pass, and each pass goes in filter-list order.
        for (int i = 0; i < damageFilters.Count; i++)
        {
            damageFilters[i].ApplySoak(ref damageData);
        }
        for (int i = 0; i < damageFilters.Count; i++)
        {
            damageFilters[i].ApplyMultiply(ref damageData);
        }

        // A fully absorbed hit still broadcasts LemmyDamage, but it never touches Damage or the
        // kill check.
        if (damageData.damage == 0)
        {
            MessageSystem.Send<LemmyMessages.LemmyDamage>(new LemmyMessages.LemmyDamage(ref damageData));
            return;
        }


        Damage += damageData.damage;
        totalDamageTaken += (int)damageData.damage;

        // The !isDead check means hits during limbo only send LemmyDamage and never start a second
        // kill.
        if (Health <= 0 && !isDead)
        {
            KillLemmy(damageData);
        }
        else
        {
            MessageSystem.Send<LemmyMessages.LemmyDamage>(new LemmyMessages.LemmyDamage(ref damageData));
        }
    }

    private void UpdateDamageFilters()
    {
        for (int i = 0; i < damageFilters.Count; i++)
        {
            damageFilters[i].UpdateFilter(Time.deltaTime);
        }

        // iterate backwards and remove destroyed filters
        for (int i = damageFilters.Count - 1; i >= 0; i--)
        {
            if (damageFilters[i].IsDestroyed)
                damageFilters.RemoveAt(i);
        }
    }

    /// <summary>
    /// Goes straight to the DamageData overload with 1000 damage from this object. This skips the
    /// filters and leaves Damage unchanged.
    /// </summary>
    public void KillLemmy(LemmyMessages.KillLemmy message)
    {
        KillLemmy(new DamageData(gameObject, 1000));
    }

    /// <summary>
    /// Disables shooting, marks the character dead, deactivates it and places the ripple at its
    /// last transform. It then freezes time under the "InLimbo" key.
    /// </summary>
    public void KillLemmy(DamageData damageData)
    {
        MessageSystem.Send(new InputMessages.DisableShootingInput("LemmyHealthLogic"));

        isDead = true;
        deathDamageData = damageData;

        MessageSystem.Send<LemmyMessages.LemmyInLimbo>();

        MainCamera.Instance.ShakeCamera();

        // Play Damage Sequence (Kill version)
        lemmyDamageSequence.StartKillSequence(damageData);

        // Turn off Lemmy
        gameObject.SetActive(false);
        deathRippleEffect.transform.position = transform.position;
        deathRippleEffect.transform.rotation = transform.rotation;
        // Play death effect
        deathRippleEffect.EnterExpansion();
        HideLemmyMeshes();

        // Play together effect for revive
        SessionHandler.Instance.BeforeReviveFlow();

        // Freeze time
        PlayMakerFSM.BroadcastEvent("LemmyInLimbo");
        // Multiplies the time scale by zero. DeathIsFinal and Revive remove the mod by this same
        // key, so the names must stay in sync.
        TimeUtils.AddTimeScaleMod("InLimbo", 0f, TimeScaleMod.ApplyMode.Multiply, 2.0f);
    }

    void OnRestartLevel(SprintFlow.ResetSprintFlow message)
    {
        // The final-death audio event is also posted when the sprint flow is reset.
        DeathIsFinalAudio.PostEvent(gameObject);
    }
    
    /// <summary>
    /// Commits a death from limbo. It releases the time freeze, updates the saved stats, and sends
    /// EndLayer with the sprint time truncated to whole units.
    /// </summary>
    public void DeathIsFinal()
    {
        if (!isDead)
        {
            return;
        }

        PlayMakerFSM.BroadcastEvent("LemmyDeath");

        TimeUtils.RemoveTimeScaleMod("InLimbo", 0.3f);


        // Keeps the larger of this run's truncated total and the saved record.
        SessionHandler.Instance.SaveGame.PlayerStats.MostDamageTakenInOneRun = System.Math.Max(totalDamageTaken, SessionHandler.Instance.SaveGame.PlayerStats.MostDamageTakenInOneRun);
        SessionHandler.Instance.SaveGame.PlayerStats.TotalDeaths += 1;
        DeathIsFinalAudio.PostEvent(gameObject);

        MessageSystem.Send<LemmyMessages.LemmyDeath>();

        MessageSystem.Send<EndLayer>(new EndLayer((int)SessionHandler.SprintSession.TimeInSprint, false));
    }

    /// <summary>
    /// Clears Damage but not totalDamageTaken, so the run total carries on after a revive.
    /// </summary>
    public void Revive()
    {
        if (!isDead)
        {
            return;
        }

        MessageSystem.Send(new InputMessages.EnableShootingInput("LemmyHealthLogic"));

        ReviveAudio.PostEvent(gameObject);
        TimeUtils.RemoveTimeScaleMod("InLimbo", 2.0f);
        PlayMakerFSM.BroadcastEvent("LemmyRevive");

        // reset flags
        MessageSystem.Send<LemmyMessages.LemmyRevive>();

        // reset bomb death ripple
        deathRippleEffect.StopExpansion();

        // Turn on Lemmy
        gameObject.SetActive(true);
        // The object becomes active while its meshes stay hidden.
        HideLemmyMeshes();

        // Undo damage
        Damage = 0;

        isDead = false;

        // Fire Particles and wait for them
        MessageSystem.Send<LemmyMessages.StartReviveSequence>();
    }

    /// <summary>
    /// Null entries in lemmyObjects are skipped.
    /// </summary>
    public void HideLemmyMeshes()
    {
        for (int i = 0; i < lemmyObjects.Length; i++)
        {
            if (lemmyObjects[i] != null)
                lemmyObjects[i].SetActive(false);
        }

        if (lemmyGFX == null)
            lemmyGFX = OrganizeSceneHierachy.FindOrCreateOrganizationGO("++LemmyGFX", true);

        lemmyGFX.gameObject.SetActive(false);

        LemmyVanityItemsHandler.Instance.HideVanityItems();
    }

    public void ShowLemmyMeshes()
    {
        for (int i = 0; i < lemmyObjects.Length; i++)
        {
            if (lemmyObjects[i] != null)
                lemmyObjects[i].SetActive(true);
        }

        if (lemmyGFX == null)
            lemmyGFX = OrganizeSceneHierachy.FindOrCreateOrganizationGO("++LemmyGFX", true);

        lemmyGFX.gameObject.SetActive(true);

        LemmyVanityItemsHandler.Instance.ShowVanityItems();
    }

    public void OnSpawnLemmyImmediate(LemmyMessages.SpawnLemmyImmediate message)
    {
        SpawnLemmyImmediate(message.CheckPoint);
    }

    /// <summary>
    /// A null checkpoint only logs an error. Otherwise BeforeLemmySpawned is sent before the move
    /// and LemmySpawned after the camera move. It resets isDead and the run total but leaves Damage
    /// as it is.
    /// </summary>
    public void SpawnLemmyImmediate(CheckPoint checkPoint)
    {
        if (checkPoint == null)
        {
            Debug.LogError("Can't respawn at NULL checkpoint");
            return;
        }

        MessageSystem.Send<LemmyMessages.BeforeLemmySpawned>();

        // Hide effects and enable
        deathRippleEffect.StopExpansion();
        gameObject.SetActive(true);

        lemmy.MoveTo(checkPoint.transform);

        totalDamageTaken = 0;
        isDead = false;

        MessageSystem.Send<LemmyMessages.ShootTentaclesAtTransforms>(new LemmyMessages.ShootTentaclesAtTransforms(checkPoint.AttachTentacles));

        // Without a spawn camera, the camera moves to the checkpoint transform itself.
        if (checkPoint.SpawnCamera != null)
        {
            MainCamera.Instance.MoveTo(checkPoint.SpawnCamera.transform);
        }
        else
        {
            MainCamera.Instance.MoveTo(checkPoint.transform);
        }

        MessageSystem.Send<LemmyMessages.LemmySpawned>();

        PlayMakerFSM.BroadcastEvent("LemmySpawn");
    }

    /// <summary>
    /// Each message adds a new timed filter that Update ticks until it is destroyed.
    /// </summary>
    private void SetLemmyInvincible(LemmyMessages.MakeLemmyInvincible message)
    {
        damageFilters.Add(new InvincibleFilter(message.Duration));
    }

    private void EnableGodMode(LemmyMessages.EnableGodMode message)
    {
        // Each call adds another infinite filter, and nothing in this class removes it.
        damageFilters.Add(new InvincibleFilter(float.PositiveInfinity));
    }

    private void AddLemmyDamageFilter(LemmyMessages.AddLemmyDamageFilter message)
    {
        damageFilters.Add(message.DamageFilter);
    }

    #region Unity Serialization
    /// <summary>
    /// Deserialize must read in exactly this order. A null array is written as length 0, and null
    /// nested objects are created before writing.
    /// </summary>
    public override void Unity_Serialize()
    {
        if (lemmyObjects == null) SerializedStateWriter.Instance.WriteInt32(0); else
        {
            SerializedStateWriter.Instance.WriteInt32(lemmyObjects.Length);
            for (int i = 0; i < lemmyObjects.Length; i++)
            {
                SerializedStateWriter.Instance.WriteUnityEngineObject(lemmyObjects[i]);
            }
        }
        SerializedStateWriter.Instance.WriteUnityEngineObject(deathRippleEffect);
        SerializedStateWriter.Instance.WriteBoolean(PopReviveMenu);
        // Alignment follows the boolean here and must be mirrored at the same point when reading.
        SerializedStateWriter.Instance.Align();
        if (heartUIBling == null) heartUIBling = new UIBlingData();
        heartUIBling.Unity_Serialize();
        if (fullHeartUIBling == null) fullHeartUIBling = new UIBlingData();
        fullHeartUIBling.Unity_Serialize();
        if (ReviveAudio == null) ReviveAudio = new FabricAudioEventTrigger();
        ReviveAudio.Unity_Serialize();
        if (DeathIsFinalAudio == null) DeathIsFinalAudio = new FabricAudioEventTrigger();
        DeathIsFinalAudio.Unity_Serialize();
        SerializedStateWriter.Instance.WriteUnityEngineObject(lemmyDamageSequence);
    }

    public override void Unity_Deserialize()
    {
        // The array is sized from the stored count. Any stored object that is not a GameObject
        // becomes null through the as cast.
        lemmyObjects = new GameObject[SerializedStateReader.Instance.ReadInt32()];
        for (int i = 0; i < lemmyObjects.Length; i++)
        {
            lemmyObjects[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
        }
        deathRippleEffect = SerializedStateReader.Instance.ReadUnityEngineObject() as BombRippleEffect;
        PopReviveMenu = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        if (heartUIBling == null) heartUIBling = new UIBlingData();
        heartUIBling.Unity_Deserialize();
        if (fullHeartUIBling == null) fullHeartUIBling = new UIBlingData();
        fullHeartUIBling.Unity_Deserialize();
        if (ReviveAudio == null) ReviveAudio = new FabricAudioEventTrigger();
        ReviveAudio.Unity_Deserialize();
        if (DeathIsFinalAudio == null) DeathIsFinalAudio = new FabricAudioEventTrigger();
        DeathIsFinalAudio.Unity_Deserialize();
        lemmyDamageSequence = SerializedStateReader.Instance.ReadUnityEngineObject() as LemmyDamageSequence;
    }

    /// <summary>
    /// Swaps each held reference for its replacement instance and forwards the remap to nested
    /// objects that are not null.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (lemmyObjects != null)
        {
            for (int i = 0; i < lemmyObjects.Length; i++)
            {
                lemmyObjects[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(lemmyObjects[i]) as GameObject;
            }
        }
        if (deathRippleEffect != null) deathRippleEffect = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(deathRippleEffect) as BombRippleEffect;
        if (heartUIBling != null) heartUIBling.Unity_RemapPPtrs();
        if (fullHeartUIBling != null) fullHeartUIBling.Unity_RemapPPtrs();
        if (ReviveAudio != null) ReviveAudio.Unity_RemapPPtrs();
        if (DeathIsFinalAudio != null) DeathIsFinalAudio.Unity_RemapPPtrs();
        if (lemmyDamageSequence != null) lemmyDamageSequence = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(lemmyDamageSequence) as LemmyDamageSequence;
    }
    #endregion
}
