/*
 * Defines an abstract ScriptableObject item asset carrying localized texts, price, quantity,
 * discount, category flags, rarity and references to a pickup prefab and an icon. Its identity is
 * the Unity object name exposed as Key, which Equals and GetHashCode both use, so any two
 * instances with the same name compare equal. CreateDiscoutItem clones the asset and lowers the
 * clone's price. Unity_Serialize and Unity_Deserialize stream the fields through the shared
 * SerializedStateWriter and SerializedStateReader singletons in one fixed order that must stay
 * identical between them, and Unity_RemapPPtrs swaps object references through PPtrRemapper. The
 * static Export methods resolve a handle to an instance, call one member and return its result as
 * a handle.
 */
using System;
using System.Runtime.InteropServices;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

[ElvaRen.Framework.CategoryAttribute("Items"),Serializable]
public abstract class ItemType : ScriptableObject, ElvaRen.Tentacles2Touch.IOffer, IUnitySerializable
{
    // Fields
    [JsonIgnore]
    public ElvaRen.Framework.Localization.LocalizedString nameK;
    [JsonIgnore]
    public ElvaRen.Framework.Localization.LocalizedString shortDescriptionK;
    [JsonIgnore]
    public ElvaRen.Framework.Localization.LocalizedString descriptionK;
    public int EyeCount;
    public int Difficulty;
    public bool NotAvailableOnWP;
    public bool NotAvailableOnWin8;
    /// <summary>
    /// Bundle key kept apart from Key (the object name); it is exposed as ItemBundleKey and
    /// appended in parentheses by ToString when non-empty.
    /// </summary>
    [SerializeField]
    protected string _itemKey;
    [SerializeField]
    protected ItemCategory _category;
    [SerializeField]
    protected int _price;
    [SerializeField]
    protected int _priority;
    /// <summary>
    /// Fraction of the price taken off; CreateDiscoutItem both stores it here and subtracts it from
    /// the clone's price, so the stored price is already discounted.
    /// </summary>
    [SerializeField]
    protected float _discount;
    [SerializeField]
    protected int _sentientID;
    [SerializeField]
    protected bool _oneTimeBuy;
    /// <summary>
    /// The 1 to 4 range is only enforced by the Inspector slider; code and deserialization can set
    /// any float, and IsRare compares it against a tunable threshold.
    /// </summary>
    [Range((float) 1f, (float) 4f)]
    public float rarity = 1f;
    [JsonIgnore]
    public GameObject pickupPrefab;
    [JsonIgnore]
    public AtlasIcon icon;
    /// <summary>
    /// Starts at 1 for new assets; serialized data overrides it.
    /// </summary>
    [SerializeField]
    protected int _quantity = 1;

    public ItemType()
    {
    }

    // Properties
    public bool IsRare { get {
        // Rare when rarity reaches the global threshold, inclusive: with a threshold of 3, rarity
        // 3 is rare and 2.9 is not.
        return this.rarity >= TweakableData.Instance.whenIsItemRare;
    }
    }
    public string Name { get {
        return this.nameK.Text;
    }
    }
    public virtual string Description { get {
        return this.descriptionK.Text;
    }
    }
    public string ShortDescription { get {
        return this.shortDescriptionK.Text;
    }
    }
    /// <summary>
    /// Unity's implicit bool on the object is false once it has been destroyed, so a destroyed item
    /// yields an empty key instead of reading the name.
    /// </summary>
    public string Key { get {
        return this ? base.name : string.Empty;
    }
    set {
        // Writes the name only when it differs, so setting the same key twice does not touch the
        // object.
        if (base.name != value) {
            base.name = value;
        }
    }
    }
    public string ItemBundleKey { get {
        return this._itemKey;
    }
    set {
        this._itemKey = value;
    }
    }
    public ItemCategory Category { get {
        return this._category;
    }
    }
    public int Price { get {
        return this._price;
    }
    set {
        this._price = value;
    }
    }
    public int Quantity { get {
        return this._quantity;
    }
    set {
        this._quantity = value;
    }
    }
    public int Priority { get {
        return this._priority;
    }
    set {
        this._priority = value;
    }
    }
    public float Discount { get {
        return this._discount;
    }
    set {
        this._discount = value;
    }
    }
    public int SentientID { get {
        return this._sentientID;
    }
    }
    public bool OneTimeBuy { get {
        return this._oneTimeBuy;
    }
    set {
        this._oneTimeBuy = value;
    }
    }

    // Methods
    public virtual bool CanBuy()
    {
        return true;
    }
    /// <summary>
    /// Clones this asset and reduces the clone's price by the rounded discount share; the original
    /// is left unchanged. Calling it again on a clone compounds: 100 at 0.5 gives 50, then 50 at
    /// 0.5 gives 25.
    /// </summary>
    public ItemType CreateDiscoutItem(float discount)
    {
        ItemType type = UnityEngine.Object.Instantiate(this) as ItemType;
        // Instantiate gives the clone a changed name, so the name is copied back; this keeps Key,
        // Equals and GetHashCode treating the clone as the same item as the original.
        type.name = base.name;
        type.Discount = discount;
        // The cut is rounded to a whole number: price 99 at discount 0.25 is 24.75, rounded to 25,
        // leaving 74.
        type.Price -= Mathf.RoundToInt((float) (type.Price * discount));
        return type;
    }
    /// <summary>
    /// Equality is by Key only, so null or a non-ItemType argument gives false, and a discounted
    /// clone equals its source.
    /// </summary>
    public override bool Equals(object o)
    {
        ItemType type = o as ItemType;
        return ((type != null) && this.Key.Equals(type.Key));
    }

