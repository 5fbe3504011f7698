/*
 * Shows a short pop-up when an Xbox Live connection succeeds or fails. Static handlers set up by
 * Init store the latest result while no widget is listening. Awake swaps those handlers for
 * per-instance ones tied to this gameObject. When the intro sequence finishes, any stored result
 * is moved into the instance flags and a one-second countdown starts. Update then runs one display
 * coroutine, which opens the panel for two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Messages.Tentacles2Touch;
using SocialMessages = ElvaRen.Messages.Tentacles2Touch.SocialMessages;

using Lift.Infrastructure;
using Lift;
using Lift.Services.Providers.Xbox.Framework;

namespace ElvaRen.Tentacles2Touch {

	/// <summary>
	/// Displays a connection status information widget in the corner of the screen
	/// </summary>

	public class ConnectionStatusWidget : MonoBehaviour {

		[SerializeField] protected LocalizedString _connectXboxSucceed;
		[SerializeField] protected LocalizedString _connectXboxFail;
		[SerializeField] protected LocalizedString _connectFBFail;
		[SerializeField] protected LocalizedString _connectFBSucceed;
		[SerializeField] protected LocalizedString _connectXboxCancelledMessage;
		[SerializeField] protected LocalizedString _conenctoXboxCancelledOk;
		[SerializeField] protected UILabel _label;
		[SerializeField] protected MyImageController _imageController;
		[SerializeField] protected AnimatedPanel _connectPanel;
		[SerializeField] protected GameObject _xblOnline;
		[SerializeField] protected GameObject _xblOffline;


		/// <summary>
		/// Holds the failure currently waiting to be shown, so ShowFail can pick the cancelled or
		/// generic text.
		/// </summary>
		private SocialMessages.ConnectionFailed failedMessage = new SocialMessages.ConnectionFailed();

		/// <summary>
		/// Starts at float.MaxValue, so Update never reaches zero and nothing is shown until
		/// IntroSequenceDone sets it to 1.
		/// </summary>
		private float _delayFromSpawn = float.MaxValue;
		
		private bool showSucceed = false;
		private bool showFail = false;

		private string _userName;

		/// <summary>
		/// These nullable statics keep only the most recent message of each kind, because a later
		/// message overwrites an earlier one.
		/// </summary>
		private static SocialMessages.ConnectionFailed? connectionFailedMessages = null;
		private static SocialMessages.ConnectionSucceeded? connectionSuccededMessage = null;

		// Use this for initialization
		public static void Init ()
		{
			// Passing null instead of a gameObject lets these handlers store results before any
			// widget instance exists.
			MessageSystem.Register<SocialMessages.ConnectionFailed>(OnConnectionFailed, null);
			MessageSystem.Register<SocialMessages.ConnectionSucceeded>(OnConnectionSucceded, null);
		}
		
		static void DeInit ()
		{
			MessageSystem.UnRegister<SocialMessages.ConnectionFailed>(OnConnectionFailed);
			MessageSystem.UnRegister<SocialMessages.ConnectionSucceeded>(OnConnectionSucceded);
		}
		static void OnConnectionSucceded ( SocialMessages.ConnectionSucceeded message )
		{
			connectionSuccededMessage = message;
		}
		static void OnConnectionFailed ( SocialMessages.ConnectionFailed message )
		{
			connectionFailedMessages = message;
		}

		/// <summary>
		/// Removing the static handlers first means that from here on, results only reach this
		/// instance's handlers.
		/// </summary>
		void Awake () {
			DeInit ();
			_connectPanel.CloseImmidiate();

			MessageSystem.Register<SocialMessages.ConnectionSucceeded>(OnConnectSucceeded, gameObject);
			MessageSystem.Register<SocialMessages.ConnectionFailed>(OnConnectFailed, gameObject);
			MessageSystem.Register<LevelMessages.IntroSequenceDone>(IntroSequenceDone, gameObject);
		}

		/// <summary>
		/// Moves any stored result into the instance state and clears the static copy, so it is
		/// shown once.
		/// </summary>
		void IntroSequenceDone ( LevelMessages.IntroSequenceDone message ){
			if (connectionFailedMessages != null)
			{
				showFail = true;
				failedMessage = connectionFailedMessages.Value;
				connectionFailedMessages = null;
			}
			
			if (connectionSuccededMessage != null)
			{
				showSucceed = true;
				_userName = connectionSuccededMessage.Value.Me.Name;
				connectionSuccededMessage = null;
			}
			// Results arriving before this point are held back until one second after the intro.
			_delayFromSpawn = 1f;
		}

		// Update is called once per frame
		void Update () {
			_delayFromSpawn -= Time.deltaTime;
			// Fail takes priority, so if both flags are set, success is shown on a later frame.
			// Once the delay has passed, new results show on the next frame.
			if (_delayFromSpawn < 0) {
				if (showFail) {
					StartCoroutine(ShowFail());
					showFail = false;
				} else if (showSucceed) {
					StartCoroutine(ShowSucceed());
					showSucceed = false;
				}
			}
		}

		/// <summary>
		/// Only sets state, and Update decides when to display it.
		/// </summary>
		void OnConnectFailed( SocialMessages.ConnectionFailed message ) {
			failedMessage = message;
			showFail = true;
		}
		
		void OnConnectSucceeded( SocialMessages.ConnectionSucceeded message ) {
			showSucceed = true;
			_userName = message.Me.Name;
		}
		
		// Corouine to show fail
		IEnumerator ShowFail() {
			
			_imageController.SocialAccount = SocialAccount.XBoxLive;
			// A user cancellation gets its own message, and every other reason shares the generic
			// failure text.
			if (failedMessage.Reason == SocialMessages.ConnectionFailed.Reasons.UserCancelled)
			{
				_label.text = _connectXboxCancelledMessage.Text;
			}
			else
			{
				_label.text = _connectXboxFail.Text;
				
			}
			
			_connectPanel.Open();
			yield return new WaitForSeconds(2);
			_connectPanel.Close();
		}

		// Corouine to show success
		IEnumerator ShowSucceed() {
			_imageController.SocialAccount = SocialAccount.XBoxLive;

			// Falls back to the localized success text when the message gave no user name.
			_label.text = string.IsNullOrEmpty(_userName) ? _connectXboxSucceed.Text : _userName;
			// Exactly one of the online or offline indicators is active, depending on the current
			// session state.
			_xblOnline.SetActive(SessionHandler.IsOnline);
			_xblOffline.SetActive(!SessionHandler.IsOnline);

			_connectPanel.gameObject.SetActive(true);

			_connectPanel.Open();
			yield return new WaitForSeconds(2);
			_connectPanel.Close();
			
		}

	}
}
