// Stands in for Windows.ApplicationModel.Store (WinRT) on Windows Phone 8: the store as seen by the app
// (CurrentApp). Nothing has been paid for: the app's licence is a trial that is not active, a purchase is
// refused (no receipt), and the listing holds each product the app has asked the store about, with no price.
// Only a test's own call (PaidForTest, internal) makes it answer as paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Windows.ApplicationModel.Store
{
    public enum ProductType
    {
        Unknown,
        Consumable,
    }

    public sealed class ProductListing
    {
        internal ProductListing(string productId)
        {
            ProductId = productId;
            Name = productId;
            FormattedPrice = string.Empty;
            ProductType = ProductType.Unknown;
        }

        public string ProductId { get; private set; }
        public string Name { get; private set; }
        public string FormattedPrice { get; private set; }
        public ProductType ProductType { get; private set; }
    }

    public sealed class ListingInformation
    {
        internal ListingInformation(IReadOnlyDictionary<string, ProductListing> productListings)
        {
            ProductListings = productListings;
        }

        public IReadOnlyDictionary<string, ProductListing> ProductListings { get; private set; }
    }

    public sealed class LicenseInformation
    {
        internal LicenseInformation(bool paid)
        {
            IsActive = paid;
            IsTrial = !paid;
        }

        public bool IsActive { get; private set; }
        public bool IsTrial { get; private set; }
    }

    public static class CurrentApp
    {
        private static readonly List<string> askedFor = new List<string>();

        /// <summary>Test hook: set only by a test, to have the store answer as paid.</summary>
        internal static bool PaidForTest { get; set; }

        /// <summary>The app's id in the store; the app's manifest is missing, so it has none.</summary>
        public static Guid AppId { get { return Guid.Empty; } }

        public static LicenseInformation LicenseInformation { get { return new LicenseInformation(PaidForTest); } }

        public static Task<ListingInformation> LoadListingInformationAsync()
        {
            Dictionary<string, ProductListing> listings;
            lock (askedFor)
                listings = askedFor.ToDictionary(id => id, id => new ProductListing(id));
            WindowsPhone.Screen.Show("store listing: " + listings.Count + " product(s)");
            return Task.FromResult(new ListingInformation(listings));
        }

        /// <summary>Refused: answers with no receipt (an empty string), unless a test made the store paid.</summary>
        public static Task<string> RequestProductPurchaseAsync(string productId, bool includeReceipt)
        {
            AskedFor(productId);
            if (!PaidForTest)
            {
                WindowsPhone.Screen.Show("store refuses the purchase of " + productId);
                return Task.FromResult(string.Empty);
            }
            WindowsPhone.Screen.Show("store sells " + productId);
            return Task.FromResult(includeReceipt
                ? "<Receipt><ProductReceipt ProductId=\"" + productId + "\" PurchaseDate=\"" + DateTime.UtcNow.ToString("o") + "\" /></Receipt>"
                : string.Empty);
        }

        public static void ReportProductFulfillment(string productId)
        {
            AskedFor(productId);
            WindowsPhone.Screen.Show("store: " + productId + " fulfilled");
        }

        private static void AskedFor(string productId)
        {
            lock (askedFor)
                if (!askedFor.Contains(productId))
                    askedFor.Add(productId);
        }
    }
}
