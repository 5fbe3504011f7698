/*
 * Drives one tier entry in the endless-mode selector. Awake wires every child button to a click
 * handler and labels the entry with its tier name. A click opens a confirmation dialog, and
 * confirming requests a switch to endless mode. An InitializeMessage toggles the entry between its
 * current-tier and other-tier looks.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using SessionMessages = ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using SocialMessages = ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Framework.Localization;

namespace ElvaRen.Tentacles2Touch {
	/// <summary>
	/// Controlls the Sprint Selector ( or Freerun Selector) list. Asks for confirmation before restarting the level / switching mode.
	/// </summary>
	public class EndlessSelectorEntry : MonoBehaviour {

		/// <summary>
		/// Selects the tier whose name and color this entry shows, and is compared against the
		/// current tier's index.
		/// </summary>
		[SerializeField] protected int _tierIndex;

		[SerializeField] protected GameObject _currentState;
		[SerializeField] protected GameObject _notCurrentState;
		[SerializeField] protected UISprite _currentStateSprite;
		[SerializeField] protected UISprite _notCurrentStateSprite;
		[SerializeField] protected UILabel _currentNameLabel;
		[SerializeField] protected UILabel _notCurrentNameLabel;

		void Awake() {
			var buttons = GetComponentsInChildren<UIButton>();
			for(int i = 0, n = buttons.Length; i < n; i++) { 
				// Every UIButton under this object, whether current-state or not, triggers the
				// same click handler.
				EventDelegate.Add(buttons[i].onClick, OnSelectorClicked);
			}
			var tier = SprintTier.GetTierFromIndex(_tierIndex);
			_currentNameLabel.text = tier.Name;
			_notCurrentNameLabel.text = tier.Name;

			gameObject.Register<InitializeMessage>(Initialize);
		}

		void OnSelectorClicked(){
			var localization = GlobalLocalizationsManager.Instance;

			// When already in endless mode the warning is about restarting, and from any other
			// mode it is about losing progress.
			var message = SessionHandler.Instance.GameMode == GameMode.EndlessRunner
				? localization.Warnings.AreYouSureYouWantToRestart
					: localization.Warnings.SwitchingGameModeWillLooseProgress;

				
			// The dialog gets cancel and OK labels, null, and OnChoiceLayer as the action to run.
			MessageSystem.Send(new ShowChoiceDialouge(message, localization.BasicCancel, localization.BasicOK, null, OnChoiceLayer));
		}
		
		void OnChoiceLayer(){
			// Trigger cloud merge on the right occasions
			if (SaveGameHelper.MustDoCloudMerge && SessionHandler.IsOnline)
			{
				MessageSystem.Send(new SocialMessages.FetchCloudsave());
			}

			MessageSystem.Send(new SessionMessages.SwitchGameMode(GameMode.EndlessRunner));
		}

		void Initialize( InitializeMessage message ){
			var currentTier = SprintTier.CurrentTier;
			// For example, if the current tier index is 2 and this entry's _tierIndex is 2, the
			// current-state object is shown and tinted with that tier's main color. Otherwise the
			// other-state object is shown with this entry's own tier color.
			if (currentTier.TierIndex == _tierIndex){
				_currentState.SetActive(true);
				_notCurrentState.SetActive(false);
				_currentStateSprite.color = currentTier.MainColor;
			}else{
				_currentState.SetActive(false);
				_notCurrentState.SetActive(true);
				_notCurrentStateSprite.color = SprintTier.GetTierFromIndex(_tierIndex).MainColor;
			}
		}

	}
}
