/*
 * Adds gold-specific behavior next to a BasePickup on the same object. BasePickup's OnPickup
 * message sends CoinsChanged, fires the bling effect with AddCoins as its callback, and marks the
 * coin as collected. If the object despawns without having been picked up, the coins are added
 * directly. BathUpdate widens the BasePickup grab radius while the shield is active.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using SessionMessages = ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using UnityEngine.Serialization;

public class GoldPickup : ElvaRen.Framework.BatchedBehavior<ElvaRen.Tentacles2Touch.GoldPickupBatcher, GoldPickup>, IUnitySerializable
{
	public GoldPickup()
	{
	}

	protected internal GoldPickup(System.UIntPtr dummy) : base(dummy)
	{
	}

	public BasePickup Pickup { get { return pickup; } }

	bool extraRangeActive;
	bool wasPickedup;
	private static PowerShieldSettings settings;
	private static ScoreSettings scoreSettings;
	BasePickup pickup;

	[SerializeField]
	protected UIBlingData CoinBling;

	/// <summary>
	/// Standard messages
	/// </summary>

	private void Awake()
	{
		pickup = GetComponent<BasePickup>();
		if (settings == null)
		{
			settings = ItemEffectManager.Instance.GetSettings<PowerShieldSettings>();
		}
		if (scoreSettings == null)
		{
			scoreSettings = ItemEffectManager.Instance.GetSettings<ScoreSettings>();
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	private void OnPickup()
	{
		MessageSystem.Send<SessionMessages.CoinsChanged>();
		CoinBling.FireBling(AddCoins, 0);
		wasPickedup = true;
	}

	void AddCoins()
	{
		// Adds 2 gold when DoubleCoins is set, otherwise 1.
		MessageSystem.Send<SessionMessages.AddGold>(new SessionMessages.AddGold(scoreSettings.DoubleCoins ? 2 : 1, true));
	}

	private void OnSpawned()
	{
		extraRangeActive = false;
		wasPickedup = false;
	}

	void OnDespawned()
	{
		// Credits a coin that was never collected, so it is not lost on despawn.
		if (!wasPickedup)
		{
			AddCoins();
		}
	}

	/// <summary>
	/// Acts only when the shield state changes, so ExtraGrabRadius is written once per transition.
	/// </summary>
	public void BathUpdate(bool shieldActive)
	{
		if (!extraRangeActive && shieldActive)
		{
			extraRangeActive = true;
			pickup.ExtraGrabRadius = settings.extraCoinGrabRange;
		}
		else if (extraRangeActive && !shieldActive)
		{
			extraRangeActive = false;
			pickup.ExtraGrabRadius = 0;
		}
	}

	public override void Unity_Serialize()
	{
		if (CoinBling == null)
		{
			CoinBling = new UIBlingData();
		}
		CoinBling.Unity_Serialize();
	}

	public override void Unity_Deserialize()
	{
		if (CoinBling == null)
		{
			CoinBling = new UIBlingData();
		}
		CoinBling.Unity_Deserialize();
	}

	public override void Unity_RemapPPtrs()
	{
		if (CoinBling != null)
		{
			CoinBling.Unity_RemapPPtrs();
		}
	}
}
