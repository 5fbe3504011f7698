/*
 * Stores upgrades as an ordered list of paired choices, where a pair's list index serves as its
 * level and ItemLevels counts the levels. The pair holds a left option (Key) and a right option
 * (Value). Lookups go through GetPair, which turns an out-of-range index into a pair of two nulls
 * so that callers never throw. GetItem and HasItem build on GetPair, with HasItem asking
 * IdentityHandler.Vault about the chosen option's key. The search methods scan levels from the
 * lowest up and stop at the first match.
 */
using System;
using System.Collections.Generic;

public class UpgradeTree
{
    private readonly List<KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>> _upgrades = new List<KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>>(5);

    public int ItemLevels
    {
        get { return _upgrades.Count; }
    }

    public void Add(KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair> pair)
    {
        _upgrades.Add(pair);
    }

    public void Apply(Action<int, KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>> action)
    {
        if (action == null)
            return;

        for (int i = 0; i < _upgrades.Count; i++)
        {
            action(i, _upgrades[i]);
        }
    }

    /// <summary>
    /// For example, on a three-level tree, index 3 or -1 yields (null, null) instead of an
    /// exception.
    /// </summary>
    public KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair> GetPair(int index)
    {
        if (index < 0 || index >= _upgrades.Count)
            return new KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>(null, null);

        return _upgrades[index];
    }

    /// <summary>
    /// A true selectLeft picks the pair's Key and false picks its Value; an out-of-range index
    /// gives null either way.
    /// </summary>
    public ItemTypeUpgradePair GetItem(int index, bool selectLeft)
    {
        KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair> pair = GetPair(index);
        return (selectLeft) ? pair.Key : pair.Value;
    }

    /// <summary>
    /// Returns false for a null option, which includes any out-of-range index, without asking the
    /// vault.
    /// </summary>
    public bool HasItem(int index, bool selectLeft)
    {
        ItemTypeUpgradePair item = GetItem(index, selectLeft);
        if (item != null)
            return IdentityHandler.Vault.Has(item.Key);

        return false;
    }

    /// <summary>
    /// Matches with == on either side of each pair; on no match, the out value is the default pair.
    /// </summary>
    public bool HasPairContainingPower(ItemTypeUpgradePair item, out KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair> pair)
    {
        for (int i = 0; i < _upgrades.Count; i++)
        {
            pair = GetPair(i);
            if (pair.Key == item || pair.Value == item)
            {
                return true;
            }
        }

        pair = new KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>();
        return false;
    }

    /// <summary>
    /// Returns the pair one level below the first level containing item, or (null, null) when that
    /// level is 0 or item is absent.
    /// </summary>
    public KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair> GetPreviousPair(ItemTypeUpgradePair item)
    {
        for (int i = 0; i < _upgrades.Count; i++)
        {
            KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair> pair = GetPair(i);
            if (pair.Key == item ||
                pair.Value == item)
            {
                if (i > 0)
                    return GetPair(i - 1);
                else
                    return new KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>(null, null);
            }
        }

        return new KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>(null, null);
    }

    public void Clear()
    {
        _upgrades.Clear();
    }
}
