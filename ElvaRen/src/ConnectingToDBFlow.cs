/*
 * Opens the connecting overlay when a Connect message arrives.
 */
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using UnityEngine;
using ElvaRen.Framework;

public class ConnectingToDBFlow : MonoBehaviour 
{
	public UICachedPanel ConnectingOverlay;
	public UICachedPanel ConfirmBreakFromDeviceProfile;

	void Start () 
	{
		MessageSystem.Register<Connect> (StartConnectionFlow, gameObject);
		MessageSystem.Register<ConnectionSucceeded> (ConnectionSucceeded, gameObject);
		MessageSystem.Register<ConnectionFailed> (ConnectionFailed, gameObject);
	}

	void StartConnectionFlow(Connect signal)
	{
		// The overlay stays open until the connection succeeds or fails.
		ConnectingOverlay.Open(null);
	}

	/// <summary>
	/// Success and failure both close the overlay, so it never stays open after the outcome is
	/// known.
	/// </summary>
	void ConnectionSucceeded(ConnectionSucceeded signal)
	{
		ConnectingOverlay.Close();
	}

	void ConnectionFailed (ConnectionFailed signal)
	{
		ConnectingOverlay.Close();
	}
}
