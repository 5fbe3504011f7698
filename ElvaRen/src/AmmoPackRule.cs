/*
 * Builds an ammo-pack shop offer. It keeps only items in the AmmoPack category and passes them to
 * the base CreateItem. The result goes through CloneItem, and a weighted-random RuleOption then
 * overwrites its quantity and price. The serialize and deserialize methods write and read the
 * options, the once-per-selection flag and AmmoPackCategory in one fixed order that both sides
 * must share.
 */
using System.Collections;
using System.Collections.Generic;
using ElvaRen.Framework;
using PPLinqEnumerable = System.Linq.Enumerable;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using UnityEngine.Serialization;

[Category("Shop")]
public class AmmoPackRule : OfferRule, IUnitySerializable
{
	public string AmmoPackCategory = "PowerResource";

	public override ItemType CreateItem(IEnumerable<ItemType> items)
	{
		items = PPLinqEnumerable.Where(items, delegate(ItemType i)
		{
			return i.IsCategory(ItemCategory.AmmoPack);
		});
		// If CloneItem yields null, nothing below runs and null is returned, so options are only
		// consulted when an item exists.
		ItemType itemType = CloneItem(base.CreateItem(items));
		if (itemType != null)
		{
			// Value1 is the pack quantity and Value2 a price multiplier: Value1 2.6 gives quantity
			// 3, and price 100 with Value2 0.75 becomes 75.
			RuleOption ruleOption = ArrayExtensions.SelectRandomWithWeighedIndex(options, (RuleOption r) => r.Chance);
			itemType.Quantity = Mathf.RoundToInt(ruleOption.Value1);
			int price = itemType.Price;
			itemType.Price = (itemType.Price = Mathf.RoundToInt((float)price * ruleOption.Value2));
		}
		return itemType;
	}

	/// <summary>
	/// A null options array is written as count 0. Null slots are written as a default RuleOption,
	/// so the written count always matches the entries Unity_Deserialize will read.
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
		// Align follows the one-byte boolean and matches the reader's Align call, so the string
		// starts at the same position on both sides.
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteString(AmmoPackCategory);
	}

	public override void Unity_Deserialize()
	{
		// A fresh array of the read length is always built and every slot is filled, so after
		// loading no option slot is null.
		base.options = new RuleOption[SerializedStateReader.Instance.ReadInt32()];
		for (int i = 0; i < base.options.Length; i++)
		{
			base.options[i] = new RuleOption();
			base.options[i].Unity_Deserialize();
		}
		base.onlyUseRuleOncePerSelection = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		AmmoPackCategory = SerializedStateReader.Instance.ReadString();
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
