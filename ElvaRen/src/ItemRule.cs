/*
 * Narrows the offered items to AllowedItems, then lets the base rule pick one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ElvaRen.Framework.Category("Shop")]
public class ItemRule : OfferRule
{
	protected internal ItemRule(System.UIntPtr dummy) : base(dummy)
	{
	}

	public List<ItemType> AllowedItems;

	public ItemRule()
	{
	}

 	public override ItemType CreateItem(IEnumerable<ItemType> items)
	{
		// Intersect also removes duplicates, evening the odds.
		items = items.Intersect(AllowedItems);
		return base.CreateItem(items);
	}
}
