/*
 * Fills whichever labels are assigned with a tier's texts, number and required-eyes string,
 * skipping unset labels and texts, then passes the same tier to a linked colorizer. With
 * setFromCurrentTier on, Update redraws from SprintTier.CurrentTier every frame.
 */
using UnityEngine;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Framework;

namespace ElvaRen.Tentacles2Touch
{
	public class SprintTierWidget : MonoBehaviour
	{
		protected internal SprintTierWidget(System.UIntPtr dummy) : base(dummy) { }
		public UILabel tierNameLabel;
		public UILabel tierDescriptionLabel;
		public UILabel tierNumberLabel;
		public UILabel tierGoalValueLabel;
		public UILabel tierGoalValueLabel2;
		public UILabel tierFeatureLabel;
		public UILabel tierCompletedLabel;
		public bool setFromCurrentTier = false;
		
		[SerializeField]
		protected SprintTierColorize _connectedColorizer;
		
		public void UpdateWidget(SprintTier tier)
		{
			if(tier == null)
			{
				return;	
			}

			if (tierDescriptionLabel != null && tier.tierDescription != null)
			{
				tierDescriptionLabel.text = tier.tierDescription.Text;
			}
			
			if (tierNameLabel != null && tier.tierName != null)
			{
				tierNameLabel.text = tier.tierName.Text;
			}
			
			if(tierNumberLabel != null)
			{
				tierNumberLabel.text = tier.TierNumber.ToString();		
			}
			
			if(tierGoalValueLabel != null)
			{
				// Both goal labels receive the same string.
				tierGoalValueLabel.text = tier.RequiredEyesToCompleteString;		
			}

			if(tierGoalValueLabel2 != null)
			{
				tierGoalValueLabel2.text = tier.RequiredEyesToCompleteString;		
			}
			
			if (tierFeatureLabel != null && tier.tierFeature != null)
			{
				tierFeatureLabel.text = tier.tierFeature.Text;		
			}

			if (tierCompletedLabel != null && tier.tierCompleted != null)
			{
				tierCompletedLabel.text = tier.tierCompleted.Text;		
			}
			
			if(_connectedColorizer != null)
			{
				// With this flag off, the colorizer's OnEnable no longer applies the current tier.
				// Its UpdateWidget toggles the object off and on, so the tier given here keeps its
				// colors.
				_connectedColorizer.UseCurrentTier = false;
				_connectedColorizer.UpdateWidget(tier);
			}
		}
		
		private void Update()
		{
			if(setFromCurrentTier)
			{	
				// Runs each frame, so a linked colorizer also has its object deactivated and
				// reactivated every frame.
				UpdateWidget(SprintTier.CurrentTier);
			}
		}
	}
}
