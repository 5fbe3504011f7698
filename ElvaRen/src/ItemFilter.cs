/*
 * Abstract base for shop item filters. Subclasses implement FilterItems to narrow a candidate
 * sequence using the ShopItemSelector's state, and inherit empty serialization hooks unless they
 * store settings of their own.
 */
using System.Collections.Generic;
using ElvaRen.Framework;
using UnityEngine;

[Category("Shop")]
public abstract class ItemFilter : ScriptableObject, IUnitySerializable
{
	public abstract IEnumerable<ItemType> FilterItems(IEnumerable<ItemType> items, ShopItemSelector selector);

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
