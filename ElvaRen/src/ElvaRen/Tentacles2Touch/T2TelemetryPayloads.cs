/*
 * Holds one class per telemetry event, each a set of read-only, generically typed values. Every
 * value gets a type parameter of its own, so a caller can pick int, float, string or an enum per
 * key. Each constructor takes the values in the same order as the properties. Private setters
 * leave the constructor as the only place a value is set, so a payload is complete from creation
 * on and never changes afterwards. The classes hold no logic: they check, convert and relate none
 * of their values.
 */
namespace ElvaRen.Tentacles2Touch
{
	// Payloads of the T2Telemetry events. EventManager.PayloadFromObject sends each public property
	// as one key/value pair of the event, under the property's name.

	public class AdShownIncentivisedPayload<T1, T2, T3>
	{
		/// <summary>
		/// The property names are the keys of the event, so renaming AdType, GoldReward or
		/// GameState changes what is reported, not just the code.
		/// </summary>
		public T1 AdType { get; private set; }
		public T2 GoldReward { get; private set; }
		public T3 GameState { get; private set; }

		/// <summary>
		/// The type arguments are written out at construction, as in new
		/// AdShownIncentivisedPayload&lt;string, int, string&gt;(...). Two arguments of one type
		/// can be swapped without a compile error, so the argument order must follow the parameter
		/// list.
		/// </summary>
		public AdShownIncentivisedPayload(T1 adType, T2 goldReward, T3 gameState)
		{
			AdType = adType;
			GoldReward = goldReward;
			GameState = gameState;
		}
	}

	/// <summary>
	/// A single value under the key AdType, the same key name that AdShownIncentivisedPayload uses.
	/// </summary>
	public class AdShownInterstitialPayload<T>
	{
		public T AdType { get; private set; }

		public AdShownInterstitialPayload(T adType)
		{
			AdType = adType;
		}
	}

	/// <summary>
	/// Shaped like the payloads despite its name: two read-only values under the keys StepNumber
	/// and StepName.
	/// </summary>
	public class TutorialStepData<T1, T2>
	{
		public T1 StepNumber { get; private set; }
		public T2 StepName { get; private set; }

		public TutorialStepData(T1 stepNumber, T2 stepName)
		{
			StepNumber = stepNumber;
			StepName = stepName;
		}
	}

	public class IntroSkipPayload<T>
	{
		public T TimeInIntro { get; private set; }

		public IntroSkipPayload(T timeInIntro)
		{
			TimeInIntro = timeInIntro;
		}
	}

	public class TombstonePayload<T>
	{
		public T Damage { get; private set; }

		public TombstonePayload(T damage)
		{
			Damage = damage;
		}
	}

	public class GameModePayload<T>
	{
		public T GameMode { get; private set; }

		public GameModePayload(T gameMode)
		{
			GameMode = gameMode;
		}
	}

	/// <summary>
	/// The key is the generic name Value, the same name that ChallengeCompletedPayload and
	/// LayerUpPayload use, so the event, not the key, tells what the value means.
	/// </summary>
	public class UserCreatedPayload<T>
	{
		public T Value { get; private set; }

		public UserCreatedPayload(T value)
		{
			Value = value;
		}
	}

	public class MenuOpenPayload<T>
	{
		public T Menu { get; private set; }

		public MenuOpenPayload(T menu)
		{
			Menu = menu;
		}
	}

	/// <summary>
	/// Eight separate type parameters, one per key. The four Gear values are told apart only by
	/// their slot, so passing the eye item in the accessory slot compiles and is reported under the
	/// wrong key.
	/// </summary>
	public class SprintStartPayload<T1, T2, T3, T4, T5, T6, T7, T8>
	{
		public T1 SprintID { get; private set; }
		public T2 Sections { get; private set; }
		public T3 Challenge { get; private set; }
		public T4 GearAccessory { get; private set; }
		public T5 GearEye { get; private set; }
		public T6 GearTentacle { get; private set; }
		public T7 GearTrail { get; private set; }
		public T8 Buff { get; private set; }

		public SprintStartPayload(T1 sprintID, T2 sections, T3 challenge, T4 gearAccessory, T5 gearEye, T6 gearTentacle, T7 gearTrail, T8 buff)
		{
			SprintID = sprintID;
			Sections = sections;
			Challenge = challenge;
			GearAccessory = gearAccessory;
			GearEye = gearEye;
			GearTentacle = gearTentacle;
			GearTrail = gearTrail;
			Buff = buff;
		}
	}

