/*
 * On enable, picks a revive upsell message in a fixed order: first a near-end-of-tier message,
 * then a near-highscore message, and otherwise it hides the message panel. Each check fills the
 * label from a localized string and shows the panel when its condition matches.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework.Localization;

 public class ReviveUpsell : MonoBehaviour {


    public UILabel UpsellLabel;
    public GameObject MessagePanel;

    public LocalizedString AlmostFinishedLayerUpsellPlural;
    public LocalizedString AlmostFinishedLayerUpsellSingle;
    public LocalizedString GetToSafetyUpsell;
    public LocalizedString AlmostNewHighscoreUpsellPlural;
    public LocalizedString AlmostNewHighscoreUpsellSingle;

    private void Start() {


    }

    private void OnEnable() {

        if(AlmostFinishedLayerCheck()) {
            return;
        }

        if(AlmostNewHighscoreCheck()) {
            return;
        }

        MessagePanel.SetActive(false);
    }

    private bool AlmostFinishedLayerCheck() {
        int eyesLeft = ElvaRen.Tentacles2Touch.SprintTier.CurrentTier.EyesLeftInTier;
        // This is integer division: with 20 eyes in a tier the threshold is 5, so 4 or fewer eyes
        // left shows a message, and zero or fewer shows the safety text instead.
        if(eyesLeft < (ElvaRen.Tentacles2Touch.SprintTier.CurrentTier.EyesInTier / 4)) {
            if(eyesLeft <= 0) {
                UpsellLabel.text = GetToSafetyUpsell.Text;
            } else {
                if(eyesLeft == 1) {
                    UpsellLabel.text = AlmostFinishedLayerUpsellSingle.Text;
                } else {
                    UpsellLabel.text = string.Format(AlmostFinishedLayerUpsellPlural.Text, eyesLeft.ToString(CultureInfo.InvariantCulture));
                }
            }
            MessagePanel.SetActive(true);
            return true;
        }
        return false;
    }

    private bool AlmostNewHighscoreCheck() {
        // This is the number of eyes still needed to pass the highscore: a highscore of 30 with 27
        // ripped gives 4.
        int eyesToBeatHighscore = ElvaRen.Framework.MonoSingleton<SessionHandler>.Instance.SaveGame.Highscore - SessionHandler.GameSession.RippedEyes + 1;
        // Needs more than 25 ripped eyes and 1 to 9 eyes remaining; a highscore already beaten
        // gives zero or less and is skipped.
        if(SessionHandler.GameSession.RippedEyes > 25 && eyesToBeatHighscore < 10 && eyesToBeatHighscore > 0) {
            if(eyesToBeatHighscore == 1) {
                UpsellLabel.text = AlmostNewHighscoreUpsellSingle.Text;
            } else {
                UpsellLabel.text = string.Format(AlmostNewHighscoreUpsellPlural.Text, eyesToBeatHighscore.ToString(CultureInfo.InvariantCulture));
            }
            MessagePanel.SetActive(true);
            return true;
        }
        return false;
    }
}
