/*
 * Sends a store purchase receipt to a server validation endpoint and reports the result through a
 * callback. Validate keeps the callback, posts JSON holding the receipt and a WINDOWS device type
 * to the configured base URL, and the completion handler passes the callback true or false.
 */
using System;

namespace Microsoft.ElvaRen.Tentacles2.Win8
{
    internal class RecepitValidator
    {
        private readonly string _receipt;

        private readonly global::ElvaRen.Tentacles2Touch.IInAppPurchasable _offer;
        /// <summary>
        /// Set by Validate before the request is posted, so it is already assigned when the
        /// completion handler runs.
        /// </summary>
        private Action<bool> _responseAction;

        public RecepitValidator(string receipt, global::ElvaRen.Tentacles2Touch.IInAppPurchasable offer)
        {
            _receipt = receipt;
            _offer = offer;
        }

        public void Validate(Action<bool> response)
        {
            _responseAction = response;
            var serviceRequest = new global::Lift.Infrastructure.ServiceRequest();
            serviceRequest.CompletedCallback += ServiceRequestOnOnComplete;
            var url = new Uri(global::Lift.Infrastructure.InfrastructureManager.Instance.VersionData.BaseUrl + "/2.0/receipt/validate");
            // The anonymous type's property names become the JSON keys, for example
            // {"deviceType":"WINDOWS","receipt":"..."}.
            var receipt = new { deviceType = "WINDOWS", receipt = _receipt };
            var postData = JsonFx.Json.JsonWriter.Serialize(receipt);
            serviceRequest.HttpPost2(url, postData, global::Lift.Infrastructure.InfrastructureManager.Instance.VersionData, global::Lift.Infrastructure.InfrastructureManager.Instance.UserProfile, false);
        }

        private void ServiceRequestOnOnComplete(global::Lift.Infrastructure.ServiceRequest request, ref bool logError)
        {
            // Only status 200 counts as valid; any other code, including other 2xx codes, gives
            // false.
            _responseAction((int)request.StatusCode == 200);
        }
    }
}
