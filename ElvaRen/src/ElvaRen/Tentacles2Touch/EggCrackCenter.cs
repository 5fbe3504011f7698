/*
 * Listens for the egg-cracked UI message, cracks the egg stored in a global PlayMaker variable,
 * shows and applies any reward, saves the session and opens the treasure panel. The panel is
 * closed again each time this component is enabled.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using UIMessages = ElvaRen.Messages.Tentacles2Touch.UIMessages;
using UnityEngine;
using UnityEngine.Serialization;
using JsonFx.Json;
namespace ElvaRen.Tentacles2Touch
{
	public class EggCrackCenter : MonoBehaviour
	{
		public AnimatedPanel Treassure;

		public RewardWidget RewardWidget;

		public FabricAudioEventTrigger rewardAudio ; 

		void Awake()
		{
			MessageSystem.Register<UIMessages.EggCracked>( EggCracked, gameObject );
		}

		void OnDestroy()
		{
			MessageSystem.UnRegister<UIMessages.EggCracked>( EggCracked );
		}

		void OnEnable()
		{
			Treassure.Close();
		}
	
		private void EggCracked( UIMessages.EggCracked message )
		{
			// The as cast yields null if the stored object is not an ItemTypeEgg.
			var egg = PlayMakerGlobals.Instance.Variables.FindFsmObject("CrackEggLvl").Value as ItemTypeEgg;
			var reward = EggsAndHammers.Instance.CrackEgg(egg);
			// With no reward, the widget update, reward application and audio are skipped, but the
			// session is still saved and the panel opened.
			if((reward != null))
			{
				reward.GenerateReward();
				RewardWidget.UpdateWidget(reward);

				reward.ApplyReward("Cracked Egg");
			
				rewardAudio.PostEvent();
			}

			SessionHandler.Instance.Save(false);

			Treassure.Open();
		}
	}
}