	/// <summary>
	/// Sections and Section are two keys that differ by one letter. The constructor takes them as
	/// its second and third arguments, and nothing ties one to the other.
	/// </summary>
	public class SprintDeathPayload<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
	{
		public T1 SprintID { get; private set; }
		public T2 Sections { get; private set; }
		public T3 Section { get; private set; }
		public T4 ReviveDecisions { get; private set; }
		public T5 TimeInSession { get; private set; }
		public T6 ReviveTokens { get; private set; }
		public T7 ShieldResources { get; private set; }
		public T8 BombResources { get; private set; }
		public T9 BezerkResources { get; private set; }
		public T10 KilledBy { get; private set; }

		public SprintDeathPayload(T1 sprintID, T2 sections, T3 section, T4 reviveDecisions, T5 timeInSession, T6 reviveTokens, T7 shieldResources, T8 bombResources, T9 bezerkResources, T10 killedBy)
		{
			SprintID = sprintID;
			Sections = sections;
			Section = section;
			ReviveDecisions = reviveDecisions;
			TimeInSession = timeInSession;
			ReviveTokens = reviveTokens;
			ShieldResources = shieldResources;
			BombResources = bombResources;
			BezerkResources = bezerkResources;
			KilledBy = killedBy;
		}
	}

	/// <summary>
	/// SprintID comes first here, as in the other sprint payloads, so events of one sprint share
	/// that key.
	/// </summary>
	public class ReviveDecisionPayload<T1, T2, T3, T4>
	{
		public T1 SprintID { get; private set; }
		public T2 Revived { get; private set; }
		public T3 DecisionTime { get; private set; }
		public T4 ReviveTokens { get; private set; }

		public ReviveDecisionPayload(T1 sprintID, T2 revived, T3 decisionTime, T4 reviveTokens)
		{
			SprintID = sprintID;
			Revived = revived;
			DecisionTime = decisionTime;
			ReviveTokens = reviveTokens;
		}
	}

	public class SprintCompletedPayload<T1, T2, T3, T4, T5>
	{
		public T1 SprintID { get; private set; }
		public T2 Sections { get; private set; }
		public T3 GoldReceived { get; private set; }
		public T4 EyesCollected { get; private set; }
		public T5 TimeInSprint { get; private set; }

		public SprintCompletedPayload(T1 sprintID, T2 sections, T3 goldReceived, T4 eyesCollected, T5 timeInSprint)
		{
			SprintID = sprintID;
			Sections = sections;
			GoldReceived = goldReceived;
			EyesCollected = eyesCollected;
			TimeInSprint = timeInSprint;
		}
	}

	public class ItemPickupPayload<T1, T2, T3>
	{
		public T1 SprintID { get; private set; }
		public T2 Section { get; private set; }
		public T3 Item { get; private set; }

		public ItemPickupPayload(T1 sprintID, T2 section, T3 item)
		{
			SprintID = sprintID;
			Section = section;
			Item = item;
		}
	}

	public class GoldReceivePayload<T1, T2>
	{
		public T1 Reason { get; private set; }
		public T2 Amount { get; private set; }

		public GoldReceivePayload(T1 reason, T2 amount)
		{
			Reason = reason;
			Amount = amount;
		}
	}

	/// <summary>
	/// GoldSpent, FreeGoldSpent and PaidGoldSpent are sent as given; the class does not check that
	/// the free and paid parts add up to the total.
	/// </summary>
	public class GoldSpendPayload<T1, T2, T3, T4, T5>
	{
		public T1 GameState { get; private set; }
		public T2 Item { get; private set; }
		public T3 GoldSpent { get; private set; }
		public T4 FreeGoldSpent { get; private set; }
		public T5 PaidGoldSpent { get; private set; }

		public GoldSpendPayload(T1 gameState, T2 item, T3 goldSpent, T4 freeGoldSpent, T5 paidGoldSpent)
		{
			GameState = gameState;
			Item = item;
			GoldSpent = goldSpent;
			FreeGoldSpent = freeGoldSpent;
			PaidGoldSpent = paidGoldSpent;
		}
	}

	/// <summary>
	/// Same keys as GoldSpendPayload plus Bundle, placed third, so after Item its argument order
	/// differs from GoldSpendPayload.
	/// </summary>
	public class GoldSpendBundlePayload<T1, T2, T3, T4, T5, T6>
	{
		public T1 GameState { get; private set; }
		public T2 Item { get; private set; }
		public T3 Bundle { get; private set; }
		public T4 GoldSpent { get; private set; }
		public T5 FreeGoldSpent { get; private set; }
		public T6 PaidGoldSpent { get; private set; }

