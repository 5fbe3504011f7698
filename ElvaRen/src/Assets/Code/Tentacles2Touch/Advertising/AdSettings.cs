/*
 * A ScriptableObject asset of ad and cross-platform promotion settings.
 * CrossPlatformPromotionHandler loads it from Resources under the name "AdSettings" and reads the
 * cross-platform fields.
 */
using UnityEngine;
using ElvaRen.Framework.Localization;

namespace Assets.Code.Tentacles2Touch.Advertising
{
    public class AdSettings : ScriptableObject
    {
        public int AdStartingPitstop = 2;
        public int PitstopsBetweenAds = 1;
        public float SecondsDelayBeforeShowingAd = 0.5f;

        public string ApplicationIdWP;
        [OverwriteObjectOnSync]
        public AdUnit[] AdUnitsWP;

        public string ApplicationIdWin8;
        [OverwriteObjectOnSync]
        public AdUnit[] AdUnitsWin8;

        /// <summary>
        /// The handler tests this for equality against its pitstop counter, and that counter is at
        /// least 1 when tested. A value of 0 or below therefore never shows the dialog.
        /// </summary>
        public int ShowCrossPlatformAfterPitstop;
        /// <summary>
        /// When true, the handler neither reads nor writes the saved HasShownCrossPromotion flag,
        /// so the dialog can appear again each time the handler is created.
        /// </summary>
        public bool AlwaysShowCrossPlatformWarning;
        public LocalizedString CrossPlatformInfoTitle;
        public LocalizedString CrossPlatformInfoText_Windows;
        public LocalizedString CrossPlatformInfoText_WindowsPhone;
        public LocalizedString CrossPlatformInfoButton;

        public float ShowAdForSeconds;
        public FabricAudioEventTrigger FadeSoundBeforeAd;
        public FabricAudioEventTrigger RestoreSoundAfterAd;
    }
}
