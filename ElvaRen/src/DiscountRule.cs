/*
 * Offers a discounted copy of a priced item from AllowedCategories. Candidates are picked by
 * weighted random, where rarer items weigh less. The pick is cloned, and a weighted-random
 * RuleOption sets the discount fraction and lowers the price. Options, the once flag and
 * AllowedCategories are serialized in the order Unity_Deserialize reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElvaRen.Framework;
using PPLinqEnumerable = System.Linq.Enumerable;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using UnityEngine.Serialization;

[Category("Shop")]
public class DiscountRule : OfferRule, IUnitySerializable
{
	[EnumMask]
	public ItemCategory AllowedCategories;

	public override ItemType CreateItem(IEnumerable<ItemType> items)
	{
		// Price > 0 keeps free items from ever becoming discount offers.
		items = PPLinqEnumerable.Where(items, (ItemType i) => i.Price > 0 && i.IsCategory(AllowedCategories));
		// Weight is 1 / max(1, rarity): rarities 0 and 1 both weigh 1, and rarity 4 weighs 0.25, a
		// quarter as likely as rarity 1.
		ItemType itemType = EnumerableExtensions.SelectRandomWithWeighedIndex(items, (ItemType i) => 1f / Math.Max(1f, i.rarity));
		itemType = CloneItem(itemType);
		if (itemType != null)
		{
			RuleOption ruleOption = ArrayExtensions.SelectRandomWithWeighedIndex(options, (RuleOption r) => r.Chance);
			// Value1 is the fraction off: price 200 with Value1 0.25 stores Discount 0.25 and
			// subtracts the rounded 50, leaving 150.
			itemType.Discount = ruleOption.Value1;
			itemType.Price -= Mathf.RoundToInt((float)itemType.Price * ruleOption.Value1);
		}
		return itemType;
	}

	/// <summary>
	/// Null options are written as count 0 and null slots as default options, keeping the count and
	/// entries in step for the reader.
	/// </summary>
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
		SerializedStateWriter.Instance.WriteInt32((int)AllowedCategories);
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
		AllowedCategories = (ItemCategory)SerializedStateReader.Instance.ReadInt32();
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
