/*
 * Shows tutorial text in one label when a ShowBasic message arrives, and hides it on a HideBasic
 * message, on entering a pit stop, at game end or on death. A coroutine started in Awake also
 * hides the label a few frames later.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using SessionMessages = ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using TutorialInfoMessages = ElvaRen.Messages.Tentacles2Touch.TutorialInfoMessages;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Serialization;
using JsonFx.Json;
namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Controller for tutorial
	/// </summary>
	public class TutorialController : MonoBehaviour
	{
		[SerializeField]
		protected UILabel _infoLabel;

		void Awake()
		{
			MessageSystem.Register<TutorialInfoMessages.ShowBasic>(OnShowBasic, this);
			MessageSystem.Register<TutorialInfoMessages.HideBasic>(OnHideBasic, this);
			
			MessageSystem.Register<SessionMessages.GameEnded>(OnGameEnded, this);
			MessageSystem.Register<LevelMessages.EnterPitStop>(OnEnterPitstop,this);
			MessageSystem.Register<LemmyMessages.LemmyDeath>(OnLemmyDeath,this);

			StartCoroutine(DelayDeactivate());
		}

		/// <summary>
		/// Each yield return null waits one frame, so the label is hidden on the third frame after
		/// Awake. A ShowBasic arriving before then is hidden again.
		/// </summary>
		private IEnumerator DelayDeactivate()
		{
			yield return null; 
			yield return null;
			yield return null;
			_infoLabel.gameObject.SetActive(false);
		}

		private void OnEnterPitstop(LevelMessages.EnterPitStop obj)
		{
			_infoLabel.gameObject.SetActive(false);
		}

		private void OnGameEnded(SessionMessages.GameEnded message)
		{
			_infoLabel.gameObject.SetActive(false);
		}

		void OnLemmyDeath(LemmyMessages.LemmyDeath message)
		{
			_infoLabel.gameObject.SetActive(false);
		}

		void OnShowBasic(TutorialInfoMessages.ShowBasic message)
		{
			// The text is set before activation, so the label never appears with stale content.
			_infoLabel.text = message.Text.Text;
			_infoLabel.gameObject.SetActive(true);
		}
		void OnHideBasic(TutorialInfoMessages.HideBasic message)
		{
			_infoLabel.gameObject.SetActive(false);
		}
	}

}
