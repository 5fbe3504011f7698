/*
 * Holds the data behind shop offers: a rule set with weighted offer rules and an item-filter enum
 * value, the rule-and-chance pair, and a rule-set filter that passes only in listed tiers.
 * ShopItemSelector reads Rules from a rule set and asks RuleSetFilter objects such as TierFilter
 * whether the set applies. Each type writes its fields to SerializedStateWriter and reads them
 * back in the same order, then remaps object references after loading.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Framework;

[Category("Shop")]
public class ShopOfferRuleSet : ScriptableObject, IUnitySerializable
{
	#region Fields
    [SerializeField]
    protected List<OfferRuleWithChance> _rules;
    [SerializeField]
    protected ShopItemFilter _itemFilter;
	#endregion

	#region Properties

    public List<OfferRuleWithChance> Rules
    {
	    get
	    {
		    return _rules;
	    }
	    set
	    {
		    _rules = value;
	    }
    }

    public ShopItemFilter Filter
    {
	    get
	    {
		    return _itemFilter;
	    }
    }
	#endregion

	#region IUnitySerializable Methods

	public override void Unity_Serialize()
	{
		if (_rules == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(_rules.Count);
			
			for (int i = 0; i < _rules.Count; i++)
			{
                OfferRuleWithChance temp = _rules[i];
				// A null rule is written as a default one, so the entries that follow always match
				// the count and reading stays in step.
				if (temp == null)
                {
                    temp = new OfferRuleWithChance();
                }
                temp.Unity_Serialize();
			}
		}
		
		// The enum is stored as its int value after all rules, and Unity_Deserialize casts it back
		// in that position.
		SerializedStateWriter.Instance.WriteInt32((int) _itemFilter);
	}

	/// <summary>
	/// Rules are read in written order, and any rule that was null when saved comes back as a
	/// default object.
	/// </summary>
	public override void Unity_Deserialize()
	{
		int count =  SerializedStateReader.Instance.ReadInt32();
		_rules = new List<OfferRuleWithChance>(count);
		
		for (int i = 0; i < count; ++i)
		{
			OfferRuleWithChance temp = new OfferRuleWithChance();
			temp.Unity_Deserialize();
            _rules.Add(temp);
		}
		
		_itemFilter = (ShopItemFilter) SerializedStateReader.Instance.ReadInt32();
	}

	public override void Unity_RemapPPtrs()
	{
		if (_rules != null)
		{
			for (int i = 0; i < _rules.Count; ++i)
			{
				if (_rules[i] != null)
				{
					_rules[i].Unity_RemapPPtrs();
				}
			}
		}
	}
	#endregion
}


[System.Serializable]
public class OfferRuleWithChance: IUnitySerializable
{
	public OfferRuleWithChance()
	{
	}

	protected internal OfferRuleWithChance(System.UIntPtr dummy)
	{
	}

    /// <summary>
    /// ShopItemSelector multiplies this by a random value to weight the rule. Range only limits
    /// inspector edits, not values set through InvokeChance.
    /// </summary>
    [SerializeField]
	[Range(0,1)]
	protected float invokeChance;
    
    [SerializeField]
	protected OfferRule offerRule;
	
	#region Properties
	public float InvokeChance
	{
		get
		{
			return invokeChance;
		}
		set
		{
			invokeChance = value;
		}
	}
	
	public OfferRule OfferRule
	{
		get
		{
			return offerRule;
		}
		set
		{
			offerRule = value;
		}
	}
	#endregion
    
	#region IUnitySerializable Methods

	/// <summary>
	/// The chance comes before the rule reference, and Unity_Deserialize reads them in that order.
	/// </summary>
	public virtual void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteSingle(invokeChance);
		SerializedStateWriter.Instance.WriteUnityEngineObject(offerRule);
	}

	public virtual void Unity_Deserialize()
	{
        invokeChance = SerializedStateReader.Instance.ReadSingle();
		offerRule = SerializedStateReader.Instance.ReadUnityEngineObject() as OfferRule;
	}

	public virtual void Unity_RemapPPtrs()
	{
		if (offerRule != null)
		{
			offerRule = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(offerRule) as OfferRule;
		}
	}
	#endregion
}

public class TierFilter : RuleSetFilter, IUnitySerializable
{
	#region Fields
	[SerializeField]
	protected List<int> _allowedTiers;

	#endregion

	#region Methods
	/// <summary>
	/// Passes only when the current sprint tier's number is in the list. Example: allowed tiers 1
	/// and 3 pass in tier 3 but not tier 2, and an empty list rejects every tier.
	/// </summary>
	public override bool CanUseRuleSet(ShopItemSelector selector)
	{
		return _allowedTiers.Contains(SprintTier.CurrentTier.TierNumber);
	}
	#endregion

	#region IUnitySerializable Methods

	/// <summary>
	/// A null list is stored as count 0 and reads back as an empty list, which rejects every tier.
	/// </summary>
	public override void Unity_Serialize()
	{
		if (_allowedTiers == null)
		{
			SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			SerializedStateWriter.Instance.WriteInt32(_allowedTiers.Count);
			for (var i = 0; i < _allowedTiers.Count; i++)
			{
				SerializedStateWriter.Instance.WriteInt32(_allowedTiers[i]);
			}
		}
	}

	public override void Unity_Deserialize()
	{
		int count = SerializedStateReader.Instance.ReadInt32();
		_allowedTiers = new List<int>(count);
		for (int i = 0; i < count; ++i)
		{
			_allowedTiers.Add(SerializedStateReader.Instance.ReadInt32());
		}
	}

	public override void Unity_RemapPPtrs()
	{
	}
	#endregion
}
