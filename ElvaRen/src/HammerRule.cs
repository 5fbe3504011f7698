/*
 * Offers the highest-rarity hammer whose Key the vault does not have but whose EggKey it does, or
 * null if no hammer qualifies. SetOptions copies the selector's difficulty into CurrentDifficulty
 * before calling the base. Options, the once flag and CurrentDifficulty are serialized in the
 * order Unity_Deserialize reads them.
 */
using System.Collections.Generic;
using ElvaRen.Framework;
using PPLinqEnumerable = System.Linq.Enumerable;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using UnityEngine.Serialization;

[Category("Shop")]
public class HammerRule : OfferRule, IUnitySerializable
{
	public HammerRule()
	{
	}

	protected internal HammerRule(System.UIntPtr dummy) : base(dummy)
	{
	}

	public int CurrentDifficulty;

	public override ItemType CreateItem(IEnumerable<ItemType> items)
	{
		// Sorting by rarity, highest first, lets FirstOrDefault return the rarest qualifying
		// hammer. OrderByDescending is stable, so ties keep input order.
		items = PPLinqEnumerable.OrderByDescending(PPLinqEnumerable.Where(items, (ItemType i) => i.IsCategory(ItemCategory.Hammer)), (ItemType i) => i.rarity);
		// Cast throws InvalidCastException during enumeration if a Hammer-category item is not an
		// ItemTypeHammer.
		ItemTypeHammer itemTypeHammer = PPLinqEnumerable.FirstOrDefault<ItemTypeHammer>(PPLinqEnumerable.Cast<ItemTypeHammer>(items), (ItemTypeHammer hammer) => !IdentityHandler.Vault.Has(hammer.Key) && IdentityHandler.Vault.Has(hammer.EggKey));
		// The check uses the type's implicit bool conversion rather than a null comparison.
		if (itemTypeHammer)
		{
			return itemTypeHammer;
		}
		return null;
	}

	/// <summary>
	/// The difficulty is copied before the base SetOptions runs.
	/// </summary>
	public override void SetOptions(ShopItemSelector shopItemSelector)
	{
		CurrentDifficulty = shopItemSelector.CurrentDifficulty;
		base.SetOptions(shopItemSelector);
	}

	public override void Unity_Serialize()
	{
		if (options == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(options.Length);
			for (int i = 0; i < options.Length; i++)
			{
				RuleOption ruleOption = ((options[i] == null) ? new RuleOption() : options[i]);
				ruleOption.Unity_Serialize();
			}
		}
		SerializedStateWriter.Instance.WriteBoolean(base.onlyUseRuleOncePerSelection);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteInt32(CurrentDifficulty);
	}

	public override void Unity_Deserialize()
	{
		base.options = new RuleOption[SerializedStateReader.Instance.ReadInt32()];
		for (int i = 0; i < base.options.Length; i++)
		{
			base.options[i] = new RuleOption();
			base.options[i].Unity_Deserialize();
		}
		base.onlyUseRuleOncePerSelection = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		CurrentDifficulty = SerializedStateReader.Instance.ReadInt32();
	}

	public override void Unity_RemapPPtrs()
	{
		if (base.options != null)
		{
			for (int i = 0; i < base.options.Length; i++)
			{
				if (base.options[i] != null)
				{
					base.options[i].Unity_RemapPPtrs();
				}
			}
		}
	}
}
