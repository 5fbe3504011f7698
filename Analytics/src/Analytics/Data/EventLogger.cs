using System;
using System.Collections.Generic;

using RenreNex.PCL;

namespace Analytics.Data
{
    /// <summary>
    /// Event logger implements the IEventLogger interface and provides the platform-independent functionality needed for logging events using the Garrinia
    /// PCL APIs. This class should be consumed as a dependency by the platform-specific APIs, which provide the public developer-facing
    /// APIs.
    /// </summary>
    public class EventLogger : IEventLogger
    {
        private const int MaxEventLength = 255;

        // State
        private readonly ISessionController _platformBridge;

        // ISO 4217 currency codes from http://en.wikipedia.org/wiki/ISO_4217#Active_codes.
        private static readonly HashSet<string> ISO4217CurrencyCodes;

        /// <summary>
        /// Constructs a new Garrinia EventLogger.
        /// </summary>
        /// <param name="platformBridge">The bridge back to the platform-specific implementation.</param>
        public EventLogger(ISessionController platformBridge)
        {
            _platformBridge = platformBridge;
        }

        /// <summary>
        /// Only these codes pass LogPurchase; codes must be upper case, matching the normalisation
        /// there.
        /// </summary>
        private static HashSet<string> GetSupportedCurrencyCodes()
        {
            var currencies = new HashSet<string>();
            currencies.Add("BRL");
            currencies.Add("CAD");
            currencies.Add("CZK");
            currencies.Add("CHF");
            currencies.Add("DKK");
            currencies.Add("EUR");
            currencies.Add("GBP");
            currencies.Add("HKD");
            currencies.Add("HUF");
            currencies.Add("ILS");
            currencies.Add("INR");
            currencies.Add("JPY");
            currencies.Add("KRW");
            currencies.Add("MXN");
            currencies.Add("NOK");
            currencies.Add("NZD");
            currencies.Add("PLN");
            currencies.Add("RUB");
            currencies.Add("SEK");
            currencies.Add("SGD");
            currencies.Add("TWD");
            currencies.Add("USD");
            return currencies;
        }

        /// <summary>
        /// The set is built once per process before any instance uses it, and its contents never
        /// change after that.
        /// </summary>
        static EventLogger()
        {
            ISO4217CurrencyCodes = GetSupportedCurrencyCodes();
        }

        /// <summary>
        /// Log that the specified custom event was triggered.
        /// </summary>
        /// <param name="eventName">The name of the event to record. Names longer than 255 characters are truncated.</param>
        /// <returns>Returns true if the event is logged successfully.</returns>
        public bool LogCustomEvent(string eventName)
        {
            try
            {
                // Null or empty names are rejected without reaching the error handler.
                if (string.IsNullOrEmpty(eventName))
                {
                    return false;
                }
                // Over-long names are cut rather than rejected, e.g. a 300-character name keeps
                // its first 255 characters.
                if (eventName.Length > MaxEventLength)
                {
                    eventName = eventName.Substring(0, MaxEventLength);
                }
                _platformBridge.RecordEvent(AnalyticsEvent.CreateCustomEvent(eventName));
                return true;
            }
            catch (Exception innerException)
            {
                _platformBridge.HandleError(innerException);
                return false;
            }
        }

        /// <summary>
        /// Logs an in-app purchase.
        /// </summary>
        /// <param name="productId">The product identifier.</param>
        /// <param name="currencyCode">The currency code using 
        /// <a href="http://en.wikipedia.org/wiki/ISO_4217#Active_codes">ISO 4217 currency codes standard</a>.</param>
        /// <param name="price">The price in the given currency.</param>
        /// <returns>Returns true if the event is logged successfully.</returns>
        public bool LogPurchase(string productId, string currencyCode, decimal price)
        {
            try
            {
                if (String.IsNullOrEmpty(productId))
                {
                    return false;
                }
                if (String.IsNullOrEmpty(currencyCode))
                {
                    return false;
                }
                // Trimming and upper-casing make " usd " match "USD"; a whitespace-only code
                // passes the empty check above but becomes "" here and is rejected by the lookup.
                currencyCode = currencyCode.Trim().ToUpper();
                if (!ISO4217CurrencyCodes.Contains(currencyCode))
                {
                    return false;
                }
                // Zero is accepted, so free purchases are still logged; only negative prices are
                // refused.
                if (price < 0)
                {
                    return false;
                }

                // The product id is trimmed only after validation, so a whitespace-only id is
                // still sent as an empty string.
                productId = productId.Trim();
                _platformBridge.RecordEvent(AnalyticsEvent.CreatePurchase(productId, currencyCode, price));
                return true;
            }

            catch (Exception innerException)
            {
                _platformBridge.HandleError(innerException);
                return false;
            }
        }

        /// <summary>
        /// Logs a the feedback-displayed event.
        /// </summary>
        public bool LogFeedbackDisplayed()
        {
            try
            {
                _platformBridge.RecordEvent(AnalyticsEvent.CreateFeedbackDisplayedEvent());
                return true;
            }
            catch (Exception innerException)
            {
                _platformBridge.HandleError(innerException);
                return false;
            }
        }
        
        /// <summary>
        /// Logs a feed-displayed event.
        /// </summary>
        public bool LogFeedDisplayed()
        {
            try
            {
                _platformBridge.RecordEvent(AnalyticsEvent.CreateFeedDisplayedEvent());
                return true;
            }
            catch (Exception innerException)
            {
                _platformBridge.HandleError(innerException);
                return false;
            }
        }

        /// <summary>
        /// Logs an impression event for the provided card ID.
        /// </summary>
        public bool LogFeedCardImpression(String cardId)
        {
            try
            {
                // The card id is not checked, so null or empty ids go straight to the event
                // factory.
                _platformBridge.RecordEvent(AnalyticsEvent.CreateCardImpressions(new string[] { cardId }));
                return true;
            }
            catch (Exception innerException)
            {
                _platformBridge.HandleError(innerException);
                return false;
            }
        }

        /// <summary>
        /// Logs a click event for the provided card ID.
        /// </summary>
        public bool LogFeedCardClick(String cardId)
        {
            try
            {
                _platformBridge.RecordEvent(AnalyticsEvent.CreateCardClicks(new string[] { cardId }));
                return true;
            }
            catch (Exception innerException)
            {
                _platformBridge.HandleError(innerException);
                return false;
            }
        }

        /// <summary>
        /// Logs that a push notification was opened.
        /// </summary>
        /// <param name="campaignId">The campaign ID parsed from the push notification payload.</param>
        public bool LogPushNotificationOpened(String campaignId)
        {
            try
            {
                // The campaign id is passed through unchecked; any rejection depends on
                // CreatePushClick throwing, which lands in the catch below.
                _platformBridge.RecordEvent(AnalyticsEvent.CreatePushClick(campaignId));
                return true;
            }
            catch (Exception innerException)
            {
                _platformBridge.HandleError(innerException);
                return false;
            }
        }
    }
}
