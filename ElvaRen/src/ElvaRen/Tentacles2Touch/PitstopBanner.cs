/*
 * On each enable, shows the current sprint tier's name-and-number and plain name in two labels.
 */
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class PitstopBanner : MonoBehaviour
	{
		protected internal PitstopBanner(System.UIntPtr dummy) : base(dummy) { }
		
		public UILabel	SleepCycleLabel;
		public UILabel	TierNameLabel;
		
		private void OnEnable()
		{ 
			// Before a session is loaded, the labels keep their previous text.
			if(!SessionHandler.IsLoaded)
			{	return;	}
			
			SprintTier currentTier = SprintTier.CurrentTier;
			
			SleepCycleLabel.text = currentTier.TierNameAndNumber;
			
			TierNameLabel.text = currentTier.Name;
		}
	}
}
