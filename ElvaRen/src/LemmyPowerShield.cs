/*
 * Runs the shield power. Activate builds a soak filter from the settings' hit count and duration,
 * hands it to Lemmy by message, and shows the graphics and sound. Update watches the filter: once
 * it is destroyed, Deactivate hides everything and starts the cooldown clock. The clock then
 * counts up each frame, unless ForceInactive holds it, until it passes Cooldown.
 */
using System;
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;
using UnityEngine;

/// <summary>
/// The shield power: while active, a soak filter on Lemmy absorbs a number of hits for a time
/// (PowerShieldSettings). It ends when either runs out, and the cooldown starts then.
/// </summary>
public class LemmyPowerShield : MonoBehaviour, ILemmyPower
{
	public GameObject gfx;
	public FabricAudioEventTrigger onActivateAudioEvent;
	public FabricAudioEventTrigger onDeactivateAudioEvent;

	private PowerShieldSettings settings;
	private PowersSettings powersSettings;
	private SoakFilter soakFilter;
	private float cooldownTime;
	private bool inCooldown;

	public event Action onPowerActivated;
	public event Action onPowerCooldown;

	public bool IsReady
	{
		// Ammo is only checked here; spending it is the caller's job.
		get { return !IsActive && !InCooldown && IdentityHandler.Vault.Count(ItemLibrary.Instance.shieldResource.Key) > 0; }
	}

	public bool IsActive { get; private set; }

	public bool InCooldown
	{
		get { return inCooldown; }
		private set
		{
			inCooldown = value;
			// Fires on every set to true, including ForceCooldown; clearing the cooldown is
			// silent.
			if (value && onPowerCooldown != null)
			{
				onPowerCooldown();
			}
		}
	}

	public bool ForceInactive { get; set; }

	public float Cooldown
	{
		// The floor keeps GetCooldownFraction from dividing by zero: a base of 8 s with a
		// reduction of 10 s gives 0.1 s.
		get { return Mathf.Clamp(settings.cooldownDuration - powersSettings.cooldownReduction, 0.1f, float.MaxValue); }
	}

	public LemmyPowerShield()
	{
	}

	private void Awake()
	{
		settings = EffectSetting<PowerShieldSettings, ShieldEffect>.Get();
		powersSettings = EffectSetting<PowersSettings, PowersEffect>.Get();
		if (gfx != null)
		{
			gfx.SetActive(false);
		}
	}

	private void Update()
	{
		if (IsActive && soakFilter.IsDestroyed)
		{
			Deactivate();
		}
		// ForceInactive pauses the clock without resetting it.
		if (InCooldown && !ForceInactive)
		{
			cooldownTime += Time.deltaTime;
			if (cooldownTime > Cooldown)
			{
				InCooldown = false;
			}
		}
	}

	public void Activate()
	{
		// The hit count is rounded to whole hits, e.g. 3.4 gives 3.
		soakFilter = new SoakFilter(Mathf.RoundToInt(settings.hits), settings.duration);
		MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.LemmyMessages.AddLemmyDamageFilter(soakFilter));
		IsActive = true;
		if (gfx != null)
		{
			gfx.SetActive(true);
		}
		if (onActivateAudioEvent != null)
		{
			onActivateAudioEvent.PostEvent();
		}
		MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.PowerMessages.ShieldActivated());
		if (onPowerActivated != null)
		{
			onPowerActivated();
		}
	}

	public void Deactivate()
	{
		// The guard lets Update and DeactivateAll both call this without ending the shield twice.
		if (!IsActive)
		{
			return;
		}
		IsActive = false;
		// Running the filter's clock out makes Lemmy's health logic drop it on its next update.
		soakFilter.UpdateFilter(float.PositiveInfinity);
		if (gfx != null)
		{
			gfx.SetActive(false);
		}
		if (onDeactivateAudioEvent != null)
		{
			onDeactivateAudioEvent.PostEvent();
		}
		// The clock restarts from zero before the cooldown begins.
		cooldownTime = 0f;
		InCooldown = true;
		MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.PowerMessages.ShieldDeactivated());
	}

	public void Reset()
	{
		InCooldown = false;
		ForceInactive = false;
	}

	public void ForceCooldown()
	{
		InCooldown = true;
		cooldownTime = 0f;
	}

	public void ForceEndCooldown()
	{
		// The next Update, unless ForceInactive holds it, finds the clock past Cooldown and ends
		// the cooldown.
		cooldownTime = float.PositiveInfinity;
	}

	public float GetDurationFraction()
	{
		return soakFilter != null ? soakFilter.DurationFraction : 0f;
	}

	public float GetCooldownFraction()
	{
		// Rises from 0 and ends just above 1, when the cooldown finishes.
		return cooldownTime / Cooldown;
	}

	protected internal LemmyPowerShield(UIntPtr dummy) : base(dummy)
	{
	}
}
