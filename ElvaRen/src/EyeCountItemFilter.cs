/*
 * Keeps only items whose EyeCount is at most the selector's CurrentEyeCount. It has no settings,
 * so its serialization hooks do nothing.
 */
using System.Collections.Generic;
using ElvaRen.Framework;
using UnityEngine;

[Category("Shop")]
public class EyeCountItemFilter : ItemFilter, IUnitySerializable
{
	public override IEnumerable<ItemType> FilterItems(IEnumerable<ItemType> items, ShopItemSelector selector)
	{
		// The input is enumerated once, right here, and empty input yields an empty list rather
		// than null.
		List<ItemType> validItems = new List<ItemType>();
		foreach (ItemType item in items)
		{
			if (item.EyeCount <= selector.CurrentEyeCount)
			{
				validItems.Add(item);
			}
		}
		return validItems;
	}

	public override void Unity_Serialize()
	{
	}

	public override void Unity_Deserialize()
	{
	}

	public override void Unity_RemapPPtrs()
	{
	}
}
