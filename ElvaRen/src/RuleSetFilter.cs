/*
 * Abstract shop asset that decides, for a given item selector, whether a rule set may be used.
 */
using UnityEngine;

[ElvaRen.Framework.Category("Shop")]
abstract public class RuleSetFilter : ScriptableObject {
	public RuleSetFilter()
	{
	}

	protected internal RuleSetFilter(System.UIntPtr dummy) : base(dummy)
	{
	}

	
	abstract public bool CanUseRuleSet(ShopItemSelector selector);

}
