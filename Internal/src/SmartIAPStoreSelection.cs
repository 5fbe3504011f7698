/// <summary>IAP store options.</summary>
public enum SmartIAPStoreSelection : int
{
    /// <summary>
    /// Values match SmartIAPStoreType, so a selection can be compared with a detected store type by
    /// number; 1 is left out.
    /// </summary>
    AutoDetect = 0,
    Google = 2,
    Amazon = 3,
    Samsung = 4,
}
