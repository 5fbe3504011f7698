using UnityEngine;

/// <summary>Currently used IAP store type.</summary>
public enum SmartIAPStoreType : int
{
    /// <summary>IAP store is not known (Undetected).</summary>
    Unknown = 0,
    /// <summary>IAP store is App Store</summary>
    Apple = 1,
    /// <summary>IAP store is Google</summary>
    Google = 2,
    /// <summary>IAP store is Amazon.</summary>
    Amazon = 3,
    /// <summary>IAP store is Samsung</summary>
    Samsung = 4,
}
