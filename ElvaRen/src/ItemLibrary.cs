/*
 * Keeps the game's item types in a singleton, indexed by key and by category, filled once the data
 * syncer named "Vault" reports it is done. Each synced item goes into the lookups and is offered
 * to five serialized ItemLists, which keep the items whose category matches their mask. Upgrade
 * items are then paired into per-category upgrade trees, prefab references are kept, and in-app
 * data is requested; the reply is attached to matching purchasable items. The handlers are
 * registered in Awake, and the upgrade and power queries expect the trees built by that sync. The
 * Unity_* methods write and read the fields in one fixed order.
 */
using UnityEngine;
using ElvaRen.Framework;
using System.Collections.Generic;
using ElvaRen.Messages;
using ElvaRen.Messages.DataSyncMessages;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Tentacles2Touch;
using System.Linq;
using System;
using UnityEngine.Serialization;

public class ItemLibrary : MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>, IUnitySerializable
{
    public ItemLibrary()
    {
    }

    protected internal ItemLibrary(System.UIntPtr dummy) : base(dummy)
    {
    }

    public struct Creator : SingletonCreator
    {
        /// <summary>
        /// Resource path the singleton creator is given for this library.
        /// </summary>
        string SingletonCreator.ResourcePath { get { return "Core/RSC_ItemLibrary"; } }
    }

    /// <summary>
    /// Cleared and rebuilt by CreateUpgradeTrees on every Vault sync; a category only gets a tree
    /// once one of its upgrade items has found its pair.
    /// </summary>
    public readonly Dictionary<ItemCategory, UpgradeTree> upgradeTrees = new Dictionary<ItemCategory, UpgradeTree>();
    /// <summary>
    /// Keyed by ItemType.Key; AddItem overwrites an existing entry with the same key.
    /// </summary>
    private readonly Dictionary<string, ItemType> items = new Dictionary<string, ItemType>(200);
    /// <summary>
    /// Per-category lists only grow; AddItem appends and nothing here removes entries.
    /// </summary>
    private readonly Dictionary<ItemCategory, List<ItemType>> itemCategories = new Dictionary<ItemCategory, List<ItemType>>(10);


    public ItemTypePowerResource bezerkResource;
    public ItemTypePowerResource bombResource;
    public ItemTypePowerResource shieldResource;
    public ItemTypeReviveToken ReviveToken;
    [HideInInspector]
    public ItemTypeGear[] DefaultGear;
    
    [SerializeField]
    protected ItemList _eggs;
    [SerializeField]
    protected ItemList _hammers;
    [SerializeField]
    protected ItemList _upgrades;
    [SerializeField]
    protected ItemList _gold;
    [SerializeField]
    protected ItemList _vanityItems;

