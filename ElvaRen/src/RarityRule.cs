/*
 * Narrows the candidate items to one rarity, picked from the rule's options using each option's
 * Chance, and to the allowed categories, then hands them to the base rule.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

[ElvaRen.Framework.Category("Shop")]
public class RarityRule : OfferRule {

	[EnumMask]
	public ItemCategory AllowedCategories;

	public override ItemType CreateItem( System.Collections.Generic.IEnumerable<ItemType> items ) {
		ElvaRen.Tentacles2Touch.RuleOption ruleOption = options.SelectRandomWithWeighedIndex( (r) => r.Chance );

		// Rarity must match the picked Value1 to within float.Epsilon, so it is treated as an
		// exact match.
		items = items.Where( i => Mathf.Abs( i.rarity - ruleOption.Value1 ) < float.Epsilon && 
			i.IsCategory( AllowedCategories ) );

		return base.CreateItem(items);
	}
}
