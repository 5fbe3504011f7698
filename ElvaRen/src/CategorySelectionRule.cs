/*
 * Offers an item from Category that is capped by rarity and eye count. SetOptions should run
 * first: it sets MaxRarity from the selector's pitstop and copies the selector's CurrentEyeCount.
 * CreateItem may raise MaxRarity with a weighted-random option, drops hammers, items above either
 * limit and items outside Category, and hands the rest to the base CreateItem. MaxRarity and
 * CurrentEyeCount are not serialized; only options, the once flag and Category are.
 */
using System.Collections;
using System.Collections.Generic;
using ElvaRen.Framework;
using PPLinqEnumerable = System.Linq.Enumerable;
using ElvaRen.Tentacles2Touch;
using UnityEngine;
using UnityEngine.Serialization;

[Category("Shop")]
public class CategorySelectionRule : OfferRule, IUnitySerializable
{
	[EnumMask]
	public ItemCategory Category;

	public int MaxRarity
	{
		get;
		set;
	}

	public int CurrentEyeCount
	{
		get;
		set;
	}

	public override ItemType CreateItem(IEnumerable<ItemType> items)
	{
		// Options are optional here; with none, MaxRarity stays at the value SetOptions gave it.
		if (options != null && options.Length > 0)
		{
			RuleOption ruleOption = ArrayExtensions.SelectRandomWithWeighedIndex(options, (RuleOption o) => o.Chance);
			// The bonus accumulates in place: starting at 2 with Value1 1 gives 3, and a second
			// call before the next SetOptions gives 4.
			MaxRarity += Mathf.RoundToInt(ruleOption.Value1);
		}
		// Both limits are inclusive, so an item whose rarity equals MaxRarity still passes.
		items = PPLinqEnumerable.Where(items, (ItemType i) => !(i.rarity > MaxRarity) && !(i.EyeCount > CurrentEyeCount) && !i.IsCategory(ItemCategory.Hammer) && i.IsCategory(Category));
		return base.CreateItem(items);
	}

	public override void SetOptions(ShopItemSelector shopItemSelector)
	{
		// Pitstops 0, 1 and 2 all give MaxRarity 1; pitstop 5 gives 4.
		MaxRarity = Mathf.Max(1, shopItemSelector.CurrentPitstop - 1);
		CurrentEyeCount = shopItemSelector.CurrentEyeCount;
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
		SerializedStateWriter.Instance.WriteInt32((int)Category);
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
		Category = (ItemCategory)SerializedStateReader.Instance.ReadInt32();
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