		public GoldSpendBundlePayload(T1 gameState, T2 item, T3 bundle, T4 goldSpent, T5 freeGoldSpent, T6 paidGoldSpent)
		{
			GameState = gameState;
			Item = item;
			Bundle = bundle;
			GoldSpent = goldSpent;
			FreeGoldSpent = freeGoldSpent;
			PaidGoldSpent = paidGoldSpent;
		}
	}

	/// <summary>
	/// Besides the quantity and the time in the shop, it carries the revive tokens and the three
	/// power resource values, under the same key names as SprintDeathPayload and LayerUpPayload.
	/// </summary>
	public class GoldPurchasePayload<T1, T2, T3, T4, T5, T6, T7>
	{
		public T1 GameState { get; private set; }
		public T2 Quantity { get; private set; }
		public T3 TimeInShop { get; private set; }
		public T4 ReviveTokens { get; private set; }
		public T5 ShieldResources { get; private set; }
		public T6 BombResources { get; private set; }
		public T7 BezerkResources { get; private set; }

		public GoldPurchasePayload(T1 gameState, T2 quantity, T3 timeInShop, T4 reviveTokens, T5 shieldResources, T6 bombResources, T7 bezerkResources)
		{
			GameState = gameState;
			Quantity = quantity;
			TimeInShop = timeInShop;
			ReviveTokens = reviveTokens;
			ShieldResources = shieldResources;
			BombResources = bombResources;
			BezerkResources = bezerkResources;
		}
	}

	public class ChallengeCompletedPayload<T1, T2, T3>
	{
		public T1 Challenge { get; private set; }
		public T2 Reward { get; private set; }
		public T3 Value { get; private set; }

		public ChallengeCompletedPayload(T1 challenge, T2 reward, T3 value)
		{
			Challenge = challenge;
			Reward = reward;
			Value = value;
		}
	}

	public class ChallengeStartedPayload<T>
	{
		public T Challenge { get; private set; }

		public ChallengeStartedPayload(T challenge)
		{
			Challenge = challenge;
		}
	}

	public class LayerUpPayload<T1, T2, T3, T4, T5, T6>
	{
		public T1 SprintID { get; private set; }
		public T2 Value { get; private set; }
		public T3 ReviveTokens { get; private set; }
		public T4 ShieldResources { get; private set; }
		public T5 BombResources { get; private set; }
		public T6 BezerkResources { get; private set; }

		public LayerUpPayload(T1 sprintID, T2 value, T3 reviveTokens, T4 shieldResources, T5 bombResources, T6 bezerkResources)
		{
			SprintID = sprintID;
			Value = value;
			ReviveTokens = reviveTokens;
			ShieldResources = shieldResources;
			BombResources = bombResources;
			BezerkResources = bezerkResources;
		}
	}

	public class EggCrackedPayload<T1, T2>
	{
		public T1 Egg { get; private set; }
		public T2 Reward { get; private set; }

		public EggCrackedPayload(T1 egg, T2 reward)
		{
			Egg = egg;
			Reward = reward;
		}
	}

	/// <summary>
	/// Reports Section but no SprintID, unlike ItemPickupPayload; the three resource values use the
	/// same names as elsewhere.
	/// </summary>
	public class PowerUsedPayload<T1, T2, T3, T4, T5>
	{
		public T1 Section { get; private set; }
		public T2 Power { get; private set; }
		public T3 ShieldResources { get; private set; }
		public T4 BombResources { get; private set; }
		public T5 BezerkResources { get; private set; }

		public PowerUsedPayload(T1 section, T2 power, T3 shieldResources, T4 bombResources, T5 bezerkResources)
		{
			Section = section;
			Power = power;
			ShieldResources = shieldResources;
			BombResources = bombResources;
			BezerkResources = bezerkResources;
		}
	}

	/// <summary>
	/// OldItem and NewItem have their own type parameters, so the two may be sent as different
	/// types; OutsideGearMenu is the third key.
	/// </summary>
	public class GearChangePayload<T1, T2, T3>
	{
		public T1 OldItem { get; private set; }
		public T2 NewItem { get; private set; }
		public T3 OutsideGearMenu { get; private set; }

		public GearChangePayload(T1 oldItem, T2 newItem, T3 outsideGearMenu)
		{
			OldItem = oldItem;
			NewItem = newItem;
			OutsideGearMenu = outsideGearMenu;
		}
	}

	public class AchievementPayload<T>
	{
		public T Achievement { get; private set; }

		public AchievementPayload(T achievement)
		{
			Achievement = achievement;
		}
	}

	public class LayerReplayPayload<T>
	{
		public T Layer { get; private set; }

		public LayerReplayPayload(T layer)
		{
			Layer = layer;
		}
	}
}
