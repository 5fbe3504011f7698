/*
 * Connects the Windows Store in-app purchase API to the app's message system. Initialize registers
 * handlers for purchase and product-data requests, loads a test receipt when local mock files
 * exist, then fills inAppData from the store listing and reports fulfillment for consumables. A
 * purchase request asks the store for a receipt, swaps in the test receipt if one was loaded,
 * validates it with RecepitValidator, and replies with an IAPPurchaseDone message of Success or
 * Fail. inAppData and _testReceipt are written by Initialize and read by the message handlers.
 */
using System.IO;
using ElvaRen.Framework;
using ElvaRen.Messages;
using CommerceMessages = ElvaRen.Messages.CommerceMessages;
using Windows.ApplicationModel.Store;

namespace Microsoft.ElvaRen.Tentacles2.Win8
{
    public class WindowsStoreIntegration
    {
        private LicenseInformation _licenseInformation;
        private string _testReceipt;

        private ProductData[] inAppData;

        public async void Initialize()
        {
            // Handlers are registered before the awaited listing load, so a GetInAppData message
            // arriving first is answered with a null inAppData.
            MessageSystemWP.Register<CommerceMessages.PurchaseIAP>(BeginPurchaseIAP);
            MessageSystemWP.Register<CommerceMessages.GetInAppData>(GetInAppData);

            #region Testing Tentacles Code
            // The mock files will be present in the Testing Sandbox Version only
            // This will activate the testing code
            try
            {
                // This file's contents are read and thrown away, so it only checks that the file
                // exists. If it is missing, the FileNotFoundException also skips loading the test
                // receipt.
                using (var file = File.OpenText("WindowsStoreMockProducts.xml"))
                {
                    file.ReadToEnd();
                }

                using (var file = File.OpenText("WindowsStoreTestReceipt.xml"))
                {
                    // When this text is not blank, DoPurchaseIAP validates it in place of every
                    // real store receipt.
                    _testReceipt = file.ReadToEnd();
                }
            }
            catch (FileNotFoundException) { }
            #endregion Testing Tentacles Code

            // Any exception while loading the listing is swallowed, and inAppData stays unset.
            try
            {
                var listingInformation = await CurrentApp.LoadListingInformationAsync();
                if (listingInformation != null)
                {
                    // The array is sized to the listing count and filled in the order the listings
                    // are enumerated.
                    inAppData = new ProductData[listingInformation.ProductListings.Count];
                    var i = 0;
                    foreach (var product in listingInformation.ProductListings)
                    {
                        inAppData[i++] = new ProductData
                        {
                            FormattedPrice = product.Value.FormattedPrice,
                            Name = product.Value.Name,
                            ProductId = product.Value.ProductId,
                            IsConsumable = (product.Value.ProductType == ProductType.Consumable),
                        };

                        // At startup every consumable is reported fulfilled, which clears
                        // consumable purchases that were never fulfilled. A failure for one
                        // product is ignored so the loop continues.
                        if (product.Value.ProductType == ProductType.Consumable)
                        {
                            try
                            {
                                CurrentApp.ReportProductFulfillment(product.Value.ProductId);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }
        }

        private void GetInAppData(CommerceMessages.GetInAppData message)
        {
            // The array is sent as it is, which may be null.
            MessageSystemWP.Send(new CommerceMessages.ReceivedInAppData(inAppData));
        }


        private void BeginPurchaseIAP(CommerceMessages.PurchaseIAP message)
        {
            DoPurchaseIAP(message);
        }

        private async void DoPurchaseIAP(CommerceMessages.PurchaseIAP message)
        {
            try
            {
                // The true argument asks the store to return a receipt string. A null or empty
                // receipt is treated as a failed purchase.
                var receipt = await CurrentApp.RequestProductPurchaseAsync(message.Offer.InAppData.ProductId, true);

                if (string.IsNullOrEmpty(receipt))
                {
                    MessageSystemWP.Send(new CommerceMessages.IAPPurchaseDone(message.Offer, CommerceMessages.IAPPurchaseDone.PurchaseStatus.Fail));
                    return;
                }

                // Validating Purchase with Lift Server
                if (!string.IsNullOrWhiteSpace(_testReceipt))
                    receipt = _testReceipt;

                // The callback runs when the validation request completes. By then this method has
                // already returned.
                var recepitValidator = new RecepitValidator(receipt, message.Offer);
                recepitValidator.Validate(
                    success =>
                    {
                        if (success)
                        {
                            // Consumable IAP Registration
                            if (message.Offer.InAppData.IsConsumable)
                            {
                                // A consumable is reported fulfilled only after validation
                                // succeeds. A failed validation leaves it unfulfilled until the
                                // next Initialize reports it.
                                CurrentApp.ReportProductFulfillment(message.Offer.InAppData.ProductId);
                            }
                            MessageSystemWP.Send(new CommerceMessages.IAPPurchaseDone(message.Offer, CommerceMessages.IAPPurchaseDone.PurchaseStatus.Success));
                        }
                        else
                        {
                            MessageSystemWP.Send(new CommerceMessages.IAPPurchaseDone(message.Offer, CommerceMessages.IAPPurchaseDone.PurchaseStatus.Fail));
                        }
                    }
                    );
            }
            catch
            {
                // An exception from the store call or from starting validation is reported as a
                // failed purchase for the same offer.
                MessageSystemWP.Send(new CommerceMessages.IAPPurchaseDone(message.Offer, CommerceMessages.IAPPurchaseDone.PurchaseStatus.Fail));
            }
        }


    }
}
