/*
 * Reports player activity to the Garrinia service through MessageSystemWP subscriptions. Power-up
 * activations are counted in instance fields and sent as attribute increments at each pit stop,
 * while layer, tutorial, environment, item and purchase events are set or logged as they arrive.
 * On a Facebook connection the Garrinia user id becomes a salted SHA-256 hash of the Facebook
 * name. Initialize registers every handler, sets IsInitialized and then opens the Garrinia
 * session.
 */
using System;
using System.Text;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using static ElvaRen.Messages.Tentacles2Touch.CoreMessages;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.PowerMessages;
using static ElvaRen.Messages.Tentacles2Touch.Analytics;
using Microsoft.Phone.UserData;
using ElvaRen.Messages.CommerceMessages;
using RenreNex.Phone;
using Lift.Infrastructure;

namespace Tentacles.Native
{
    public class GarriniaIntegration
    {
        /// <summary>
        /// Appended to the Facebook name before hashing so the id given to Garrinia is not the plain
        /// name.
        /// </summary>
        const string salt = "YOUR_SALT_HERE";

        /// <summary>
        /// Counts since the last pit stop; each is reset to 0 once it has been sent.
        /// </summary>
        int Bomb_Use = 0;
        int Berzerk_Use = 0;
        int Shield_Use = 0;
        /// <summary>
        /// Set by Initialize and never cleared here.
        /// </summary>
        public static bool IsInitialized = false;

        public void Initialize()
        {
            MessageSystemWP.Register<ConnectionSucceeded>(OnConnectionSucceeded);
            MessageSystemWP.Register<IAPPurchaseDone>(OnIAPPurchaseDone);
            MessageSystemWP.Register<BeginLayer>(OnLayerUp);
            MessageSystemWP.Register<BombActivated>((BombActivated m) =>
                {
                    Bomb_Use++;
                });
            MessageSystemWP.Register<BezerkActivated>((BezerkActivated m) =>
                {
                    Berzerk_Use++;
                });
            MessageSystemWP.Register<ShieldActivated>((ShieldActivated m) =>
                {
                    Shield_Use++;
                });
            MessageSystemWP.Register<EnterPitStop>(OnEnterPitstop);
            MessageSystemWP.Register<TutorialComplete>(OnTutorialComplete);
            MessageSystemWP.Register<ItemPurchased>(OnItemPurchased);

            IsInitialized = true;
            RenreNex.Phone.Garrinia.SharedInstance.OpenSession();
        }

        private void OnItemPurchased(ItemPurchased message)
        {
            // Offers of any other type fail the cast and are not logged.
            ItemTypeUpgradePair p = message.Offer as ItemTypeUpgradePair;
            if (p != null)
            {
                Garrinia.SharedInstance.EventLogger.LogCustomEvent(p.Category.ToString());
            }
        }

        private void OnTutorialComplete(TutorialComplete obj)
        {
            Garrinia.SharedInstance.GarriniaUser.SetCustomAttribute("TutorialComplete", true);
        }

        void OnEnterPitstop(EnterPitStop obj)
        {
            // Only nonzero counts are sent; three bombs between pit stops add 3 to PowerBombUsed
            // and reset Bomb_Use to 0.
            if (Bomb_Use > 0)
            {
                Garrinia.SharedInstance.GarriniaUser.IncrementCustomAttribute("PowerBombUsed", Bomb_Use);
                Bomb_Use = 0;
            }
            if (Berzerk_Use > 0)
            {
                Garrinia.SharedInstance.GarriniaUser.IncrementCustomAttribute("PowerBerzerkUsed", Berzerk_Use);
                Berzerk_Use = 0;
            }
            if (Shield_Use > 0)
            {
                Garrinia.SharedInstance.GarriniaUser.IncrementCustomAttribute("PowerShieldUsed", Shield_Use);
                Shield_Use = 0;
            }

        }

        void OnLayerUp(BeginLayer message)
        {
            UnityPlayer.UnityApp.BeginInvoke(() =>
            {
                // Read on the Unity thread and carried in a local into the dispatcher call;
                // highest tier 4 sets MaxLayer to 5.
                int layer = SessionHandler.Instance.SaveGame.HighestTierReached + 1;
                Microsoft.ElvaRen.Tentacles2.Win8.PluginBootstrapper.Dispatcher.BeginInvoke(() =>
                {
                    Garrinia.SharedInstance.GarriniaUser.SetCustomAttribute("MaxLayer", layer);
                });

            });
        }

        void OnConnectionSucceeded(ConnectionSucceeded message)
        {
            // only set the garrinia id upon a facebook login. Its fine to do this once per session.
            if (message.Me.Network == SocialAccount.Facebook)
            {
                // Same name always hashes to the same id, so a Facebook user keeps one Garrinia
                // profile across devices.
                string userId = message.Me.Name + salt;

                // The 32-byte digest encodes to 44 Base64 characters ending in one '=', which is
                // trimmed to leave 43.
                System.Security.Cryptography.SHA256Managed crypt = new System.Security.Cryptography.SHA256Managed();
                byte[] crypto = crypt.ComputeHash(Encoding.UTF8.GetBytes(userId));
                userId = Convert.ToBase64String(crypto).TrimEnd('=');

                Garrinia.SharedInstance.ChangeUser(userId);
            }

            // The try covers only the queuing; an exception inside the queued code is not caught
            // here.
            try
            {
                UnityPlayer.UnityApp.BeginInvoke(() =>
                {
                    string env = Core.ConfigurationOverride.Environment;
                    // A null or empty environment leaves the attribute unset.
                    if (!String.IsNullOrEmpty(env))
                    {
                        Microsoft.ElvaRen.Tentacles2.Win8.PluginBootstrapper.Dispatcher.BeginInvoke(() =>
                        {
                            Garrinia.SharedInstance.GarriniaUser.SetCustomAttribute("Environment", env);
                        });
                    }
                });
            }
            catch { }
        }

        void OnIAPPurchaseDone(IAPPurchaseDone message)
        {
            // The price is divided by 100, so an offer price of 199 is logged as 1.99.
            Garrinia.SharedInstance.EventLogger.LogPurchase(
                productId: message.Offer.InAppData.ProductId,
                currencyCode: "USD", //sigh - can only be USD until Garrinia gets its act together
                price: Convert.ToDecimal(message.Offer.Price / 100f));
        }
    }
}
