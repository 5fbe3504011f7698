/*
 * Turns clicks on its buttons into a choice dialogue warning about lost progress. OnChoiceLayer,
 * passed as the dialogue's callback, restarts the game from tier index 0. On InitializeMessage it
 * shows either the current or the not-current state object, depending on whether the campaign is
 * in the tutorial.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Messages.Tentacles2Touch;
using SessionMessages = ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using SocialMessages = ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using UIMessages = ElvaRen.Messages.Tentacles2Touch.UIMessages;

using UnityEngine;
using UnityEngine.Serialization;
using JsonFx.Json;
namespace ElvaRen.Tentacles2Touch
{
	public class TutorialSelectorEntry : MonoBehaviour
	{
		[SerializeField]
		protected GameObject _currentState;

		[SerializeField]
		protected GameObject _notCurrentState;

		void Awake()
		{
			// GetComponentsInChildren includes this object and, by default, only active children,
			// so buttons that are inactive at Awake get no click handler.
			var buttons = GetComponentsInChildren<UIButton>();
			for (int i = 0; i < buttons.Length; i++)
			{
				EventDelegate.Add(buttons[i].onClick, OnSelectorClicked);
			}
			gameObject.Register<InitializeMessage>(Initialize);
		}

		private void OnSelectorClicked()
		{
			var localStore = GlobalLocalizationsManager.Instance;
			// Story mode warns that selecting a layer loses progress; any other mode warns that
			// switching game mode does.
			LocalizedString messageText = SessionHandler.Instance.GameMode == GameMode.Story ? localStore.Warnings.SelectLayerWillLooseProgress : localStore.Warnings.SwitchingGameModeWillLooseProgress;

			MessageSystem.Send<UIMessages.ShowChoiceDialouge>(
				new UIMessages.ShowChoiceDialouge(
					messageText,
					localStore.BasicCancel,
					localStore.BasicOK,
					null,
					OnChoiceLayer ), null );
		}

		private void OnChoiceLayer()
		{
			if (SaveGameHelper.MustDoCloudMerge && SessionHandler.IsOnline)
			{
				MessageSystem.Send(new SocialMessages.FetchCloudsave());
			}

			// The intro flag is set and RestartedFromLayer is sent before Core.RestartLevel, so
			// listeners see both before the restart runs.
			var tier = SprintTier.GetTierFromIndex(0);
			SessionHandler.Instance.ForceIntroOnRestart = true;
			MessageSystem.Send(new SessionMessages.RestartedFromLayer(tier));
			Core.RestartLevel(tier);
		}

		private void Initialize(InitializeMessage message)
		{
			var inTutorial = CampaignFlow.IsInTutorial;
			_currentState.SetActive(inTutorial);
			_notCurrentState.SetActive(!inTutorial);
		}
	}
}
