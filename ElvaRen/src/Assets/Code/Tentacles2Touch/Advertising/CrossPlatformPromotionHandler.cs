/*
 * Shows a cross-platform info dialog after a set number of pitstops. Awake registers EnterPitstop
 * with MessageSystem and loads AdSettings from Resources. Each EnterPitStop message then passes
 * the save-game checks and bumps a counter. On the configured count the handler sends a
 * ShowInfoDialouge message and unregisters itself, so the dialog opens at most once per handler
 * lifetime.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;

namespace Assets.Code.Tentacles2Touch.Advertising
{
    public class CrossPlatformPromotionHandler : MonoSingleton<CrossPlatformPromotionHandler>
    {
        public AdSettings _settings;
        /// <summary>
        /// Counts only pitstops that get past the early returns. It is held in memory, so it starts
        /// again at zero whenever the component is created.
        /// </summary>
        private int _pitstopsEntered = 0;

        protected override void Awake()
        {
            base.Awake();
            MessageSystem.Register<EnterPitStop>(EnterPitstop, gameObject);
            // This assignment replaces any AdSettings set on the public field in the inspector.
            _settings = Resources.Load<AdSettings>("AdSettings");

            OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
        }

        void EnterPitstop(EnterPitStop obj)
        {
            // Skips when the save holds exactly two platform data entries, or when no earlier
            // pitstop visit has been recorded.
            if (SessionHandler.Instance.SaveGame.PlatformData.Count == 2 || !SessionHandler.Instance.SaveGame.HasBeenInPitstop)
                return;

            // Unless the warning is forced, the saved flag is set when the dialog opens. From then
            // on, including later sessions, this method returns at the flag check.
            if (!_settings.AlwaysShowCrossPlatformWarning)
            {
                PlatformSaveData platformSaveData = SessionHandler.Instance.SaveGame.GetPlatformSaveData();
                if (platformSaveData.HasShownCrossPromotion)
                    return;
            }
            
            _pitstopsEntered++;

            // With ShowCrossPlatformAfterPitstop = 3, the dialog opens on the third pitstop that
            // passes the checks. Later counts never match again.
            if (_pitstopsEntered == _settings.ShowCrossPlatformAfterPitstop)
            {
                LocalizedString text;
                // Only WP8Player gets the phone text; every other platform gets the Windows text.
                if (Application.platform == RuntimePlatform.WP8Player)
                {
                    text = _settings.CrossPlatformInfoText_WindowsPhone;
                }
                else
                {
                    text = _settings.CrossPlatformInfoText_Windows;
                }

                MessageSystem.Send(new ShowInfoDialouge(_settings.CrossPlatformInfoTitle, text, _settings.CrossPlatformInfoButton, null));
                if (!_settings.AlwaysShowCrossPlatformWarning)
                    SessionHandler.Instance.SaveGame.GetPlatformSaveData().HasShownCrossPromotion = true;
                // Unregistering stops all further counting, so even a forced warning shows only
                // once until the handler is recreated.
                MessageSystem.UnRegister<EnterPitStop>(EnterPitstop);

            }
        }
    }
}
