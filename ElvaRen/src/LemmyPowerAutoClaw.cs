/*
 * Runs a timed power that sends claws at nearby creatures. Activate turns on particle emitters and
 * some claws, and Update then fires one claw every ripInterval at the best target in range until
 * Duration elapses or an attack limit is hit. Deactivate then starts a cooldown that Update counts
 * down. The IsActive setter runs OnActivate and OnDeactivate only on real state changes, so each
 * hook fires once per activation. Awake must load settings before Start and Update, because range,
 * interval, duration and cooldown all read them.
 */
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;
using ElvaRen.Tentacles2Touch;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LemmyPowerAutoClaw : MonoBehaviour, ILemmyPower {
    public LemmyPowerAutoClaw()
    {
    }

    protected internal LemmyPowerAutoClaw(System.UIntPtr dummy) : base(dummy)
    {
    }


    public LemmyTentacleLogic tentacleLogic;
    public GameObject gfx;
    private ParticleSystem[] gfxEmitters;
    private BezerkSettings settings;
    private PowersSettings powersSettings;

    public Claw clawPrefab;

    private List<Claw> claws = new List<Claw>();
    /// <summary>
    /// Number of immediate shots OnActivate fires before the regular interval takes over.
    /// </summary>
    private int initialRipCount = 1;

    private int attackCount = -1; // -1 = unlimited
    private int attacksAttempted;
    private float timeSinceRip;
    private float timeSinceActivation;

    public ItemTypePowerResource bezerkResource;

    public event Action onPowerActivated;
    public event Action onPowerCooldown;

    public float range {
        get { return settings.range; }
    }
    public float ripInterval {
        // For example, 4 rips per second gives 0.25 seconds between shots.
        get { return 1f / settings.ripsPerSecond; }
    }

    public float RipsPerSecond {
        get { return settings.ripsPerSecond; }
    }

	public float Duration
	{
		get { return settings.duration; }
	}

    public bool IsReady {
        // Activate does not check this itself, so callers are expected to test IsReady first.
        get { return !IsActive && !InCooldown && IdentityHandler.Vault.Count(bezerkResource.Key) > 0; }
    }

    private bool isActive;

    public bool IsActive {
        get { return isActive; }
        private set {
            // The hook runs before the field changes, so IsActive still reads false inside
            // OnActivate; assigning the current value again does nothing.
            if(value && !isActive) {
                OnActivate();
                isActive = value;
            }
            if(!value && isActive) {
                OnDeactivate();
                isActive = value;
            }
        }
    }

    private float cooldownTime;
    private bool inCooldown;
    public bool InCooldown {
        get { return inCooldown; }
        // The cooldown event fires on every assignment of true, even if the flag was already set.
        private set { inCooldown = value;
        if(value && onPowerCooldown != null)
        onPowerCooldown();

        }
    }

    public void Reset() {
        // Only the flags are cleared; cooldownTime keeps its value until the next deactivation or
        // ForceCooldown.
        InCooldown = false;
        ForceInactive = false;
    }

    public bool ForceInactive {
        get; set;
    }

    void Awake()
    {
        this.settings = EffectSetting<BezerkSettings, BezerkEffect>.Get();
        this.powersSettings = EffectSetting<PowersSettings, PowersEffect>.Get();
    }

    void Start()
    {
        var tentacleLogic = Lemmy.Instance.GetComponent<LemmyTentacleLogic>();
        for (int i = 0; i < 8; i++)
        {
            // Claw i rides tentacle i+1 and takes its rotation from both curves sampled at i, so
            // the curves are read over 0 to 7.
            var claw = Claw.Create(clawPrefab, tentacleLogic.clawRoot.transform, tentacleLogic, Quaternion.Euler(new Vector3(clawRigEulerXCurve.Evaluate((float)i), clawRigEulerYCurve.Evaluate((float)i), 0f)), tentacleLogic.combinedClawTentacles.Tentacles[i + 1]);
            claws.Add(claw);
            claw.gameObject.SetActive(false);
        }
        gfxEmitters = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < gfxEmitters.Length; i++)
        {
            var item = gfxEmitters[i];
            item.enableEmission = false;
        }

        Deactivate();
    }
    // Update is called once per frame
    void Update() {
        if(!IsActive)
        {
            // While inactive, claws that are still shown and free are pulled back into the body
            // each frame.
            foreach(Claw claw in claws)
            {
                if(claw.gameObject.activeSelf && claw.isAvailable)
                    claw.HideInBody();
            }
        }

        // With ForceInactive set, the cooldown clock is frozen and control falls through to the
        // IsActive check instead of returning.
        if(InCooldown && !ForceInactive) {
            cooldownTime += Time.deltaTime;
            if(cooldownTime > ((ILemmyPower)this).Cooldown) {
                InCooldown = false;
            }
            return;
        }

        if(!IsActive)
            return;

        timeSinceRip += Time.deltaTime;
        timeSinceActivation += Time.deltaTime;

        // When no target or claw is found, timeSinceRip keeps growing, so the shot is retried on
        // the next frame.
        if(timeSinceRip >= ripInterval) {
            if(GetBestEye()) {
                attacksAttempted++;
                timeSinceRip = 0f;
            }
        }

        if(attackCount != -1 && attacksAttempted >= attackCount) {
            Deactivate();
        }

        if(timeSinceActivation >= Duration) {
            Deactivate();
        }
    }

    public void ForceCooldown() {
        this.InCooldown = true;
        this.cooldownTime = 0f;
    }

    public void ForceEndCooldown() {
        // The next Update without ForceInactive finds this above Cooldown and clears InCooldown.
        cooldownTime = float.PositiveInfinity;
    }

    InputTarget GetBestEye() {
        InputTarget target = InputTarget.GetBestTargetInSphere(transform.position, range, InputTarget.TargetType.Creature, 257);
        
        if(target != null) 
        {
            var claw = GetAvailableClaw();
            if(claw != null)
            {
                claw.OverridePullbackDuration(0.65f);
                var successfulShot = claw.ShootForTarget(target, 0.22f);
                if(successfulShot)
                {
                    target.allreadyTargeted = true;
                }
                // The target is returned even when the shot fails, so Update still counts an
                // attempt and restarts the interval.
                return target;
            }
        }

        return null;
    }

    public Claw GetAvailableClaw()
    {
        for (int i = 0; i < claws.Count; i++)
        {
            if(claws[i].isAvailable)
            {
                return claws[i];
            }
        }

        return null;
    }

    public void Activate() {        
        
        for (int i = 0; i < gfxEmitters.Length; i++)
		{
			gfxEmitters[i].enableEmission = true;
		}

		// The loop runs once per whole step below RipsPerSecond: 2.5 enables claws 0, 1 and 2. It
		// expects RipsPerSecond to be no more than the eight claws built in Start.
		for(int i = 0; i < RipsPerSecond; i++)
		{
			claws[i].gameObject.SetActive(true);
			claws[i].Reappear();
		}
        
        IsActive = true;

        onActivateAudioEvent.PostEvent();
        // This reset comes after IsActive is set, so the shots fired by OnActivate are not
        // counted.
        attacksAttempted = 0;
        if(onPowerActivated != null)
            onPowerActivated();
    }
    public void Deactivate() {
        if(!IsActive)
            return;

        IsActive = false;

        for (int i = 0; i < gfxEmitters.Length; i++)
        {
            gfxEmitters[i].enableEmission = false;
        }

        // Keeps the highest attempt count ever reached in the saved player stats.
        MonoSingleton<SessionHandler>.Instance.SaveGame.PlayerStats.MostEyesRippedInBezerk = Math.Max(attacksAttempted, MonoSingleton<SessionHandler>.Instance.SaveGame.PlayerStats.MostEyesRippedInBezerk);
        onDeactiateAudioEvent.PostEvent();
    }

    private void OnActivate() {
        timeSinceActivation = 0f;
        this.timeSinceRip = 0f;
        
        for(int i = 0; i < initialRipCount; i++) {
            GetBestEye();
        }

        if(settings.ghostClaw) {
            MessageSystem.Send<BezerkActivated>(new BezerkActivated(), null);
            GhostClawEnabled();
        }
    }

    private void OnDeactivate() {
        MessageSystem.Send<BezerkDeactivated>(new BezerkDeactivated(), null);

        cooldownTime = 0f;
        // The timer is zeroed before the flag is set, so cooldown listeners see a fraction of 0.
        this.InCooldown = true;
        GhostClawDisabled();
    }

    private void GhostClawEnabled() {
        for(int i = 0; i < claws.Count; i++) {
            claws[i].GhostClaw = true;
        }
    }

    private void GhostClawDisabled() {
        for(int i = 0; i < claws.Count; i++) {
            claws[i].GhostClaw = false;
        }
    }

    public float GetDurationFraction() {
        // For example, 3 seconds into a 10 second duration gives 0.3.
        return this.timeSinceActivation / Duration;
    }

    public float GetCooldownFraction() {
        return this.cooldownTime / Cooldown;
    }

    public float Cooldown 
	{
		get 
		{
			float cooldown = settings.cooldownDuration - powersSettings.cooldownReduction;
			// For example, 30 minus a reduction of 35 gives -5, which is clamped to 0.1. This
			// keeps the cooldown positive and stops GetCooldownFraction from dividing by zero.
			cooldown = Mathf.Clamp(cooldown, 0.1f, Single.MaxValue);
			return cooldown;
		}
	}

    public FabricAudioEventTrigger onActivateAudioEvent;
    public FabricAudioEventTrigger onDeactiateAudioEvent;

    public AnimationCurve clawRigEulerYCurve;
    public AnimationCurve clawRigEulerXCurve;
}
