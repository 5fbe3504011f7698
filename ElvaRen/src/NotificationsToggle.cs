/*
 * Binds a checkbox to the save game's toast notification flag, loading it on enable and, on user
 * change, storing it and broadcasting the new value.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using UnityEngine;

[RequireComponent(typeof(UIToggle))]
public class NotificationsToggle : MonoBehaviour
{
	public NotificationsToggle()
	{
	}

	protected internal NotificationsToggle(System.UIntPtr dummy) : base(dummy)
	{
	}

	public UIToggle checkbox;

	private void Start()
	{
		// The first OnEnable runs before Start, so that initial load happens before this handler
		// is attached.
		EventDelegate.Add(this.checkbox.onChange, new EventDelegate.Callback(this.OnStateChange));
	}

	private void OnEnable()
	{
		this.checkbox.value = MonoSingleton<SessionHandler>.Instance.SaveGame.ToastNotificationsEnabled;
	}

	private void OnStateChange()
	{
		MonoSingleton<SessionHandler>.Instance.SaveGame.ToastNotificationsEnabled = UIToggle.current.value;
		MessageSystem.Send<ToastNotificationsEnabledChanged>(new ToastNotificationsEnabledChanged(UIToggle.current.value), null);
	}
}