    /// <summary>
    /// One shared empty list, returned by Items for any category that has no entries, so every
    /// caller gets the same instance.
    /// </summary>
    private static readonly List<ItemType> NoItems = new List<ItemType>(0);
    /// <summary>
    /// Both message handlers are registered here, so the lookups stay empty until a Vault SyncDone
    /// arrives.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
        MessageSystem.Register<SyncDone>(OnOfferSyncDone);
        MessageSystem.Register<ReceivedInAppData>(OnInAppData);
        
    }

    public IEnumerable<ItemType> Eggs
    {
        get { return _eggs; }
    }
    public IEnumerable<ItemType> Hammers
    {
        get { return _hammers; }
    }
    public IEnumerable<ItemType> Upgrades
    {
        get { return _upgrades; }
    }
    public IEnumerable<ItemType> GoldItems
    {
        get { return _gold; }
    }
    public IEnumerable<ItemType> VanityItems
    {
        get { return _vanityItems; }
    }

    /// <summary>
    /// A key ending in "(Clone)" has those 7 characters cut off, so "Hammer(Clone)" looks up
    /// "Hammer". The second empty check catches a key that was exactly "(Clone)". Null is returned
    /// for an empty key, an unknown key, or an item that is not a T.
    /// </summary>
    public static T Item<T>(string key) where T : ItemType
    {
        if (string.IsNullOrEmpty(key)) return null;
        if (key.EndsWith("(Clone)")) key = key.Substring(0, key.Length - 7);
        if (string.IsNullOrEmpty(key)) return null;
        ItemType i = null;
        Instance.items.TryGetValue(key, out i);
        return i as T;
    }

    /// <summary>
    /// Returns the live internal list, not a copy, so it reflects items added later.
    /// </summary>
    public static List<ItemType> Items(ItemCategory category)
    {
        List<ItemType> l = null;
        if (Instance.itemCategories.TryGetValue(category, out l)) return l;
        return NoItems;
    }

    /// <summary>
    /// Items are walked in the order of the Upgrades list. The first item with a given PairKey is
    /// only remembered. A later item with that key forms a pair (first, later), which is added to
    /// the tree for the later item's category. For example, A then B, both with PairKey "x", give
    /// the pair (A, B). A third "x" item pairs with A again. The foreach casts each entry to
    /// ItemTypeUpgradePair, so every non-null entry must be of that type.
    /// </summary>
    void CreateUpgradeTrees()
    {
        //This attempts to find all the pairs of all types of upgrade and organize them in a way that they can easily get references to the upgrades and prices
        var pairs = new Dictionary<string, KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>>();
        upgradeTrees.Clear();
        foreach (ItemTypeUpgradePair item in Upgrades)
        {
            if (item == null)
                continue;

            if (pairs.ContainsKey(item.PairKey))
            {
                var p = pairs[item.PairKey];
                if (!upgradeTrees.ContainsKey(item.Category))
                    upgradeTrees.Add(item.Category, new UpgradeTree());

                upgradeTrees[item.Category].Add(new KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>(p.Key, item));
            }
            else
            {
                pairs.Add(item.PairKey, new KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>(item, null));
            }
        }
    }

    /// <summary>
    /// Checks whether the vault holds the bundle key of either item returned by GetItem(0, false)
    /// or GetItem(0, true). The indexer throws if no ShieldUpgrade tree was built, so this must run
    /// after the Vault sync.
    /// </summary>
    public bool IsShieldUpgraded()
    {
        if (IdentityHandler.Vault.Has(Instance.upgradeTrees[ItemCategory.ShieldUpgrade].GetItem(0, false).ItemBundleKey))
            return true;
        if (IdentityHandler.Vault.Has(Instance.upgradeTrees[ItemCategory.ShieldUpgrade].GetItem(0, true).ItemBundleKey))
            return true;
        return false;
    }
    
    /// <summary>
    /// Same check as IsShieldUpgraded, on the BombUpgrade tree.
    /// </summary>
    public bool IsBombUpgraded()
    {
        if (IdentityHandler.Vault.Has(Instance.upgradeTrees[ItemCategory.BombUpgrade].GetItem(0, false).ItemBundleKey))
            return true;
        if (IdentityHandler.Vault.Has(Instance.upgradeTrees[ItemCategory.BombUpgrade].GetItem(0, true).ItemBundleKey))
            return true;
        return false;
    }

    /// <summary>
    /// Same check on the BezerkUpgrade tree, reached through this instance rather than Instance.
    /// </summary>
    public bool IsBezerkUpgraded()
    {
        if (IdentityHandler.Vault.Has(upgradeTrees[ItemCategory.BezerkUpgrade].GetItem(0, false).ItemBundleKey))
            return true;
        if (IdentityHandler.Vault.Has(upgradeTrees[ItemCategory.BezerkUpgrade].GetItem(0, true).ItemBundleKey))
            return true;
        return false;
    }

    /// <summary>
    /// Walks pair indices 0 to 4 and returns the last index at which either side of the pair is in
    /// the vault, stopping at the first index where neither is. For example, owning something at 0
    /// and 1 but not at 2 returns 1. Owning nothing returns 0, the same as owning only index 0, and
    /// the result never exceeds 4. A category with no tree returns 0.
    /// </summary>
    public int GetPowerUpgradeLevel(ItemCategory treeID)
    {
        if (!upgradeTrees.ContainsKey(treeID))
        {
            return 0;
        }
        UpgradeTree ut = upgradeTrees[treeID];
        int refIndex = 0;
        for (int i = 0; i < 5; i++)
        {
            var pair = ut.GetPair(i);
            var up = pair.Key;
            var down = pair.Value;
            var hasUp = IdentityHandler.Vault.Has(up.Key);
            var hasDown = IdentityHandler.Vault.Has(down.Key);
            if (hasUp || hasDown)
            {
                refIndex = i;
            }
            else
            {
                return refIndex;
            }
        }
        return refIndex;
    }

    /// <summary>
    /// Short-circuits on the first true; each check throws if its tree is missing.
    /// </summary>
    public bool IsAnyPowerUpgraded()
    {
        return IsShieldUpgraded() || IsBombUpgraded() || IsBezerkUpgraded();
    }

    /// <summary>
    /// Both bounds are inclusive. Unity's integer Random.Range excludes the maximum, so any index
    /// from 0 to Length-1 can be picked. An unknown category or an empty range returns null.
    /// </summary>
    public static ItemType GetRandomItemFromRarity(ItemCategory category, float rarityMin, float rarityMax)
    {
        var items = ItemLibrary.Items(category)
            .Where(i => i.rarity >= rarityMin && i.rarity <= rarityMax)
            .ToArray();

        if (items.Length == 0)
        {
            return null;
        }

        return items[UnityEngine.Random.Range(0, items.Length)];
    }

    /// <summary>
    /// Same selection as GetRandomItemFromRarity, filtered on Difficulty instead of rarity.
    /// </summary>
    public static ItemType GetRandomItemFromDifficulty(ItemCategory category, float difficultyMin, float difficultyMax)
    {
        var items = ItemLibrary.Items(category)
            .Where(i => i.Difficulty >= difficultyMin && i.Difficulty <= difficultyMax)
            .ToArray();

        if (items.Length == 0)
        {
            return null;
        }

        return items[UnityEngine.Random.Range(0, items.Length)];
    }

    /// <summary>
    /// Searches every tree and returns the other member of the first pair that contains the item,
    /// or null if no tree holds it.
    /// </summary>
    public ItemTypeUpgradePair GetOppositePowerItem(ItemTypeUpgradePair item)
    {
        foreach (var ut in upgradeTrees.Values)
        {
            KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair> pair;
            if (ut.HasPairContainingPower(item, out pair))
            {
                return pair.Key == item ? pair.Value : pair.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// Locates the item's pair, then asks that tree for the pair before the one holding pair.Value.
    /// Returns (null, null) when no tree contains the item.
    /// </summary>
    public KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair> GetPreviousUpgradePair(ItemTypeUpgradePair item)
    {
        foreach (var ut in upgradeTrees.Values)
        {
            KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair> pair;
            if (ut.HasPairContainingPower(item, out pair))
            {
                return ut.GetPreviousPair(pair.Value);
            }
        }
        return new KeyValuePair<ItemTypeUpgradePair, ItemTypeUpgradePair>(null, null);
    }

    /// <summary>
    /// Only the syncer named "Vault" is handled; any other SyncDone is ignored.
    /// </summary>
    void OnOfferSyncDone(SyncDone signal)
    {
        if (signal.Syncer.name == "Vault")
        {
            int len = signal.Syncer.Data.Count;
            var count = 0;
            for (int j = 0; j < len; j++)
            {
                var syncInfo = signal.Syncer.Data[j];

                var obj = syncInfo.ConnectedObject as ItemType;
                if (obj == null)
                {
                    continue;
                }
                // Purchasable items take the key from the sync entry, so later lookups and
                // OnInAppData use that key.
                if (obj is IInAppPurchasable)
                {
                    obj.Key = syncInfo.Key;
                }
                // An item is only added if its key does not already map to this same object, so a
                // repeated sync does not append it again to the category lists and ItemLists.
                var obj2 = Item<ItemType>(obj.Key);
                if (obj2 != obj)
                {
                    AddItem(obj);
                    ++count;
                }
            }

            // Runs after every item has been added, so pairing sees the complete Upgrades list.
            CreateUpgradeTrees();

            foreach (var item in _eggs)
            {
                MonoSingleton<PrefabReferenceKeeper>.Instance
                    .KeepReferences(item.pickupPrefab.transform);
            }
            foreach (var item in _hammers)
            {
                MonoSingleton<PrefabReferenceKeeper>.Instance
                    .KeepReferences(item.pickupPrefab.transform);
            }
            // The cast requires every entry in VanityItems to be an ItemTypeGear.
            foreach (var item in VanityItems)
            {
                ((ItemTypeGear)item).VanityEffect.KeepReferences();
            }
            MonoSingleton<PrefabReferenceKeeper>.Instance
                    .KeepReferences(ReviveToken.pickupPrefab.transform);
            // Sent last, so the ReceivedInAppData reply finds the items already registered.
            MessageSystem.Send<GetInAppData>();
        }
    }

    /// <summary>
    /// Each entry is matched by ProductId first, then by Name. Data is attached only when the
    /// matched item implements IInAppPurchasable. A null array is ignored.
    /// </summary>
    void OnInAppData(ReceivedInAppData message)
    {
        if (message.InAppData != null)
            for (int j = 0; j < message.InAppData.Length; j++)
            {
                var data = message.InAppData[j];
                
                ItemType type = null;
                if (!items.TryGetValue(data.ProductId, out type))
                    items.TryGetValue(data.Name, out type);

                var i3a = type as IInAppPurchasable;
                if (i3a != null)
                    i3a.InAppData = data;
            }
    }
    /// <summary>
    /// Every ItemList is offered the item and decides by its own category mask, so one item can
    /// appear in several lists.
    /// </summary>
    void AddItem(ItemType item)
    {
        items[item.Key] = item;
        if (!itemCategories.ContainsKey(item.Category))
            itemCategories.Add(item.Category, new List<ItemType>(30));

        itemCategories[item.Category].Add(item);

        _eggs.AddIfMatch(item);
        _hammers.AddIfMatch(item);
        _upgrades.AddIfMatch(item);
        _gold.AddIfMatch(item);
        _vanityItems.AddIfMatch(item);
    }

    /// <summary>
    /// Indexes by the enum's integer value, so DefaultGear needs an entry at each VanityType value
    /// in use; a shorter array throws.
    /// </summary>
    public ItemTypeGear GetDefaultItem(VanityType vanityType)
    {
        return DefaultGear[(int)vanityType];
    }

    /// <summary>
    /// Exposes the live dictionary, enumerated as key/item pairs.
    /// </summary>
    public static IEnumerable<KeyValuePair<string, ItemType>> AllItems { get { return Instance.items; } }

    /// <summary>
    /// Keeps items with a positive price that are not in-app purchases and whose CanBuy is true.
    /// The query runs lazily, each time it is enumerated.
    /// </summary>
    public static IEnumerable<ItemType> PurchasableItems()
    {
        return Instance.items.Values.Where(i => i.Price > 0 && !(i is IInAppPurchasable) && i.CanBuy());
    }

    public static bool Exists(string key)
    {
        return Instance.items.ContainsKey(key);
    }

    /// <summary>
    /// The write order must match Unity_Deserialize exactly. DefaultGear is preceded by its length,
    /// and null is written as 0, so it reads back as an empty array. A null ItemList is created
    /// first so that every list still writes its two integers.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteUnityEngineObject(bezerkResource);
        SerializedStateWriter.Instance.WriteUnityEngineObject(bombResource);
        SerializedStateWriter.Instance.WriteUnityEngineObject(shieldResource);
        SerializedStateWriter.Instance.WriteUnityEngineObject(ReviveToken);
        if (DefaultGear == null) SerializedStateWriter.Instance.WriteInt32(0);
        else
        {
            SerializedStateWriter.Instance.WriteInt32(DefaultGear.Length);
            for (int i = 0; i < DefaultGear.Length; i++)
            {
                SerializedStateWriter.Instance.WriteUnityEngineObject(DefaultGear[i]);
            }
        }
        if (_eggs == null) _eggs = new ItemList();
        _eggs.Unity_Serialize();
        if (_hammers == null) _hammers = new ItemList();
        _hammers.Unity_Serialize();
        if (_upgrades == null) _upgrades = new ItemList();
        _upgrades.Unity_Serialize();
        if (_gold == null) _gold = new ItemList();
        _gold.Unity_Serialize();
        if (_vanityItems == null) _vanityItems = new ItemList();
        _vanityItems.Unity_Serialize();
    }

    /// <summary>
    /// Reads in the same order Unity_Serialize wrote, and sizes DefaultGear from the stored count
    /// before filling it.
    /// </summary>
    public override void Unity_Deserialize()
    {
        bezerkResource = SerializedStateReader.Instance.ReadUnityEngineObject() as ItemTypePowerResource;
        bombResource = SerializedStateReader.Instance.ReadUnityEngineObject() as ItemTypePowerResource;
        shieldResource = SerializedStateReader.Instance.ReadUnityEngineObject() as ItemTypePowerResource;
        ReviveToken = SerializedStateReader.Instance.ReadUnityEngineObject() as ItemTypeReviveToken;
        DefaultGear = new ItemTypeGear[SerializedStateReader.Instance.ReadInt32()];
        for (int i = 0; i < DefaultGear.Length; i++)
        {
            DefaultGear[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as ItemTypeGear;
        }
        if (_eggs == null) _eggs = new ItemList();
        _eggs.Unity_Deserialize();
        if (_hammers == null) _hammers = new ItemList();
        _hammers.Unity_Deserialize();
        if (_upgrades == null) _upgrades = new ItemList();
        _upgrades.Unity_Deserialize();
        if (_gold == null) _gold = new ItemList();
        _gold.Unity_Deserialize();
        if (_vanityItems == null) _vanityItems = new ItemList();
        _vanityItems.Unity_Deserialize();
    }

    /// <summary>
    /// Each non-null reference is swapped for the instance PPtrRemapper returns for it. DefaultGear
    /// entries are passed one by one. The ItemLists hold no object references to remap.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (bezerkResource != null)
        {
            bezerkResource = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(bezerkResource) as ItemTypePowerResource;
        }
        if (bombResource != null)
        {
            bombResource = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(bombResource) as ItemTypePowerResource;
        }
        if (shieldResource != null)
        {
            shieldResource = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(shieldResource) as ItemTypePowerResource;
        }
        if (ReviveToken != null)
        {
            ReviveToken = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(ReviveToken) as ItemTypeReviveToken;
        }
        if (DefaultGear != null)
        {
            for (int i = 0; i < DefaultGear.Length; i++)
            {
                DefaultGear[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(DefaultGear[i]) as ItemTypeGear;
            }
        }
        if (_eggs != null)
        {
            _eggs.Unity_RemapPPtrs();
        }
        if (_hammers != null)
        {
            _hammers.Unity_RemapPPtrs();
        }
        if (_upgrades != null)
        {
            _upgrades.Unity_RemapPPtrs();
        }
        if (_gold != null)
        {
            _gold.Unity_RemapPPtrs();
        }
        if (_vanityItems != null)
        {
            _vanityItems.Unity_RemapPPtrs();
        }
    }
}

/// <summary>
/// A category-filtered, optionally sorted list of items, filled at runtime through AddIfMatch. It
/// also serves as its own comparer. Only the mask and the sort mode are serialized; the items
/// themselves are not.
/// </summary>
[System.Serializable]
public class ItemList : IEnumerable<ItemType>, IComparer<ItemType>, IUnitySerializable
{
    public ItemList()
    {
    }

    protected internal ItemList(System.UIntPtr dummy)
    {
    }

    public enum SortType { NotSorted, SortByPriority, SortByName }

    [EnumMask]
    public ItemCategory MatchingCategories;
    public SortType Sort;
    private readonly List<ItemType> list = new List<ItemType>();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public IEnumerator<ItemType> GetEnumerator()
    {
        return list.GetEnumerator();
    }

    /// <summary>
    /// In sorted modes, BinarySearch with this comparer finds the insertion point, which keeps the
    /// list ordered. For example, priorities [1,3,5] plus 4 gives ~2, so the item is inserted at 2,
    /// giving [1,3,4,5]. On an equal key, the item is inserted at whichever matching index the
    /// search returned.
    /// </summary>
    public void AddIfMatch(ItemType i)
    {
        if (i.IsCategory(MatchingCategories))
        {
            if (Sort == SortType.NotSorted)
            {
                list.Add(i);
            }
            else
            {
                var index = list.BinarySearch(i, this);
                if (index < 0)
                    list.Insert(~index, i);
                else
                    list.Insert(index, i);
            }
        }
    }

    #region IComparer<ItemType> Members

    /// <summary>
    /// A null x sorts before everything and a null y after everything. Name order uses
    /// string.CompareTo, and NotSorted treats every pair as equal.
    /// </summary>
    public int Compare(ItemType x, ItemType y)
    {
        if (x == null) return -1;
        if (y == null) return 1;
        switch (Sort)
        {
            case SortType.SortByName:
                return x.name.CompareTo(y.name);
            case SortType.SortByPriority:
                return x.Priority.CompareTo(y.Priority);
            default:
                //not sorted
                return 0;
        }
    }

    #endregion

    /// <summary>
    /// Writes the category mask and sort mode as two Int32 values, the order Unity_Deserialize
    /// reads them.
    /// </summary>
    public virtual void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteInt32((int)MatchingCategories);
        SerializedStateWriter.Instance.WriteInt32((int)Sort);
    }

    public virtual void Unity_Deserialize()
    {
        MatchingCategories = (ItemCategory)SerializedStateReader.Instance.ReadInt32();
        Sort = (SortType)SerializedStateReader.Instance.ReadInt32();
    }

    /// <summary>
    /// Nothing to remap, because the serialized state has no object references.
    /// </summary>
    public virtual void Unity_RemapPPtrs()
    {
    }
}

/// <summary>
/// A property attribute carrying an optional Type; the parameterless constructor leaves KeyType
/// null.
/// </summary>
public class ItemTypeKeyAttribute : PropertyAttribute
{
    public Type KeyType { get; private set; }
    public ItemTypeKeyAttribute() { KeyType = null; }
    public ItemTypeKeyAttribute(Type keyType) { KeyType = keyType; }
}
