/*
 * Declares the payload structs for commerce events: vault errors and changes, purchases, free gold
 * grants, in-app purchase requests and outcomes, offline sync credit, and in-app product data
 * requests and replies. Each carrier sets its fields only in its constructor, except
 * ReceivedInAppData, whose array field stays writable. GetInAppData and VaultChanged carry no
 * data.
 */
using ElvaRen.Framework;
using ElvaRen.Tentacles2Touch;

namespace ElvaRen.Messages
{
	namespace CommerceMessages
	{
		public struct VaultError : Message
		{
			public readonly string Message;

			public VaultError(string message)
			{
				Message = message;
			}
		}

		public struct ItemPurchased : Message
		{
			public readonly IOffer Offer;

			/// <summary>
			/// The gold spent on a purchase is split into a free part and a paid part.
			/// </summary>
			public readonly int FreeGoldSpend;

			public readonly int PaidGoldSpend;

			public ItemPurchased(IOffer offer, int freeGoldSpend, int paidGoldSpend)
			{
				Offer = offer;
				FreeGoldSpend = freeGoldSpend;
				PaidGoldSpend = paidGoldSpend;
			}
		}

		public struct FreeGoldAdded : Message
		{
			public readonly string Reason;

			public readonly int AmountAdded;

			public FreeGoldAdded(string reason, int amountAdded)
			{
				Reason = reason;
				AmountAdded = amountAdded;
			}
		}

		public struct PurchaseIAP : Message
		{
			public readonly IInAppPurchasable Offer;

			public PurchaseIAP(IInAppPurchasable offer)
			{
				Offer = offer;
			}
		}

		public struct IAPPurchaseDone : Message
		{
			/// <summary>
			/// Each status has an explicit number, so its integer value stays fixed even if members
			/// are reordered.
			/// </summary>
			public enum PurchaseStatus
			{
				Success = 0,
				Cancelled = 1,
				Fail = 2,
				AlreadyPurchased = 3,
				Offline = 4,
				SyncNeeded = 5,
				NotAvailable = 6,
				XBoxNeeded = 7
			}

			public readonly IInAppPurchasable Offer;

			public readonly PurchaseStatus Status;

			public IAPPurchaseDone(IInAppPurchasable offer, PurchaseStatus status)
			{
				Offer = offer;
				Status = status;
			}
		}

		public struct OfflineSyncCredit : Message
		{
			public readonly int Amount;

			public OfflineSyncCredit(int amount)
			{
				Amount = amount;
			}
		}

		public struct ReceivedInAppData : Message
		{
			public ProductData[] InAppData;

			public ReceivedInAppData(ProductData[] inAppData)
			{
				InAppData = inAppData;
			}
		}
		/// <summary>
		/// No fields; sending the message is the whole request.
		/// </summary>
		public struct GetInAppData : Message
		{
		}
		public struct VaultChanged : Message
		{
		}
	}
}
