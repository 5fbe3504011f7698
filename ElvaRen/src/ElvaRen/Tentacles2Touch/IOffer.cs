/*
 * Defines the settable terms of a priced store offer, and extends them with platform product data
 * and a message for a completed in-app purchase.
 */
using ElvaRen.Messages;
using ElvaRen.Framework.Localization;

namespace ElvaRen.Tentacles2Touch
{
    public interface IOffer
    {
        string Key { get; set; }
        string ItemBundleKey { get; set;  }
        int Price { get; set; }
        int Quantity { get; set; }
        int Priority { get; set; }
        float Discount { get; set; }
        bool OneTimeBuy { get; set; }
    }

    public interface IInAppPurchasable : IOffer
    {
        ElvaRen.Messages.ProductData InAppData { get; set; }
        /// <summary>
        /// Only a getter is declared, so callers cannot set this message through the interface.
        /// </summary>
        LocalizedString PurchasedMessage { get; }
    }

}
