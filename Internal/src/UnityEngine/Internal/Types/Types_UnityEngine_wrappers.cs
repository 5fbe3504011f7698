/*
 * Describes each SmartIAP type to the runtime through one sealed TypeDescriptorBase subclass per
 * type. GetSystemType returns the described System.Type. For the agent, the two platform classes
 * and the item, purchase-info and receipt classes, CreateInstance also builds an object by passing
 * a zero nuint to that class's constructor. The interface, the seventeen SmartIAPAgent delegate
 * types and the two enums override only GetSystemType, so creating them is left to the base class.
 * UnityTypeHandleProvider.GetUnityType creates these descriptors by numeric id, and the
 * descriptors hold no fields or shared state.
 */
namespace UnityEngine.Internal.Types
{
    /// <summary>
    /// Describes the ISmartIAPNativeHelper interface. It has no CreateInstance override, and an
    /// interface cannot be built with new, so only its type is reported and creation is whatever
    /// the base class does.
    /// </summary>
    public sealed class SmartIAPNativeHelperType : UnityEngine.Internal.TypeDescriptorBase
    {
        public override System.Type GetSystemType()
        {
            return typeof(global::ISmartIAPNativeHelper);
        }
    }
    /// <summary>
    /// Describes SmartIAPAgent. Unlike the delegate descriptors that follow, it can also build an
    /// instance.
    /// </summary>
    public sealed class SmartIAPAgentType : UnityEngine.Internal.TypeDescriptorBase
    {
        /// <summary>
        /// Each call returns a new SmartIAPAgent made through its nuint constructor with the value
        /// zero; what that argument does is decided by that constructor.
        /// </summary>
        public override object CreateInstance()
        {
            return (new global::SmartIAPAgent(((nuint)(0UL))));
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent);
        }
    }
    /// <summary>
    /// The seventeen delegate descriptors from here through SubscriptionSupportedDelegateType share
    /// one shape: an empty explicit constructor, a GetSystemType that returns a nested delegate
    /// type of SmartIAPAgent, and no CreateInstance.
    /// </summary>
    public sealed class BillingSupportedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        /// <summary>
        /// This empty constructor behaves the same as the implicit one that the agent, platform and
        /// interface descriptors get, so removing it would not change how this code creates the
        /// descriptor.
        /// </summary>
        public BillingSupportedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            // typeof yields the same Type object on every call, so repeated calls and separate
            // descriptor instances always report an identical delegate type.
            return typeof(global::SmartIAPAgent.OnBillingSupported_Delegate);
        }
    }
    public sealed class CompletedTransactionsFailedToRestoreDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public CompletedTransactionsFailedToRestoreDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnCompletedTransactionsFailedToRestore_Delegate);
        }
    }
    public sealed class CompletedTransactionsRestoredDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public CompletedTransactionsRestoredDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnCompletedTransactionsRestored_Delegate);
        }
    }
    public sealed class FailedToPostReceiptDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public FailedToPostReceiptDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnFailedToPostReceipt_Delegate);
        }
    }
    public sealed class ItemAlreadyOwnedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public ItemAlreadyOwnedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnItemAlreadyOwned_Delegate);
        }
    }
    public sealed class ItemConsumedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public ItemConsumedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnItemConsumed_Delegate);
        }
    }
    public sealed class ItemDataFailedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public ItemDataFailedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnItemDataFailed_Delegate);
        }
    }
    public sealed class ItemDataReadyDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public ItemDataReadyDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnItemDataReady_Delegate);
        }
    }
    public sealed class ItemFailedToConsumeDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public ItemFailedToConsumeDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnItemFailedToConsume_Delegate);
        }
    }
    public sealed class OwnedItemReportedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public OwnedItemReportedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnOwnedItemReported_Delegate);
        }
    }
    public sealed class PurchaseCancelledDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public PurchaseCancelledDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnPurchaseCancelled_Delegate);
        }
    }
    /// <summary>
    /// PurchaseCancelledByStore is a separate delegate type from PurchaseCancelled, and each has
    /// its own descriptor and id, so the two are described independently.
    /// </summary>
    public sealed class PurchaseCancelledByStoreDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public PurchaseCancelledByStoreDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnPurchaseCancelledByStore_Delegate);
        }
    }
    public sealed class PurchaseCompletedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public PurchaseCompletedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnPurchaseCompleted_Delegate);
        }
    }
    public sealed class PurchaseFailedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public PurchaseFailedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnPurchaseFailed_Delegate);
        }
    }
    public sealed class ReceiptPostedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public ReceiptPostedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnReceiptPosted_Delegate);
        }
    }
    public sealed class StoreDetectedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public StoreDetectedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnStoreDetected_Delegate);
        }
    }
    public sealed class SubscriptionSupportedDelegateType : UnityEngine.Internal.TypeDescriptorBase
    {
        public SubscriptionSupportedDelegateType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAgent.OnSubscriptionSupported_Delegate);
        }
    }
    /// <summary>
    /// The Android and iOS descriptors mirror SmartIAPAgentType: they have no explicit constructor,
    /// a CreateInstance that passes zero, and a GetSystemType that returns their own class.
    /// </summary>
    public sealed class SmartIAPAndroidType : UnityEngine.Internal.TypeDescriptorBase
    {
        public override object CreateInstance()
        {
            return (new global::SmartIAPAndroid(((nuint)(0UL))));
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPAndroid);
        }
    }
    public sealed class SmartIAPIOSType : UnityEngine.Internal.TypeDescriptorBase
    {
        public override object CreateInstance()
        {
            return (new global::SmartIAPIOS(((nuint)(0UL))));
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPIOS);
        }
    }
    /// <summary>
    /// The item, purchase-info and receipt descriptors add an empty explicit constructor, but
    /// otherwise create and report their type the same way as the platform descriptors.
    /// </summary>
    public sealed class SmartIAPItemType : UnityEngine.Internal.TypeDescriptorBase
    {
        public SmartIAPItemType()
        {
        }
        public override object CreateInstance()
        {
            // Nothing is cached here, so two calls give two distinct SmartIAPItem objects, each
            // built with a zero nuint.
            return (new global::SmartIAPItem(((nuint)(0UL))));
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPItem);
        }
    }
    public sealed class SmartIAPPurchaseInfoType : UnityEngine.Internal.TypeDescriptorBase
    {
        public SmartIAPPurchaseInfoType()
        {
        }
        public override object CreateInstance()
        {
            return (new global::SmartIAPPurchaseInfo(((nuint)(0UL))));
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPPurchaseInfo);
        }
    }
    public sealed class SmartIAPReceiptType : UnityEngine.Internal.TypeDescriptorBase
    {
        public SmartIAPReceiptType()
        {
        }
        public override object CreateInstance()
        {
            return (new global::SmartIAPReceipt(((nuint)(0UL))));
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPReceipt);
        }
    }
    /// <summary>
    /// Describes the SmartIAPStoreSelection enum, which has AutoDetect = 0, Google, Amazon and
    /// Samsung but no value 1. It reports the type only.
    /// </summary>
    public sealed class SmartIAPStoreSelectionType : UnityEngine.Internal.TypeDescriptorBase
    {
        public SmartIAPStoreSelectionType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPStoreSelection);
        }
    }
    /// <summary>
    /// Despite its name, this descriptor reports SmartIAPStoreType, the enum that adds Unknown = 0
    /// and Apple = 1. What GetSystemType returns decides what is described, not the class name.
    /// </summary>
    public sealed class SmartIAPStoreKindType : UnityEngine.Internal.TypeDescriptorBase
    {
        public SmartIAPStoreKindType()
        {
        }
        public override System.Type GetSystemType()
        {
            return typeof(global::SmartIAPStoreType);
        }
    }
}
