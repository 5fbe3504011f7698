using UnityEngine;
using ElvaRen.FFWD;
using ElvaRen.FFWD.Components;
using ElvaRen.Tentacles2Touch.Utils;
using ElvaRen.Tentacles2Touch.Data;

namespace ElvaRen.Tentacles2Touch
{
	public class PitstopBanner : MonoBehaviour
	{
		
		public UILabel	SleepCycleLabel;
		public UILabel	TierNameLabel;
		
		private void OnEnable()
		{ 
			// Until a session has loaded, the labels keep their previous text. They refresh each
			// time the banner is enabled.
			if(!SessionHandler.IsLoaded)
			{	return;	}
			
			SprintTier currentTier = SprintTier.CurrentTier;
			
			SleepCycleLabel.text = currentTier.TierNameAndNumber;
			
			TierNameLabel.text = currentTier.Name;
		}
	}
}