    /// <summary>
    /// Hashes the same Key that Equals compares, keeping both consistent for dictionaries and sets.
    /// </summary>
    public override int GetHashCode()
    {
        return this.Key.GetHashCode();
    }
    /// <summary>
    /// True when this item's category shares at least one bit with the argument, so passing several
    /// flags combined matches any of them; a zero argument never matches.
    /// </summary>
    public bool IsCategory(ItemCategory category)
    {
        return ((category & this._category) != 0);
    }
    /// <summary>
    /// Same bit test for the mask type, done on the underlying int values: bits 0110 against 0100
    /// overlap and give true.
    /// </summary>
    public bool IsCategory(ItemCategoryMask category)
    {
        return ((((int) category) & ((int) this._category)) != 0);
    }
    public override string ToString()
    {
        // Gives the key alone, or "key (bundleKey)" when a bundle key is set.
        return (string.IsNullOrEmpty(this._itemKey) ? this.Key : (this.Key + " (" + this._itemKey + ")"));
    }

    /// <summary>
    /// Writes every field in a fixed sequence; Unity_Deserialize and the subclass overrides must
    /// read and write exactly this sequence, or every later value will be read from the wrong
    /// place.
    /// </summary>
    public override void Unity_Serialize()
    {
        // A missing localized string is replaced by an empty one so it can still write its share
        // of the stream; the field stays non-null afterwards.
        if (nameK == null) {
            nameK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        nameK.Unity_Serialize();
        if (shortDescriptionK == null) {
            shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        shortDescriptionK.Unity_Serialize();
        if (descriptionK == null) {
            descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        descriptionK.Unity_Serialize();
        SerializedStateWriter.Instance.WriteSingle(rarity);
        SerializedStateWriter.Instance.WriteInt32(EyeCount);
        SerializedStateWriter.Instance.WriteInt32(Difficulty);
        SerializedStateWriter.Instance.WriteBoolean(NotAvailableOnWP);
        // Each boolean is followed by Align so the next value starts on the boundary the reader
        // expects; the reader calls Align at the same points.
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(NotAvailableOnWin8);
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteUnityEngineObject(pickupPrefab);
        SerializedStateWriter.Instance.WriteUnityEngineObject(icon);
        SerializedStateWriter.Instance.WriteString(_itemKey);
        SerializedStateWriter.Instance.WriteInt32(((int) _category));
        SerializedStateWriter.Instance.WriteInt32(_price);
        // Quantity is written between price and priority, unlike the field declaration order; the
        // stream order is what Unity_Deserialize relies on.
        SerializedStateWriter.Instance.WriteInt32(_quantity);
        SerializedStateWriter.Instance.WriteInt32(_priority);
        SerializedStateWriter.Instance.WriteSingle(_discount);
        SerializedStateWriter.Instance.WriteInt32(_sentientID);
        SerializedStateWriter.Instance.WriteBoolean(_oneTimeBuy);
        SerializedStateWriter.Instance.Align();
    }
    /// <summary>
    /// Mirrors Unity_Serialize step for step, creating empty localized strings first so each can
    /// read its own part.
    /// </summary>
    public override void Unity_Deserialize()
    {
        if (nameK == null) {
            nameK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        nameK.Unity_Deserialize();
        if (shortDescriptionK == null) {
            shortDescriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        shortDescriptionK.Unity_Deserialize();
        if (descriptionK == null) {
            descriptionK = new ElvaRen.Framework.Localization.LocalizedString();
        }
        descriptionK.Unity_Deserialize();
        rarity = SerializedStateReader.Instance.ReadSingle();
        EyeCount = SerializedStateReader.Instance.ReadInt32();
        Difficulty = SerializedStateReader.Instance.ReadInt32();
        NotAvailableOnWP = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        NotAvailableOnWin8 = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        // The as casts turn a reference of the wrong type into null instead of throwing.
        pickupPrefab = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
        icon = SerializedStateReader.Instance.ReadUnityEngineObject() as AtlasIcon;
        _itemKey = SerializedStateReader.Instance.ReadString();
        _category = (ItemCategory) SerializedStateReader.Instance.ReadInt32();
        _price = SerializedStateReader.Instance.ReadInt32();
        _quantity = SerializedStateReader.Instance.ReadInt32();
        _priority = SerializedStateReader.Instance.ReadInt32();
        _discount = SerializedStateReader.Instance.ReadSingle();
        _sentientID = SerializedStateReader.Instance.ReadInt32();
        _oneTimeBuy = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
    }
    /// <summary>
    /// Replaces each held Unity object reference with the instance the remapper maps it to, and
    /// forwards the call to the localized strings.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (nameK != null) {
            nameK.Unity_RemapPPtrs();
        }
        if (shortDescriptionK != null) {
            shortDescriptionK.Unity_RemapPPtrs();
        }
        if (descriptionK != null) {
            descriptionK.Unity_RemapPPtrs();
        }
        // Casting to object skips Unity's overloaded null check, so a reference to a destroyed
        // object is still passed to the remapper rather than skipped.
        if ((object) pickupPrefab != null) {
            pickupPrefab = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(pickupPrefab) as GameObject;
        }
        if ((object) icon != null) {
            icon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(icon) as AtlasIcon;
        }
    }
    protected internal ItemType(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Each export turns the instance handle back into the object with GCHandleToObject, calls one
    /// member, and wraps the return value with ObjectToGCHandle.
    /// </summary>
    public static unsafe long ExportCanBuy(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).CanBuy());
    }
    public static unsafe long ExportCreateDiscountItem(long instance, long* args)
    {
        // The first argument slot is read as a float, which is the discount passed to
        // CreateDiscoutItem.
        float num = *((float*) args);
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).CreateDiscoutItem(num));
    }
    public static unsafe long ExportEquals(long instance, long* args)
    {
        // The first argument slot holds the handle of the object to compare with; it is resolved
        // to an object before Equals is called.
        long* numPtr = args;
        args++;
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).Equals(GCHandledObjects.GCHandleToObject(numPtr[0])));
    }
    public static unsafe long ExportCategory(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).Category);
    }
    public static unsafe long ExportDescription(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).Description);
    }
    public static unsafe long ExportDiscount(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).Discount);
    }
    public static unsafe long ExportIsRare(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).IsRare);
    }
    public static unsafe long ExportItemBundleKey(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).ItemBundleKey);
    }
    public static unsafe long ExportKey(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).Key);
    }
    public static unsafe long ExportName(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).Name);
    }
    public static unsafe long ExportOneTimeBuy(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).OneTimeBuy);
    }
    public static unsafe long ExportPrice(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).Price);
    }
    public static unsafe long ExportPriority(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).Priority);
    }
    public static unsafe long ExportQuantity(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).Quantity);
    }
    public static unsafe long ExportSentientId(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).SentientID);
    }
    public static unsafe long ExportShortDescription(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).ShortDescription);
    }
    public static unsafe long ExportGetHashCode(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).GetHashCode());
    }
    public static unsafe long ExportCategoryCheck(long instance, long* args)
    {
        int num = *((int*) args);
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).IsCategory((ItemCategory) num));
    }
    public static unsafe long ExportCategoryMaskCheck(long instance, long* args)
    {
        int num = *((int*) args);
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).IsCategory((ItemCategoryMask) num));
    }
    public static unsafe long ExportSetDiscount(long instance, long* args)
    {
        float num = *((float*) args);
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).Discount = num;
        // Setters and void calls have no result to wrap and return -1.
        return -1L;
    }
    public static unsafe long ExportSetItemBundleKey(long instance, long* args)
    {
        IntPtr* ptrPtr = (IntPtr*) args;
        args++;
        // The argument slot holds a pointer to a UTF-16 string, which PtrToStringUni copies into a
        // managed string.
        string str = Marshal.PtrToStringUni(*ptrPtr);
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).ItemBundleKey = str;
        return -1L;
    }
    public static unsafe long ExportSetKey(long instance, long* args)
    {
        IntPtr* ptrPtr = (IntPtr*) args;
        args++;
        string str = Marshal.PtrToStringUni(*ptrPtr);
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).Key = str;
        return -1L;
    }
    public static unsafe long ExportSetOneTimeBuy(long instance, long* args)
    {
        // The boolean arrives as a single byte, and any non-zero value counts as true.
        sbyte num = *((sbyte*) args);
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).OneTimeBuy = num != 0;
        return -1L;
    }
    public static unsafe long ExportSetPrice(long instance, long* args)
    {
        int num = *((int*) args);
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).Price = num;
        return -1L;
    }
    public static unsafe long ExportSetPriority(long instance, long* args)
    {
        int num = *((int*) args);
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).Priority = num;
        return -1L;
    }
    public static unsafe long ExportSetQuantity(long instance, long* args)
    {
        int num = *((int*) args);
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).Quantity = num;
        return -1L;
    }
    public static unsafe long ExportToString(long instance, long* args)
    {
        return GCHandledObjects.ObjectToGCHandle(((ItemType) GCHandledObjects.GCHandleToObject(instance)).ToString());
    }
    /// <summary>
    /// These expose the serialization hooks so they can be driven through handles as well.
    /// </summary>
    public static unsafe long ExportDeserialize(long instance, long* args)
    {
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }
    public static unsafe long ExportRemapPPtrs(long instance, long* args)
    {
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }
    public static unsafe long ExportSerialize(long instance, long* args)
    {
        ((ItemType) GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
