/*
 * Writes the player's name from each successful connection message into the first UILabel found
 * among this object's children.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;

public class ChangeName : MonoBehaviour 
{
	UILabel nameLabel;
	
	public ChangeName()
	{
	}

	private void Start () 
	{
		nameLabel = GetComponentInChildren<UILabel>();
		// The label is looked up before registering, so the handler always has it.
		MessageSystem.Register<ConnectionSucceeded>(ConnectionSuccessful, this);
	}
	
	private void ConnectionSuccessful(ConnectionSucceeded signal)
	{
		nameLabel.text = signal.Me.Name;
	}
	
	private void OnClick()
	{
	}
	
	private void Update () 
	{
	}
}
