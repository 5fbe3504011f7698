// Written from its callers (the plug-in's type descriptors): the in-app-purchase plug-in's agent, the object in the
// plug-in's scene that the store's callbacks are delivered to, with one delegate type per callback.
using System;
using UnityEngine;

public class SmartIAPAgent : MonoBehaviour
{
    public delegate void OnBillingSupported_Delegate(bool supported);
    public delegate void OnCompletedTransactionsFailedToRestore_Delegate(string error);
    public delegate void OnCompletedTransactionsRestored_Delegate();
    public delegate void OnFailedToPostReceipt_Delegate(string error);
    public delegate void OnItemAlreadyOwned_Delegate(string sku);
    public delegate void OnItemConsumed_Delegate(string sku);
    public delegate void OnItemDataFailed_Delegate(string error);
    public delegate void OnItemDataReady_Delegate(SmartIAPItem[] items);
    public delegate void OnItemFailedToConsume_Delegate(string sku);
    public delegate void OnOwnedItemReported_Delegate(SmartIAPReceipt receipt);
    public delegate void OnPurchaseCancelled_Delegate(string sku);
    public delegate void OnPurchaseCancelledByStore_Delegate(string sku);
    public delegate void OnPurchaseCompleted_Delegate(SmartIAPPurchaseInfo purchase);
    public delegate void OnPurchaseFailed_Delegate(string error);
    public delegate void OnReceiptPosted_Delegate(SmartIAPReceipt receipt);
    public delegate void OnStoreDetected_Delegate(SmartIAPStoreType store);
    public delegate void OnSubscriptionSupported_Delegate(bool supported);

    public SmartIAPAgent()
    {
    }

    protected internal SmartIAPAgent(UIntPtr dummy) : base(dummy)
    {
    }
}
