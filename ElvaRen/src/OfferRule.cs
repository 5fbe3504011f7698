/*
 * Base asset for shop offer rules: exposes serialized options and a once-per-selection flag, and
 * picks one candidate at random, which subclasses may filter first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ElvaRen.Tentacles2Touch;

[ElvaRen.Framework.Category("Shop")]
public abstract class OfferRule : ScriptableObject, IOfferRule
{
	protected internal OfferRule(System.UIntPtr dummy) : base(dummy)
	{
	}

	[SerializeField]
	protected RuleOption[] options;

	[SerializeField]
	protected bool onlyUseRuleOncePerSelection;

	public OfferRule()
	{
	}

	public string Name()
	{
		return name;
	}

	public RuleOption[] Options
	{
		get
		{
			return options;
		}
		set
		{
			options = value;
		}
	}

	public bool OnlyUseRuleOncePerSelection
	{
		get
		{
			return onlyUseRuleOncePerSelection;
		}
		set
		{
			onlyUseRuleOncePerSelection = value;
		}
	}

	protected ItemType CloneItem(ItemType item)
	{
		if (item == null)
		{
			return null;
		}
		ItemType itemType = Object.Instantiate(item) as ItemType;
		// Instantiate appends "(Clone)" to the name; restoring it keeps the copy named like its
		// source.
		itemType.name = item.name;
		return itemType;
	}

	public virtual ItemType CreateItem(IEnumerable<ItemType> itemsIn)
	{
		ItemType[] array = itemsIn.ToArray<ItemType>();
		int num = array.Length;
		if (num == 0)
		{
			return null;
		}
		if (num == 1)
		{
			return array[0];
		}
		// Random.Range with int bounds excludes the maximum, so with 3 items the index is 0, 1 or
		// 2.
		return array[Random.Range(0, num)];
	}

	public virtual void SetOptions(ShopItemSelector shopItemSelector)
	{
	}
}
