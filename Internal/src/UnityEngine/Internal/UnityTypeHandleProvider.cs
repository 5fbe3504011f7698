/*
 * Turns a numeric type id into a native-sized handle to a newly created type descriptor. Ids 2861
 * through 2886 each select one descriptor class. That descriptor is allocated, wrapped in a
 * GCHandle and returned in its IntPtr form. Every known id allocates a new descriptor and a new
 * handle on each call, and nothing is kept between calls. Any other id yields 0 instead of
 * throwing. The ids follow the declaration order of the descriptor classes, with one id for each
 * of the 26 classes.
 */
namespace UnityEngine.Internal
{
    /// <summary>
    /// The class is static and has no fields, so calls cannot affect each other.
    /// </summary>
    public static class UnityTypeHandleProvider
    {
        /// <summary>
        /// The returned nint turns back into the descriptor through
        /// GCHandle.FromIntPtr(...).Target. The handle keeps the descriptor reachable by the
        /// garbage collector until GCHandle.Free is called on it, and this method never frees one.
        /// </summary>
        public static nint GetUnityType(int id)
        {
            // The switch works as a flat id-to-class table. A new descriptor needs both its class
            // and a case here. Reusing an id would not compile, because case labels must be
            // unique.
            switch(id) {
                // An unknown id, including zero or any negative value, returns 0 without
                // allocating anything, so in that case there is no handle to free.
                default:
                {
                    return 0;
                }
                // Example: id 2861 allocates a SmartIAPNativeHelperType, whose GetSystemType
                // reports ISmartIAPNativeHelper.
                case 2861:
                {
                    // GCHandle.Alloc without a handle type makes a normal, unpinned handle, so the
                    // descriptor may move in memory but stays alive. ToIntPtr then converts the
                    // handle struct into an integer that fits nint.
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SmartIAPNativeHelperType()));
                }
                case 2862:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SmartIAPAgentType()));
                }
                case 2863:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.BillingSupportedDelegateType()));
                }
                case 2864:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.CompletedTransactionsFailedToRestoreDelegateType()));
                }
                case 2865:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.CompletedTransactionsRestoredDelegateType()));
                }
                case 2866:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.FailedToPostReceiptDelegateType()));
                }
                case 2867:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.ItemAlreadyOwnedDelegateType()));
                }
                case 2868:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.ItemConsumedDelegateType()));
                }
                case 2869:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.ItemDataFailedDelegateType()));
                }
                case 2870:
                {
                    // Example: id 2870 allocates an ItemDataReadyDelegateType, whose GetSystemType
                    // reports SmartIAPAgent.OnItemDataReady_Delegate.
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.ItemDataReadyDelegateType()));
                }
                case 2871:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.ItemFailedToConsumeDelegateType()));
                }
                case 2872:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.OwnedItemReportedDelegateType()));
                }
                case 2873:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.PurchaseCancelledDelegateType()));
                }
                case 2874:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.PurchaseCancelledByStoreDelegateType()));
                }
                case 2875:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.PurchaseCompletedDelegateType()));
                }
                case 2876:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.PurchaseFailedDelegateType()));
                }
                case 2877:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.ReceiptPostedDelegateType()));
                }
                case 2878:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.StoreDetectedDelegateType()));
                }
                case 2879:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SubscriptionSupportedDelegateType()));
                }
                // Ids 2880 and 2881 give the Android and iOS descriptors, whose CreateInstance
                // builds the matching platform class.
                case 2880:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SmartIAPAndroidType()));
                }
                case 2881:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SmartIAPIOSType()));
                }
                case 2882:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SmartIAPItemType()));
                }
                case 2883:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SmartIAPPurchaseInfoType()));
                }
                case 2884:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SmartIAPReceiptType()));
                }
                case 2885:
                {
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SmartIAPStoreSelectionType()));
                }
                case 2886:
                {
                    // The last id, 2886, gives SmartIAPStoreKindType, which reports
                    // SmartIAPStoreType. Id 2887 and above fall to the default case and return 0.
                    return System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc((object)new UnityEngine.Internal.Types.SmartIAPStoreKindType()));
                }
            }
        }
    }
}
