/*
 * Lets a shop rule set be used only if the vault's holding of the listed items meets the chosen
 * mode. Any-modes succeed at the first match, all-modes fail at the first mismatch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OwnedItemFilter : RuleSetFilter
{
	protected internal OwnedItemFilter(System.UIntPtr dummy) : base(dummy)
	{
	}

	[SerializeField]
	protected List<ItemType> _items;

	[SerializeField]
	protected Option _option;

	public enum Option
	{
		AllowIfAllOwned,
		AllowIfAnyOwned,
		AllowIfAllNotOwned,
		AllowIfAnyNotOwned
	}

	public OwnedItemFilter()
	{
	}

	public override bool CanUseRuleSet(ShopItemSelector selector)
	{
		if (_option == OwnedItemFilter.Option.AllowIfAllOwned || _option == OwnedItemFilter.Option.AllowIfAnyOwned)
		{
			int i = 0;
			while (i < _items.Count)
			{
				if (!IdentityHandler.Vault.Has(_items[i].Key))
				{
					if (_option == OwnedItemFilter.Option.AllowIfAllOwned)
					{
						return false;
					}
					i++;
					continue;
				}
				if (_option != OwnedItemFilter.Option.AllowIfAnyOwned)
				{
					i++;
				}
				else
				{
					return true;
				}
			}
			// Reaching here under AllowIfAllOwned means every item is held; under AllowIfAnyOwned
			// none was, so only an empty list passes.
			return _option == OwnedItemFilter.Option.AllowIfAllOwned || _items.Count == 0;
		}
		// Only the two NotOwned options reach here; under AllowIfAllNotOwned an owned item rejects the set.
		for (int i = 0; i < _items.Count; i++)
		{
			if (IdentityHandler.Vault.Has(_items[i].Key))
			{
				if (_option == OwnedItemFilter.Option.AllowIfAllNotOwned)
				{
					return false;
				}
				continue;
			}
			if (_option == OwnedItemFilter.Option.AllowIfAnyNotOwned)
			{
				return true;
			}
		}
		// Mirrors the owned case: AllowIfAllNotOwned passes here, AllowIfAnyNotOwned only for an
		// empty list, e.g. two held items give false.
		return _option != OwnedItemFilter.Option.AllowIfAnyNotOwned || _items.Count == 0;
	}
}
