using System;
using UnityEngine;

/// <summary>
/// One power's button on the in-game HUD: ammo count, cooldown fill, and a scale that follows a
/// power swipe toward it. Hidden until ReInit and whenever the power's ammo is not unlocked.
/// </summary>
public class PowerHUDButton : MonoBehaviour
{
	public LemmyPower power;
	public ItemTypePowerResource powerResource;
	public GameObject root;
	public UILabel countLabel;
	public UISprite cooldownSprite;

	private Vector3 initialScale = Vector3.one;

	public PowerHUDButton()
	{
	}

	private void Awake()
	{
		if (root == null)
		{
			root = gameObject;
		}
		initialScale = root.transform.localScale;
	}

	private void Update()
	{
		if (cooldownSprite != null && root.activeSelf)
		{
			ILemmyPower lemmyPower = Power;
			cooldownSprite.fillAmount = lemmyPower != null && lemmyPower.InCooldown ? 1f - Mathf.Clamp01(lemmyPower.GetCooldownFraction()) : 0f;
		}
	}

	/// <summary>
	/// True when the power could be fired now.
	/// </summary>
	public bool IsReady
	{
		get
		{
			ILemmyPower lemmyPower = Power;
			return lemmyPower != null && lemmyPower.IsReady;
		}
	}

	public void Hide()
	{
		root.SetActive(false);
	}

	/// <summary>
	/// Shows the button again, at rest, when the power is unlocked.
	/// </summary>
	public void ReInit()
	{
		root.transform.localScale = initialScale;
		UpdateHUDData();
	}

	public void UpdateHUDData()
	{
		bool unlocked = powerResource != null && powerResource.IsUnlocked();
		root.SetActive(unlocked);
		if (unlocked && countLabel != null)
		{
			countLabel.text = IdentityHandler.Vault.Count(powerResource.Key).ToString();
		}
	}

	/// <summary>
	/// Scales the button by the given factor of its rest size.
	/// </summary>
	public void SwipePosition(float scale)
	{
		root.transform.localScale = initialScale * scale;
	}

	private ILemmyPower Power
	{
		get
		{
			LemmyPowers powers = LemmyPowers.Instance;
			if (powers == null)
			{
				return null;
			}
			switch (power)
			{
				case LemmyPower.PowerBomb:
					return powers.bomb;
				case LemmyPower.PowerShield:
					return powers.shield;
				default:
					return powers.autoClaw;
			}
		}
	}

	protected internal PowerHUDButton(UIntPtr dummy) : base(dummy)
	{
	}
}
