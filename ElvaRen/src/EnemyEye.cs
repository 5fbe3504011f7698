/*
 * An enemy eye that can be ripped, chewed or exploded. RipEye deflects the ripper while
 * invincible. Otherwise, on the first rip only, it spawns pooled particles, detaches from its
 * parent, raises OnLooseEye with eye-rip damage and awards one eye. It then waits for Lemmy's
 * death or limbo message to destroy it, while ChewEye turns it into healing. ExplodeEye marks it
 * exploding, after which the batcher's BatchUpdate grows it and then raises OnLooseEye with
 * power-bomb damage. The two effect settings are static, so the first Awake loads them for every
 * eye.
 */
using UnityEngine;
using System;
using ElvaRen.Framework;

public interface IEyeRipTarget
{
    EnemyEye GetTarget ();
}

public class EnemyEye : BatchedBehavior<ElvaRen.Tentacles2Touch.EnemyEyeBatcher, EnemyEye>, IEyeRipTarget
{
	public Transform ripEyeSocketParticles;
	public ParticleSystem ripEyeTrailParticlesPrefab;
	public ParticleSystem chewEyeSplatParticlesPrefab;
	public FabricAudioEventTrigger ripEyeAudioEvent;

	/// <summary>
	/// Growth time in seconds; a 60 fps frame of about 0.0167 s already passes it, so the eye is
	/// lost on that first BatchUpdate.
	/// </summary>
	const float explosionExpansionTimeDuration = 0.01f;

	/// <summary>
	/// Guards RipEye so the loss, the reward and the message registration happen once per eye;
	/// ChewEye clears it before destroying.
	/// </summary>
	bool beingRipped = false;
	/// <summary>
	/// Set through OnSetInvincible, which the container reaches by BroadcastMessage.
	/// </summary>
	bool isInvincible;

	static BezerkSettings autoClawSettings;
	static HealthSettings healthSettings;
	EnemyEyeController enemyEyeController;
	InputTarget inputTarget;
	public Action<EnemyEye, EnemyDamageData> OnLooseEye;

	void Awake()
	{
		inputTarget = GetComponent<InputTarget>();
		enemyEyeController = GetComponent<EnemyEyeController>();
		if (autoClawSettings == null)
			autoClawSettings = ElvaRen.Tentacles2Touch.EffectSetting<BezerkSettings, BezerkEffect>.Get();

		if (healthSettings == null)
			healthSettings = ElvaRen.Tentacles2Touch.EffectSetting<HealthSettings, HealthEffect>.Get();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	void OnSetInvincible(bool isInvincible)
	{
		this.isInvincible = isInvincible;
	}

	public void OnOwnerStateChange(FSMState newState)
	{
		enemyEyeController.OnOwnerStateChange(newState);
	}

	float explosionExpansionTime;

	public bool isExploding {get; private set;}

	public void BatchUpdate(float deltaTime)
	{
		if (isExploding)
		{
			explosionExpansionTime += deltaTime;
			if (explosionExpansionTime >= explosionExpansionTimeDuration)
			{
				OnLooseEye(this, new EnemyDamageData(EnemyDamageData.DamageType.PowerBomb, 1));
				Destroy(gameObject);
			}
			else
			{
				// Fraction of the growth elapsed, from 0 up to but not including 1; e.g. 0.005 s
				// of 0.01 gives 0.5 and a scale of 4.5.
				float scale = explosionExpansionTime / explosionExpansionTimeDuration;
				transform.localScale = Vector3.one * Mathf.Lerp(1f, 8f, scale);
			}
		}
	}

	public void RipEye(GameObject ripper)
	{
		// An invincible eye is left intact and only notifies the ripper, if one was given.
		if (isInvincible)
		{
			if (ripper != null)
				ripper.SendMessage("RipDeflected");

			return;
		}

		if (inputTarget)
			Destroy(inputTarget);

		if (!beingRipped)
		{
			if (ripEyeSocketParticles != null)
			{
				Transform t = PoolManager.generalPool.Spawn(ripEyeSocketParticles.particleSystem, transform.position, transform.rotation).transform;
				StickToTransform.StickTo(t.gameObject, transform.parent);
			}

			if (ripEyeTrailParticlesPrefab != null)
			{
				ParticleSystem trail = PoolManager.generalPool.Spawn(ripEyeTrailParticlesPrefab, transform.position, transform.rotation);
				StickToTransform.StickTo(trail.gameObject, transform);
			}

			ripEyeAudioEvent.PostEvent(gameObject);
			beingRipped = true;
			// Unparenting happens after the socket particles were stuck to the old parent, so they
			// stay with the enemy.
			transform.parent = null;

			EnemyDamageData damageData = new EnemyDamageData( EnemyDamageData.DamageType.EyeRip, 1 );
			OnLooseEye(this, damageData);

			if (enemyEyeController)
				enemyEyeController.SetRipped();

			enabled = true;

			ElvaRen.Messages.Tentacles2Touch.SessionMessages.AwardEyes awardMessage = new ElvaRen.Messages.Tentacles2Touch.SessionMessages.AwardEyes(1);
			ElvaRen.Framework.MessageSystem.Send(awardMessage, null);

			// The ripped eye now lives until Lemmy dies or enters limbo, unless ChewEye destroys
			// it first.
			ElvaRen.Framework.MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDeath>(OnLemmyDeath, gameObject);
			ElvaRen.Framework.MessageSystem.Register<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyInLimbo>(OnLemmyInLimbo, gameObject);
		}
	}

	void OnLemmyInLimbo(ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyInLimbo message)
	{
		ElvaRen.Framework.MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyInLimbo>(OnLemmyInLimbo);
		Destroy(gameObject);
	}

	void OnLemmyDeath(ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDeath message)
	{
		ElvaRen.Framework.MessageSystem.UnRegister<ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDeath>(OnLemmyDeath);
		Destroy(gameObject);
	}

	public void ChewEye(Transform chewBone)
	{
		beingRipped = false;

		// Healing is the table entry at Lemmy's whole health, clamped to the last entry: with five
		// entries, health 3.7 reads index 3 and health 9 reads index 4.
		float healingAmount = TweakableData.Instance.healthFromEyes[Mathf.Min( (int) Lemmy.Instance.healthLogic.Health, TweakableData.Instance.healthFromEyes.Length - 1)];

		if (LemmyPowers.Instance.autoClaw.IsActive)
			healingAmount *= autoClawSettings.healBonus;
		healingAmount *= healthSettings.HealingFromEyesBonus;

		Lemmy.Instance.healthLogic.Heal( healingAmount );

		Destroy(gameObject);
	}

	public void ExplodeEye()
	{
		if (ripEyeSocketParticles != null)
		{
			Transform t = PoolManager.generalPool.Spawn(ripEyeSocketParticles.particleSystem, transform.position, transform.rotation).transform;
			StickToTransform.StickTo(t.gameObject, transform.parent);
		}

		if (enemyEyeController)
			enemyEyeController.SetRipped();

		// From here BatchUpdate runs the growth and the loss; the socket particles stay on the
		// parent, not the eye.
		isExploding = true;
	}

	public EnemyEye GetTarget()
	{
		return this;
	}

}
