/*
 * Shows the purchasable gold items as entries in a scrollable table and reacts to in-app purchase
 * results with info dialogs. Start marks the controller ready and subscribes to purchase results.
 * Each later enable rebuilds the entries from GoldItems and repositions the table one frame later.
 * Disabling hides every entry; the pooled entries are kept for reuse. Because Unity calls OnEnable
 * before Start, the first enable builds no entries and only requests a network status update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElvaRen.Framework;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Messages.Tentacles2Touch.WindowsMessages;
using ElvaRen.Tentacles2Touch;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    public class GoldItemsController : MonoBehaviour
    {
        protected internal GoldItemsController(System.UIntPtr dummy) : base(dummy) { }
        public UIScrollView ParentDraggable;
        public UIFastTable ParentTable;

        public GameObject InitialEntry;
        public ItemType[] GoldItems;
        public UIScrollBar scrollbar;

        private readonly List<GameObject> goldEntries = new List<GameObject>();
        /// <summary>
        /// Set in Start; it gates setup in OnEnable, so entries are built only on enables after the
        /// first.
        /// </summary>
        private bool initialized;


        void Start()
        {
            initialized = true;
            ElvaRen.Framework.MessageSystem.Register<IAPPurchaseDone>(this.OnIAPDone, this.gameObject);
        }


        void OnEnable()
        {
            if (initialized)
            {
                SetupItems();
                // The reposition waits until the end of the frame so the entries just activated
                // are there when the table lays them out and the scroll view resets.
                StartCoroutine(WaitForReposition());
            }

            // Sent on every enable, whether or not entries were rebuilt.
            ElvaRen.Framework.MessageSystem.Send<RequestNetworkStatusChanged>(new RequestNetworkStatusChanged(), null);
        }

        IEnumerator WaitForReposition()
        {
            yield return new WaitForEndOfFrame();
            ParentTable.Reposition();
            ParentDraggable.ResetPosition();
        }


        void OnIAPDone(IAPPurchaseDone message)
        {
            switch (message.Status)
            {
                case IAPPurchaseDone.PurchaseStatus.Success:
                    // A success shows a dialog only when the offer carries non-empty purchased
                    // text; otherwise nothing is shown.
                    if (message.Offer.PurchasedMessage != null && !string.IsNullOrEmpty(message.Offer.PurchasedMessage.Text))
                    {
                        ElvaRen.Framework.MessageSystem.Send<ShowInfoDialouge>(new ShowInfoDialouge(GlobalLocalizationsManager.Instance.IAPS.IAPPurchasedTitle, message.Offer.PurchasedMessage, GlobalLocalizationsManager.Instance.IAPS.IAPPurchasedOK, null), null);
                    }
                    break;

                // Cancelled, failed and already-purchased results show nothing here.
                case IAPPurchaseDone.PurchaseStatus.Cancelled:
                    break;

                case IAPPurchaseDone.PurchaseStatus.Fail:
                    break;

                case IAPPurchaseDone.PurchaseStatus.AlreadyPurchased:
                    break;

                case IAPPurchaseDone.PurchaseStatus.Offline:
                    ElvaRen.Framework.MessageSystem.Send<ShowInfoDialouge>(new ShowInfoDialouge(GlobalLocalizationsManager.Instance.IAPS.IapFailedOfflineMessage, GlobalLocalizationsManager.Instance.IAPS.IapFailedOfflineOK, null), null);
                    break;
                case IAPPurchaseDone.PurchaseStatus.SyncNeeded:
                    ElvaRen.Framework.MessageSystem.Send<ShowInfoDialouge>(new ShowInfoDialouge(GlobalLocalizationsManager.Instance.IAPS.SyncNeededForIAP, GlobalLocalizationsManager.Instance.IAPS.SyncNeededForIAPOK, null), null);
                    break;
                case IAPPurchaseDone.PurchaseStatus.NotAvailable:
                    // Uses the sync-needed OK text as the button label for the not-available
                    // dialog.
                    ElvaRen.Framework.MessageSystem.Send<ShowInfoDialouge>(new ShowInfoDialouge(GlobalLocalizationsManager.Instance.IAPS.IAPNotAvailable, GlobalLocalizationsManager.Instance.IAPS.SyncNeededForIAPOK, null), null);
                    break;
                case IAPPurchaseDone.PurchaseStatus.XBoxNeeded:
                    ElvaRen.Framework.MessageSystem.Send<ShowInfoDialouge>(new ShowInfoDialouge(GlobalLocalizationsManager.Instance.IAPS.IAPNeedsXbox, GlobalLocalizationsManager.Instance.IAPS.IapFailedOfflineOK, null), null);
                    break;
                default:
                    // Any status not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }


        }



        /// <summary>
        /// Walks GoldItems and fills pooled entries in order, creating a new clone from
        /// InitialEntry only when the pool runs out. currentEntry counts the shown entries, while i
        /// is the item's index. For example, with three items where the second has NotAvailableOnWP
        /// set, two entries are used, named "1_0ItemPanel" and "1_2ItemPanel". The pool never
        /// shrinks, and surplus entries stay inactive because OnDisable hid them.
        /// </summary>
        private void SetupItems()
        {
            int currentEntry = 0;

            for (int i = 0; i < GoldItems.Length; i++)
            {
                ItemType item = GoldItems[i];

                if (item.NotAvailableOnWP) continue;

                GameObject entry = null;

                if (goldEntries.Count == currentEntry)
                {
                    entry = Instantiate(InitialEntry) as GameObject;

                    goldEntries.Add(entry);

                    // After reparenting under the table, the template's local position, scale and
                    // rotation are copied so the clone sits like InitialEntry.
                    entry.transform.parent = ParentTable.transform;
                    entry.transform.localPosition = InitialEntry.transform.localPosition;
                    entry.transform.localScale = InitialEntry.transform.localScale;
                    entry.transform.localRotation = InitialEntry.transform.localRotation;
                }
                else
                {
                    entry = goldEntries[currentEntry];
                }

                entry.name = "1_" + i + "ItemPanel";

                SetFSMData(entry, item);

                // Reactivation is needed because OnDisable deactivated every pooled entry.
                entry.gameObject.SetActive(true);
                currentEntry++;
            }
        }

        /// <summary>
        /// Hands the item to the entry's PlayMaker FSM through its "ItemType" object variable. The
        /// entry must have a PlayMakerFSM with that variable.
        /// </summary>
        void SetFSMData(GameObject entry, ItemType item)
        {
            var pm = entry.GetComponent<PlayMakerFSM>();

            pm.FsmVariables.FindFsmObject("ItemType").Value = item;
        }

        void OnDisable()
        {
            for (int i = 0; i < goldEntries.Count; i++)
            {
                goldEntries[i].gameObject.SetActive(false);
            }
        }

    }
}
