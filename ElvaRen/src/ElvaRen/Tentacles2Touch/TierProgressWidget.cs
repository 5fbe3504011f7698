/*
 * Draws one sprint tier as a bar segment of _widgetHeight units and turns eye counts into height.
 * Setting SprintTier fills the labels and colour, computes the height per eye and clears progress.
 * ProgressInTier then takes eyes up to the tier's capacity and returns the leftover. Callers can
 * pass that leftover to NextTier.
 */
using System;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    public class TierProgressWidget : MonoBehaviour
    {
        [SerializeField] protected UILabel _tierName;
        [SerializeField] protected UILabel _tierScoreToComplete;
        [SerializeField] protected UISprite _tierSprite;
        [SerializeField] protected int _widgetHeight;

        public float ProgressIncrement { get; private set; }
        private float Progress { get; set; }
        public TierProgressWidget NextTier { get; set; }


        private SprintTier _sprintTier;
        public SprintTier SprintTier
        {
            get { return _sprintTier; }
            set
            {
                _sprintTier = value;
                _tierName.text = _sprintTier.Name;
                _tierScoreToComplete.text = _sprintTier.RequiredEyesToCompleteString;
                _tierSprite.color = _sprintTier.MainColor;
                // For example, a height of 200 with 50 eyes in the tier gives 4 units per eye.
                ProgressIncrement = (float)_widgetHeight / (float)SprintTier.EyesInTier;
                Progress = 0;
            }
        }

        public void ResetProgress()
        {
            Progress = 0;
        }

        /// <summary>
        /// Adds eyes only up to what the tier still holds and returns the height they cover. With
        /// 50 eyes in the tier, Progress at 45 and an input of 10, it takes 5, raises Progress to
        /// 50, sets remainder to 5 and returns 5 × ProgressIncrement.
        /// </summary>
        public float ProgressInTier(float eyeFraction, out float remainder)
        {
            float maxAmount = Mathf.Min(eyeFraction, SprintTier.EyesInTier - Progress);
            Progress += maxAmount;

            remainder = eyeFraction - maxAmount;

            return ProgressIncrement * maxAmount;
        }

        public float TotalProgressInTier()
        {
            return _widgetHeight;
        }

        public bool IsDone()
        {
            return Progress >= SprintTier.EyesInTier;
        }

        /// <summary>
        /// These setters change only the labels or sprite; SprintTier and progress stay as they
        /// were.
        /// </summary>
        public string TierName
        {

            set { _tierName.text = value; }
        }

        public int TierScoreToComplete
        {

            set { _tierScoreToComplete.text = value.ToString(); }
        }
        public Color TierColor
        {
            set { _tierSprite.color = value; }
        }
    }
}
