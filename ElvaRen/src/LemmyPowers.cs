using System;
using ElvaRen.Framework;
using UnityEngine;

/// <summary>
/// Lemmy's three powers. The Use calls are the player's: they fire a power only when it is ready
/// (not active, not cooling down, ammo in the vault) and spend one ammo. The Activate calls fire a
/// power for free, for the revive sequence and the debug menu.
/// </summary>
public class LemmyPowers : MonoBehaviour
{
	private static LemmyPowers instance;

	public LemmyPowerBomb bomb;
	public LemmyPowerShield shield;
	public LemmyPowerAutoClaw autoClaw;

	public static LemmyPowers Instance
	{
		get { return instance; }
	}

	public LemmyPowers()
	{
	}

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public static void UseBomb()
	{
		if (instance != null && instance.Spend(instance.bomb, instance.bomb.BombResource))
		{
			instance.ActivateBomb();
		}
	}

	public static void UseShield()
	{
		if (instance != null && instance.Spend(instance.shield, ItemLibrary.Instance.shieldResource))
		{
			instance.ActivateShield();
		}
	}

	public static void UseBezerk()
	{
		if (instance != null && instance.Spend(instance.autoClaw, instance.autoClaw.bezerkResource))
		{
			instance.ActivateBezerk();
		}
	}

	public void ActivateBomb()
	{
		bomb.Activate();
		MessageSystem.Send(new ElvaRen.Messages.Tentacles2Touch.PowerMessages.BombActivated());
	}

	public void ActivateShield()
	{
		shield.Activate();
	}

	public void ActivateBezerk()
	{
		autoClaw.Activate();
	}

	public void EndAllCooldowns()
	{
		bomb.ForceEndCooldown();
		shield.ForceEndCooldown();
		autoClaw.ForceEndCooldown();
	}

	public void DeactivateAll()
	{
		bomb.Deactivate();
		shield.Deactivate();
		autoClaw.Deactivate();
	}

	private bool Spend(ILemmyPower power, ItemTypePowerResource resource)
	{
		if (power.ForceInactive || !power.IsReady)
		{
			return false;
		}
		return IdentityHandler.Vault.ConsumeIfAvailable(resource.Key);
	}

	protected internal LemmyPowers(UIntPtr dummy) : base(dummy)
	{
	}
}
