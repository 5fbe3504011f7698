/*
 * Runs a bomb power as a state machine: Activate starts cooldown, registers for enemy deaths and
 * enters a one-frame wait that slows time, then an expanding phase grows two spheres and a ripple
 * over a curve. When expansion ends, bullets within the clear range and enemies within the kill
 * range are collected and sorted by distance. The damage states then loop, exploding the nearest
 * remaining target each pass until the list is empty. A round-off state restores time scale,
 * reports the death count and frees the power. Cooldown is counted separately in BatchUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

public class LemmyPowerBomb : FSMMonoBehaviour, ILemmyPower
{
	protected internal LemmyPowerBomb(System.UIntPtr dummy) : base(dummy)
	{
	}

	/// <summary>
	/// Pairs a target with its squared distance from Lemmy, which is the sort key for damage order.
	/// </summary>
	internal struct BombTarget
	{
		/// <summary>
		/// Holds the squared distance from ExpandingExit, not the plain distance.
		/// </summary>
		public readonly float Distance;

		public readonly IBombTarget Target;

		public BombTarget(IBombTarget target, float distance)
		{
			this.Target = target;
			this.Distance = distance;
		}
	}

	private FSMState idle;

	private FSMState setTimescaleWait;

	private FSMState expanding;

	private FSMState dealingDamage;

	private FSMState dealingDamageWait;

	private FSMState dealingDamageRoundOff;

	private AnimationCurve expansionCurve;

	public BombGFXSettings[] gfxSettings;

	public AnimationCurve transparencyCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);

	public Renderer[] bombMeshRenderers;

	public float expansionDuration;

	private PowerBombSettings currentSettings;

	private PowersSettings powersSettings;

	private HealthSettings healthSettings;

	public GameObject sphereRenderer;

	public GameObject sphereRendererB;

	private BombRippleEffect rippleEffect;

	public FabricAudioEventTrigger onActivateAudioEvent;

	/// <summary>
	/// Filled in ExpandingExit and drained one entry per DealingDamageEnter, nearest first.
	/// </summary>
	private readonly List<BombTarget> affectedTargets = new List<BombTarget>(25);

	/// <summary>
	/// Per-renderer material instances made in Start; ExpandingUpdate writes their alpha and
	/// OnDestroy destroys them.
	/// </summary>
	private Material[] _materialCopies;

	public ItemTypePowerResource bombResource;

	/// <summary>
	/// Counts only enemies whose death reason is powerBomb, and is reset on each Activate.
	/// </summary>
	private int _deathCount;

	public ItemTypePowerResource BombResource
	{
		get
		{
			return bombResource;
		}
	}

	private float cooldownTime;

	private bool inCooldown;

	public float KillRange
	{
		get
		{
			return currentSettings.killRange;
		}
	}

	public float ClearRange
	{
		get
		{
			return currentSettings.clearRange;
		}
	}

	public float MaxRange
	{
		get
		{
			return System.Math.Max(KillRange, ClearRange);
		}
	}

	/// <summary>
	/// Requires the power to be idle, out of cooldown and at least one bomb resource item in the
	/// vault.
	/// </summary>
	public bool IsReady
	{
		get
		{
			return !IsActive && !InCooldown && IdentityHandler.Vault.Count(bombResource.Key) > 0;
		}
	}

	public bool IsActive { get; private set; }

	public bool InCooldown
	{
		get
		{
			return inCooldown;
		}
		// Setting true raises onPowerCooldown; setting false raises nothing.
		private set
		{
			inCooldown = value;
			if (value && this.onPowerCooldown != null)
			{
				this.onPowerCooldown();
			}
		}
	}

	public bool ForceInactive { get; set; }

	public event System.Action onPowerCooldown;

	public event System.Action onPowerActivated;

	public LemmyPowerBomb()
	{
		this.InCooldown = false;
		this.IsActive = false;
	}

	private void Awake()
	{
		this.currentSettings = ElvaRen.Tentacles2Touch.EffectSetting<PowerBombSettings, BombEffect>.Get();
		this.powersSettings = ElvaRen.Tentacles2Touch.EffectSetting<PowersSettings, PowersEffect>.Get();
		this.healthSettings = ElvaRen.Tentacles2Touch.EffectSetting<HealthSettings, HealthEffect>.Get();
	}

	private void Start()
	{
		this.idle = this.AddStateToList("idle", null);
		// Entering SetTimescale resets wait, so WaitOneFrame moves on during its second update.
		this.setTimescaleWait = this.AddStateToList("setTimescaleWait", new System.Action<float>(this.WaitOneFrame), new System.Action(this.SetTimescale), null);
		this.expanding = this.AddStateToList("expanding", new System.Action<float>(this.ExpandingUpdate), new System.Action(this.ExpandingEnter), new System.Action(this.ExpandingExit));
		this.dealingDamage = this.AddStateToList("dealingDamage", null, new System.Action(this.DealingDamageEnter), null);
		this.dealingDamageWait = this.AddStateToList("dealingDamageWait", null);
		this.dealingDamageRoundOff = this.AddStateToList("dealingDamageRoundOff", null, new System.Action(this.DealingDamageRoundoffEnter), new System.Action(this.DealingDamageRoundoffExit));
		this.setTimescaleWait.nextState = this.expanding;
		// Scaled by the same 0.05 factor that SetTimescale applies to time.
		this.expanding.stateDuration = this.expansionDuration * 0.05f;
		this.expanding.nextState = this.dealingDamage;
		this.dealingDamage.stateDuration = 0.005f;
		this.dealingDamage.nextState = this.dealingDamageWait;
		// With no duration, this state hands straight back to dealingDamage, so each cycle
		// explodes one target.
		this.dealingDamageWait.stateDuration = 0f;
		this.dealingDamageWait.nextState = this.dealingDamage;
		this.dealingDamageRoundOff.stateDuration = 0.1f;
		this.dealingDamageRoundOff.nextState = this.idle;
		this.sphereRenderer.SetActive(false);
		this.sphereRendererB.SetActive(false);
		this.ChangeState(this.idle);
		List<Material> list = new List<Material>(0);
		for (int i = 0; i < this.bombMeshRenderers.Length; i++)
		{
			// Reading material gives the renderer its own instance, so sharedMaterial then returns
			// that instance and alpha changes stay per renderer.
			this.bombMeshRenderers[i].material = this.bombMeshRenderers[i].material;
			list.Add(this.bombMeshRenderers[i].sharedMaterial);
		}
		this._materialCopies = list.ToArray();
	}

	public void Reset()
	{
		// Writes the field directly, so onPowerCooldown is not raised.
		this.inCooldown = false;
		this.ForceInactive = false;
	}

	public void ForceEndCooldown()
	{
		// The next BatchUpdate sees cooldownTime above Cooldown and ends the cooldown, unless
		// ForceInactive is set.
		this.cooldownTime = float.PositiveInfinity;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		for (int i = 0; i < this._materialCopies.Length; i++)
		{
			UnityEngine.Object.Destroy(this._materialCopies[i]);
		}
		this._materialCopies = null;
	}

	private void SetTimescale()
	{
		TimeUtils.AddTimeScaleMod("Power_Bomb", 0.05f, TimeScaleMod.ApplyMode.Multiply);
		this.sphereRenderer.transform.localScale = Vector3.zero;
		this.sphereRendererB.transform.localScale = Vector3.zero;
		// Lets WaitOneFrame count updates again from zero.
		this.wait = 0;
	}

	private int wait;

	private void WaitOneFrame(float deltaTime)
	{
		if (this.wait > 0)
		{
			this.ChangeState(this.currentState.nextState);
		}
		this.wait++;
	}

	private void ExpandingEnter()
	{
		for (int i = 0; i < this.gfxSettings.Length; i++)
		{
			// Takes the first entry, in array order, whose range reaches the bomb's range. If none
			// matches, the ripple and curve from the last use stay in place.
			if (this.gfxSettings[i].MaxRange >= this.MaxRange)
			{
				if (this.rippleEffect != null)
				{
					this.rippleEffect.gameObject.SetActive(false);
				}
				this.rippleEffect = this.gfxSettings[i].RippleEffect;
				this.rippleEffect.gameObject.SetActive(true);
				this.expansionCurve = this.gfxSettings[i].ExpansionCurve;
				break;
			}
		}
		this.affectedTargets.Clear();
		BombRippleEffect.SetRippleEnabled(true);
		this.sphereRenderer.SetActive(true);
		this.sphereRendererB.SetActive(true);
	}

	private float currentKillRadius;

	private float currentBulletRadius;

	private void ExpandingUpdate(float deltaTime)
	{
		// Both radii share one curve value. For example, a curve value of 0.5 with KillRange 8
		// gives a kill radius of 4 and a sphere scale of 8, since scale is a diameter.
		this.currentKillRadius = this.expansionCurve.Evaluate(base.stateFraction) * this.KillRange;
		this.currentBulletRadius = this.expansionCurve.Evaluate(base.stateFraction) * this.ClearRange;
		this.sphereRenderer.transform.localScale = Vector3.one * this.currentKillRadius * 2f;
		this.sphereRendererB.transform.localScale = Vector3.one * this.currentBulletRadius * 2f;
		if (this.rippleEffect != null)
		{
			this.rippleEffect.SetRadius(System.Math.Max(this.currentKillRadius, this.currentBulletRadius));
		}
		float value = this.transparencyCurve.Evaluate(base.stateFraction);
		for (int i = 0; i < this._materialCopies.Length; i++)
		{
			this._materialCopies[i].SetFloat("_Alpha", value);
		}
	}

	private void ExpandingExit()
	{
		List<BaseBullet> activeBullets = BaseBullet.ActiveBullets;
		Vector3 position = Lemmy.Instance.transform.position;
		for (int i = 0; i < activeBullets.Count; i++)
		{
			BaseBullet baseBullet = activeBullets[i];
			// Squared distances are compared against squared ranges, which avoids a square root
			// per object.
			float sqrMagnitude = (position - baseBullet.transform.position).sqrMagnitude;
			if (sqrMagnitude <= this.ClearRange.Squared())
			{
				this.affectedTargets.Add(new BombTarget(baseBullet, sqrMagnitude));
			}
		}
		List<BaseEnemy> activeEnemies = BaseEnemy.ActiveEnemies;
		for (int j = 0; j < activeEnemies.Count; j++)
		{
			BaseEnemy baseEnemy = activeEnemies[j];
			float sqrMagnitude2 = (position - baseEnemy.transform.position).sqrMagnitude;
			if (sqrMagnitude2 <= this.KillRange.Squared())
			{
				this.affectedTargets.Add(new BombTarget(baseEnemy, sqrMagnitude2));
			}
		}
		// Sorts farthest first, so removing from the end of the list yields the nearest target.
		this.affectedTargets.Sort(new System.Comparison<BombTarget>(this.CompareBombTargets));
		this.sphereRenderer.SetActive(false);
		this.sphereRendererB.SetActive(false);
		if (this.rippleEffect != null)
		{
			this.rippleEffect.enabled = true;
		}
		if (this.currentSettings.collectCoins)
		{
			ElvaRen.Framework.MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.ItemMessages.CollectCoinsInRange(Mathf.Max(this.KillRange, this.ClearRange)), null);
		}
	}

	private void DealingDamageEnter()
	{
		if (this.affectedTargets.Count == 0)
		{
			this.ChangeState(this.dealingDamageRoundOff);
			return;
		}
		// Drops trailing entries whose target is now null, so only a live target is exploded.
		while (this.affectedTargets.Count > 0 && ListExtensions.Last<BombTarget>(this.affectedTargets).Target == null)
		{
			ListExtensions.RemoveLast<BombTarget>(this.affectedTargets);
		}
		if (this.affectedTargets.Count == 0)
		{
			this.ChangeState(this.dealingDamageRoundOff);
			return;
		}
		BombTarget bombTarget = ListExtensions.RemoveLast<BombTarget>(this.affectedTargets);
		bombTarget.Target.Explode();
		if (this.currentSettings.collectHealth)
		{
			// The current health, cast to int, indexes the table and is clamped to its last entry.
			// With a table of length 5 and health 7, index 4 is used.
			float num = TweakableData.Instance.healthFromEyes[Mathf.Min((int)Lemmy.Instance.healthLogic.Health, TweakableData.Instance.healthFromEyes.Length - 1)];
			num *= this.healthSettings.HealingFromEyesBonus;
			Lemmy.Instance.healthLogic.Heal(num);
		}
	}

	private void OnEnemyDeath(ElvaRen.Messages.Tentacles2Touch.EnemyMessages.EnemyDeath message)
	{
		if (message.Enemy.DeathReason == BaseEnemy.EnemyDeathReason.powerBomb)
		{
			this._deathCount++;
		}
	}

	private void DealingDamageRoundoffEnter()
	{
		TimeUtils.RemoveTimeScaleMod("Power_Bomb");
	}

	private void DealingDamageRoundoffExit()
	{
		// Stops counting deaths before the total is sent below.
		ElvaRen.Framework.MessageSystem.UnRegister(new System.Action<ElvaRen.Messages.Tentacles2Touch.EnemyMessages.EnemyDeath>(this.OnEnemyDeath));
		this.affectedTargets.Clear();
		this.IsActive = false;
		MainCamera.Instance.ShakeCamera();
		ElvaRen.Framework.MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombRoundoff(this._deathCount), null);
	}

	public void ForceCooldown()
	{
		this.InCooldown = true;
		this.cooldownTime = 0f;
	}

	public void Activate()
	{
		// Restarts the cooldown clock at activation, so cooldown runs while the bomb plays out.
		this.cooldownTime = 0f;
		this.InCooldown = true;
		this._deathCount = 0;
		this.IsActive = true;
		ElvaRen.Framework.MessageSystem.Register(new System.Action<ElvaRen.Messages.Tentacles2Touch.EnemyMessages.EnemyDeath>(this.OnEnemyDeath), this);
		this.ChangeState(this.setTimescaleWait);
		this.onActivateAudioEvent.PostEvent();
		if (this.onPowerActivated != null)
		{
			this.onPowerActivated();
		}
	}

	public void Deactivate()
	{
	}

	public override void BatchUpdate()
	{
		base.BatchUpdate();
		// ForceInactive pauses the cooldown without ending it.
		if (this.InCooldown && !this.ForceInactive)
		{
			this.cooldownTime += Time.deltaTime;
			// Strictly greater, so the cooldown lasts until cooldownTime passes Cooldown.
			if (this.cooldownTime > this.Cooldown)
			{
				this.InCooldown = false;
			}
		}
	}

	public float GetDurationFraction()
	{
		return float.NaN;
	}

	public float GetCooldownFraction()
	{
		// Goes from 0 toward 1 as cooldown runs, and is infinite after ForceEndCooldown.
		return this.cooldownTime / this.Cooldown;
	}

	public float Cooldown
	{
		get
		{
			// A cooldownDuration of 10 with a reduction of 3 gives 7. A reduction of 12 gives -2,
			// which is clamped up to 0.1.
			float num = this.currentSettings.cooldownDuration - this.powersSettings.cooldownReduction;
			num = Mathf.Clamp(num, 0.1f, float.MaxValue);
			return num;
		}
	}

	private int CompareBombTargets(BombTarget a, BombTarget b)
	{
		// Comparing b against a reverses the order, so the list sorts by descending squared
		// distance.
		return b.Distance.CompareTo(a.Distance);
	}
}
