/*
 * Represents one entry in a layer list, bound to the tier at _tierIndex. Awake fills its labels
 * from that tier and hooks every child button. Each InitializeMessage then decides whether the
 * entry is visible and whether it is drawn as the current tier. A click asks for confirmation
 * through a choice dialogue, and only confirming restarts the level from this tier.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class LayerSelectorEntry : MonoBehaviour
	{
		protected internal LayerSelectorEntry(System.UIntPtr dummy) : base(dummy) { }
		
		[SerializeField]
		protected int _tierIndex = 0;
		[SerializeField]
		protected GameObject _currentState = null;
		[SerializeField]
		protected GameObject _notCurrentState = null;
		[SerializeField]
		protected UISprite _currentStateSprite = null;
		[SerializeField]
		protected UISprite _notCurrentStateSprite = null;
		
		[SerializeField]
		protected UILabel _currentNameLabel = null;
		[SerializeField]
		protected UILabel _notCurrentNameLabel = null;
		[SerializeField]
		protected UILabel _tierNumber = null;
		[SerializeField]
		protected UILabel _eyeCount = null;
		
		
		private void Awake()
		{
			var children = this.GetComponentsInChildren<UIButton>();
			for(int i = 0, count = children.Length; i < count; i++)
			{
				EventDelegate.Add(children[i].onClick, OnSelectorClicked);
			}
			
			var tier = SprintTier.GetTierFromIndex(_tierIndex);
			
			_eyeCount.text = tier.EyesRequiredToGetToThisTier.ToString();
			_tierNumber.text = tier.TierNumber.ToString();
			_currentNameLabel.text = tier.Name;
			_notCurrentNameLabel.text = tier.Name;
			
			this.gameObject.Register<InitializeMessage>(Initialize);
		}
		
		
		private void OnSelectorClicked()
		{
			var localization = GlobalLocalizationsManager.Instance;
			
			// Single mode gets the lose-progress warning; any other mode gets the
			// switching-game-mode warning.
			var message = SessionHandler.Instance.GameMode == GameMode.Single ? localization.Warnings.SelectLayerWillLooseProgress : localization.Warnings.SwitchingGameModeWillLooseProgress;
			
			// OnChoiceLayer is the only callback supplied; the other is null, which InfoController
			// skips, so that button just closes the dialogue.
			MessageSystem.Send(new ShowChoiceDialouge(message, localization.BasicCancel, localization.BasicOK, null, OnChoiceLayer));
		}
		
		private void OnChoiceLayer()
		{
			// A pending cloud merge is requested before the restart, and only while online.
			if(SaveGameHelper.MustDoCloudMerge && SessionHandler.IsOnline)
			{
				MessageSystem.Send(new FetchCloudsave());
			}
		
			var tier = SprintTier.GetTierFromIndex(_tierIndex);
			
			MessageSystem.Send(new RestartedFromLayer(tier));
			
			Core.RestartLevel(tier);
		}
		
		private void Initialize(InitializeMessage message)
		{
			
			// Hidden when the tier is beyond the highest reached or no pitstop visit is saved;
			// e.g. with highest index 2, entries 0 to 2 show and entry 3 hides.
			if(_tierIndex > SprintTier.HighestTierReached.TierIndex || !SessionHandler.Instance.SaveGame.HasBeenInPitstop)
			{
				this.gameObject.SetActive(false);
			}
			else
			{
				this.gameObject.SetActive(true);
				
				var tier = SprintTier.CurrentTier;
				
				// During the tutorial even the current tier is drawn in the not-current style.
				if(tier.TierIndex == _tierIndex && !CampaignFlow.IsInTutorial)
				{
					_currentState.SetActive(true);
					_notCurrentState.SetActive(false);
					
					_currentStateSprite.color = tier.MainColor;
				}
				else
				{
					_currentState.SetActive(false);
					_notCurrentState.SetActive(true);
					
					_notCurrentStateSprite.color = SprintTier.GetTierFromIndex(_tierIndex).MainColor;
				}
			}	
		}
	
	}
}
