/*
 * Picks the three items a shop offers. FindItems rebuilds a pool from
 * ItemLibrary.PurchasableItems(), drops prohibited categories and anything the ItemFilter delegate
 * rejects, and splits the pool by CurrentGold. It then fills each slot either with its forced item
 * or by walking that slot's list of rule-set holders, whose rules produce an item from the
 * filtered pool. Every chosen item is removed from the pools, along with any hammer or
 * same-category gear, so later slots cannot repeat it. The Unity_ methods write, read and remap
 * the prohibited categories and the three slot lists in one fixed order.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using System.Linq;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using ElvaRen.Framework.CSPSolver;

[Category("Shop")]
public class ShopItemSelector : ScriptableObject, IUnitySerializable
{
	#region Classes

	/// <summary>
	/// Used to store what tiers and ruleSet filter can use.
	/// </summary>
	[Serializable]
	private class RuleSetHolder : IUnitySerializable
	{
		/// <summary>
		/// Returns true only if every non-null rule-set filter accepts the selector, stopping at
		/// the first rejection; null entries are skipped and an empty list yields true.
		/// </summary>
		public bool CanUseRuleSet(ShopItemSelector selector)
		{
			for(int i = 0; i < _rulesetFilters.Count;i++)
			{
				if (_rulesetFilters[i] != null
				  && !_rulesetFilters[i].CanUseRuleSet(selector))
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Chains the item filters, handing each one a new copy of the previous result so no filter
		/// alters the caller's list. With no filters it returns itemList itself, which here is the
		/// selector's live ItemsToSelectFrom pool.
		/// </summary>
		public List<ItemType> FilterItems(List<ItemType> itemList, ShopItemSelector selector)
		{
			if (_itemFilters == null 
			  || _itemFilters.Count == 0)
			{
				return itemList;
			}
			IEnumerable<ItemType> res = itemList;

			foreach (var filter in _itemFilters)
			{
				res = filter.FilterItems(new List<ItemType>(res), selector);
			}
			return new List<ItemType>(res);
		}
			
		[SerializeField]
		protected List<RuleSetFilter> _rulesetFilters;
		[SerializeField]
		protected List<ItemFilter> _itemFilters;
		public ShopOfferRuleSet RuleSet;

		/// <summary>
		/// Order is rule-set filter count and objects, item filter count and objects, then RuleSet;
		/// a null list is written as count 0. Unity_Deserialize must read in exactly this order.
		/// </summary>
		public virtual void Unity_Serialize()
		{
			if (_rulesetFilters == null)
			{
				SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				SerializedStateWriter.Instance.WriteInt32(_rulesetFilters.Count);
				for (int i = 0; i < _rulesetFilters.Count; i++)
				{
					SerializedStateWriter.Instance.WriteUnityEngineObject(_rulesetFilters[i]);
				}
			}
			if (_itemFilters == null)
			{
				SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				SerializedStateWriter.Instance.WriteInt32(_itemFilters.Count);
				for (int i = 0; i < _itemFilters.Count; i++)
				{
					SerializedStateWriter.Instance.WriteUnityEngineObject(_itemFilters[i]);
				}
			}
			SerializedStateWriter.Instance.WriteUnityEngineObject(RuleSet);
		}

		/// <summary>
		/// A list stored with count 0 comes back empty rather than null, and objects of another
		/// type become null through the as casts.
		/// </summary>
		public virtual void Unity_Deserialize()
		{
			int count = SerializedStateReader.Instance.ReadInt32();
			_rulesetFilters = new List<RuleSetFilter>(count);
			for (int i = 0; i < count; ++i)
			{
				_rulesetFilters.Add(SerializedStateReader.Instance.ReadUnityEngineObject() as RuleSetFilter);
			}
			count = SerializedStateReader.Instance.ReadInt32();
			_itemFilters = new List<ItemFilter>(count);
			for (int i = 0; i < count; ++i)
			{
				_itemFilters.Add(SerializedStateReader.Instance.ReadUnityEngineObject() as ItemFilter);
			}
			RuleSet = SerializedStateReader.Instance.ReadUnityEngineObject() as ShopOfferRuleSet;
		}

		public virtual void Unity_RemapPPtrs()
		{
			if (_rulesetFilters != null)
			{
				for (int i = 0; i < _rulesetFilters.Count; i++)
				{
					_rulesetFilters[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_rulesetFilters[i]) as RuleSetFilter;
				}
			}
			if (_itemFilters != null)
			{
				for (int i = 0; i < _itemFilters.Count; i++)
				{
					_itemFilters[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_itemFilters[i]) as ItemFilter;
				}
			}
			if (RuleSet != null)
			{
				RuleSet = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(RuleSet) as ShopOfferRuleSet;
			}
		}
	}
	#endregion

	#region Fields

	/// <summary>
	/// How many unique items are there
	/// </summary>
	const int ItemsToSelect = 3;

	[EnumMask]
	[SerializeField]
	protected ItemCategory prohibitedItemCategories = default(ItemCategory);
	/// <summary>
	/// Recomputed at the start of each FindItems call and only tested for being non-zero.
	/// </summary>
	private ItemCategory finalProhibitedList;

	/// <summary>
	/// These pools are reused and cleared on every FindItems call, so nothing from an earlier call
	/// survives.
	/// </summary>
	private readonly List<ItemType> NormalItems = new List<ItemType>(100);
	private readonly List<ItemType> ItemsToSelectFrom = new List<ItemType>();
	/// <summary>
	/// An item priced exactly at CurrentGold counts as affordable. RemoveSelectedItem keeps both
	/// lists in step with ItemsToSelectFrom.
	/// </summary>
	private readonly List<ItemType> ItemsYouCanAfford = new List<ItemType>();
	private readonly List<ItemType> ItemsYouCannotAfford = new List<ItemType>();

	/// <summary>
	/// Custom filter to exclude items
	/// </summary>
	[JsonIgnore]
	public Func<ItemType, bool> ItemFilter;
	public int CurrentDifficulty { get; set; }
	public int CurrentPitstop { get; set; }
	public int CurrentGold { get; set; }
	public int CurrentEyeCount { get; set; }
	
	/// <summary>
	/// A forced item replaces the rule sets for its slot on the next FindItems call only, because
	/// that call resets all three to null.
	/// </summary>
	public ItemType forcedItem1 { get; set; }
	public ItemType forcedItem2 { get; set; }
	public ItemType forcedItem3 { get; set; }

	#endregion Fields

	#region Properties

	public ItemCategory ProhibitedItemCategories
	{
		get
		{
			return prohibitedItemCategories;
		}
		set
		{
			prohibitedItemCategories = value;
		}
	}

	#endregion Properties
	#region Methods
	
	/// <summary>
	/// Rebuilds the available item lists and picks one offer for each of the three slots.
	/// </summary>
	public ItemType[] FindItems()
	{
		NormalItems.Clear();

        foreach (ItemType item in ItemLibrary.PurchasableItems())
        {
            NormalItems.Add(item);
        }

		ItemsToSelectFrom.Clear();
		ItemsYouCanAfford.Clear();
		ItemsYouCannotAfford.Clear();
		
		finalProhibitedList = (ItemCategory)0;
		finalProhibitedList |= prohibitedItemCategories;
		
		var itemsToSelect =(finalProhibitedList != 0)
			? NormalItems.Where(i => !i.IsCategory(ProhibitedItemCategories))
				: NormalItems;
			
	    // Items for which the delegate returns false are excluded. The query is lazy and only runs
	    // at the AddRange below.
	    itemsToSelect = ItemFilter != null ? itemsToSelect.Where(ItemFilter) : itemsToSelect;

		ItemsToSelectFrom.AddRange(itemsToSelect);
		
		for (int i = 0; i < ItemsToSelectFrom.Count; i++)
        {
            ItemType item = ItemsToSelectFrom[i];
            if (item.Price <= CurrentGold) 
            {
            	ItemsYouCanAfford.Add(item);
        	}
            else
            {
            	ItemsYouCannotAfford.Add(item);
            }
        }

		// Forced items leave the pools before any slot is filled, so no random pick duplicates
		// them. Slots are filled in order 1 to 3, and each pick shrinks the pool for the next. A
		// slot with no forced item and no rule producing an item gets null.
		ItemType[] returnValues = new ItemType[3];
		RemoveSelectedItem(forcedItem1);
		RemoveSelectedItem(forcedItem2);
		RemoveSelectedItem(forcedItem3);
		returnValues[0] = forcedItem1 ??  GetOfferFromRuleSet(this.slot1);
		returnValues[1] = forcedItem2 ?? GetOfferFromRuleSet(this.slot2);
		returnValues[2] = forcedItem3 ?? GetOfferFromRuleSet(this.slot3);
		forcedItem1 = null;
		forcedItem2 = null;
		forcedItem3 = null;
		return returnValues;
	}

	/// <summary>
	/// Uses the first holder whose rule-set filters pass, and the last holder without checking, as
	/// a fallback. If a used holder's rules all return null, later holders are tried. Example: with
	/// three holders whose first two fail, the third is used. An empty list returns null.
	/// </summary>
	private ItemType GetOfferFromRuleSet(List<RuleSetHolder> rulesets)
	{
		for (int i = 0; i < rulesets.Count; i++)
		{
			if (i == rulesets.Count-1 || rulesets[i].CanUseRuleSet(this))
			{
				var filteredItems = rulesets[i].FilterItems(ItemsToSelectFrom, this);

				var rules = rulesets[i].RuleSet.Rules;
				// A rule's weight is its InvokeChance times a fresh UnityEngine.Random.value in
				// [0,1], so a chance of 0 always weighs 0.
				var ruleSelector = new WeightedRandomEnumerator<OfferRuleWithChance>(rules, entry=>entry.InvokeChance * UnityEngine.Random.value, null);

				foreach (var rule in ruleSelector)
				{
					// A null item means this rule had nothing to offer, and the next rule is
					// tried.
					rule.OfferRule.SetOptions(this);
					var item = rule.OfferRule.CreateItem(filteredItems);

					if (item != null)
					{
						RemoveSelectedItem(item);
						return item;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Removes from all three pools every match: any hammer when a hammer is removed, any gear
	/// sharing the removed gear's category, or the same item. Walking backwards keeps indices valid
	/// while RemoveSwapLastAt moves the last entry into the gap. Example: picking one hammer
	/// removes every hammer. Null removes nothing.
	/// </summary>
	private void RemoveSelectedItem(ItemType itemToRemove)
	{
		if (itemToRemove == null)
		{
			return;
		}
		for (int j = ItemsToSelectFrom.Count-1; j >=0; j--)
		{
			var itemType = ItemsToSelectFrom[j];
			if ((itemType is ItemTypeHammer && itemToRemove is ItemTypeHammer)
			    || (itemType is ItemTypeGear
			        && itemToRemove is ItemTypeGear
			        && itemType.IsCategory(itemToRemove.Category))
			    || itemType == itemToRemove)
			{
				ItemsToSelectFrom.RemoveSwapLastAt(j);
				ItemsYouCanAfford.RemoveSwapLast(itemType);
				ItemsYouCannotAfford.RemoveSwapLast(itemType);
			}
		}
	}

	#region IUnitySerializable Methods

	/// <summary>
	/// Each slot lists rule-set holders that GetOfferFromRuleSet tries in order.
	/// </summary>
	[SerializeField]
	private List<RuleSetHolder> slot1;
	[SerializeField]
	private List<RuleSetHolder> slot2;
	[SerializeField]
	private List<RuleSetHolder> slot3;

	/// <summary>
	/// Writes prohibitedItemCategories as an int, then each slot as a count followed by each
	/// holder's fields. A null holder is written as a new empty holder so the entries match the
	/// count.
	/// </summary>
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteInt32((Int32) prohibitedItemCategories);
		
		if (slot1 == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(slot1.Count);
			for (int i = 0; i < slot1.Count; i++)
			{
				RuleSetHolder tempslot1 = slot1[i];
				if (tempslot1 == null)
				{
					tempslot1 = new RuleSetHolder();
				}
				tempslot1.Unity_Serialize();
			}
		}
		if (slot2 == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(slot2.Count);
			for (int i = 0; i < slot2.Count; i++)
			{
				RuleSetHolder tempslot1 = slot2[i];
				if (tempslot1 == null)
				{
					tempslot1 = new RuleSetHolder();
				}
				tempslot1.Unity_Serialize();
			}
		}
		if (slot3 == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(slot3.Count);
			for (int i = 0; i < slot3.Count; i++)
			{
				RuleSetHolder tempslot1 = slot3[i];
				if (tempslot1 == null)
				{
					tempslot1 = new RuleSetHolder();
				}
				tempslot1.Unity_Serialize();
			}
		}
	}

	/// <summary>
	/// Each holder is created fresh and filled from the stream, so a loaded slot has no null
	/// entries.
	/// </summary>
	public override void Unity_Deserialize()
	{
		prohibitedItemCategories = (ItemCategory) SerializedStateReader.Instance.ReadInt32();
		
		int Unity_2DLength0 = SerializedStateReader.Instance.ReadInt32();
		slot1 = new List<RuleSetHolder>(Unity_2DLength0);
		for (int i = 0; i < Unity_2DLength0; i++)
		{
			RuleSetHolder tempslot2 = new RuleSetHolder();
			tempslot2.Unity_Deserialize();
			slot1.Add(tempslot2);
		}
		Unity_2DLength0 = SerializedStateReader.Instance.ReadInt32();
		slot2 = new List<RuleSetHolder>(Unity_2DLength0);
		for (int i = 0; i < Unity_2DLength0; i++)
		{
			RuleSetHolder tempslot2 = new RuleSetHolder();
			tempslot2.Unity_Deserialize();
			slot2.Add(tempslot2);
		}
		Unity_2DLength0 = SerializedStateReader.Instance.ReadInt32();
		slot3 = new List<RuleSetHolder>(Unity_2DLength0);
		for (int i = 0; i < Unity_2DLength0; i++)
		{
			RuleSetHolder tempslot2 = new RuleSetHolder();
			tempslot2.Unity_Deserialize();
			slot3.Add(tempslot2);
		}
	}

	/// <summary>
	/// Each non-null holder remaps its own filter and rule-set references.
	/// </summary>
	public override void Unity_RemapPPtrs()
	{
		if (slot1 != null)
		{
			for (int i = 0; i < slot1.Count; i++)
			{
                if (slot1[i] != null)
			    {
				    slot1[i].Unity_RemapPPtrs();
                }
			}
		}
		if (slot2 != null)
		{
			for (int i = 0; i < slot2.Count; i++)
			{
                if (slot2[i] != null)
			    {
				    slot2[i].Unity_RemapPPtrs();
                }
			}
		}
		if (slot3 != null)
		{
			for (int i = 0; i < slot3.Count; i++)
			{
                if (slot3[i] != null)
			    {
				    slot3[i].Unity_RemapPPtrs();
                }
			}
		}
	}
	#endregion

    #endregion Methods
}
