/*
 * Shows one of two objects depending on whether the game is online, starting from the last
 * cloud-save result and then following network status messages.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.WindowsMessages;
using System;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class OnlineStatusWidget : MonoBehaviour
	{
		protected internal OnlineStatusWidget(System.UIntPtr dummy) : base(dummy) { }
		public GameObject _onlineObject;

		public GameObject _offlineObject;

		private bool _isOnline;

		public void Awake()
		{
			this._isOnline = MonoSingleton<SessionHandler>.Instance.WasLastCloudSaveSuccessfull;
			// Registration comes before the status request so that any reply to it is handled
			// here.
			MessageSystem.Register<NetworkStatusChanged>(new Action<NetworkStatusChanged>(this.OnNetworkStatusChanged), base.gameObject);
			MessageSystem.Send<RequestNetworkStatusChanged>(default(RequestNetworkStatusChanged), null);
			this.SetStatus();
		}

		private void OnNetworkStatusChanged(NetworkStatusChanged message)
		{
			// Only a real change redraws, so repeated identical status messages do nothing.
			if (message.IsOnline != this._isOnline)
			{
				this._isOnline = message.IsOnline;
				this.SetStatus();
			}
		}

		private void SetStatus()
		{
			this._onlineObject.SetActive(this._isOnline);
			this._offlineObject.SetActive(!this._isOnline);
		}
	}
}
