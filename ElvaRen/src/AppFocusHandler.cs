/*
 * Turns app lifecycle events into game reactions. Losing or regaining focus, resuming, or a
 * resolution change opens the pause menu during gameplay, and device orientation is polled each
 * frame and rebroadcast when it changes. The doNotPauseOnResume flag is set by ad, connect and
 * purchase messages and suppresses the pause menu when the app returns from those flows.
 */
using UnityEngine.Serialization;
using ElvaRen.Framework;

using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using static ElvaRen.Messages.Tentacles2Touch.AdMessages;
using static ElvaRen.Messages.Tentacles2Touch.GraphicsMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.CommerceMessages;

public class AppFocusHandler : MonoSingleton<AppFocusHandler>
{
	private UnityEngine.DeviceOrientation _deviceOrientation = UnityEngine.DeviceOrientation.Unknown;
	/// <summary>
	/// Set by SocialOperationStarted and cleared on resume or focus gain, so it suppresses only one
	/// return.
	/// </summary>
	private bool doNotPauseOnResume = false;

	protected override void Awake()
	{
		base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);

		MessageSystem.Register<ResolutionChanged>(OnResolutionChange, this); //Register for screen resolution change message.
		MessageSystem.Register<ShowAd>(SocialOperationStarted, this);
		MessageSystem.Register<Connect>(SocialOperationStarted, this);
		MessageSystem.Register<PurchaseIAP>(SocialOperationStarted, this);
	}

  void OnApplicationPause(bool pauseStatus)
	{
	 if (pauseStatus) {
		// OnApplicationFocus is apparently not reporting if home button is pressed
		// So we'll do it here is needed
		} else {
		 	// The flag is read first and then cleared, so after one suppressed resume, later
		 	// resumes open the menu again.
		 	if (!doNotPauseOnResume) 
		 		OpenPauseMenu(); // OnApplicationFocus is not doing what we want
		 	doNotPauseOnResume = false;
		}
	}

	void Update()
	{
		// The field starts as Unknown, so the first frame that reports a known orientation also
		// sends a message.
		if(UnityEngine.Input.deviceOrientation != _deviceOrientation)
		{
			_deviceOrientation = UnityEngine.Input.deviceOrientation;
			MessageSystem.Send(new DeviceOrientationChanged(_deviceOrientation));
		}
	}

	private void OnApplicationQuit()
	{
		if (Core.GlobalState == Core.State.InPitstop)
		{
			SessionHandler.Instance.Save();
		}
	}

	void OnApplicationFocus(bool focus)
	{
		// The same "NotInFocus" key is added on loss and removed on gain, so the two calls pair
		// up.
		if (!focus) 
			TimeUtils.AddStopTime("NotInFocus");
		else
			TimeUtils.RemoveStopTime("NotInFocus");

		// OnApplicationFocus not called when app is restored after app switcher/alert shown/lost phone call
		if (!doNotPauseOnResume)
			OpenPauseMenu();

		// The pause check above runs for both loss and gain; the flag is cleared only when focus
		// returns.
		if (focus)
		{
			doNotPauseOnResume = false;
			MessageSystem.Send( new FocusGained());

		} else
		{
		  MessageSystem.Send( new FocusLost());
		}
	}
	
	private void OnResolutionChange(ResolutionChanged message)
	{
		OpenPauseMenu();
	}

	private static void OpenPauseMenu()
	{
		// Outside gameplay the request is dropped, so focus and resolution events in menus do
		// nothing.
		if (Core.GlobalState == Core.State.InGameplay)
		{
			PlayMakerFSM.BroadcastEvent("OpenPauseMenu");
		}
	}

	private void SocialOperationStarted(ShowAd c) { doNotPauseOnResume = true; }
	private void SocialOperationStarted(Connect c) { doNotPauseOnResume = true; }
	private void SocialOperationStarted(PurchaseIAP c) { doNotPauseOnResume = true; }

	public override void Unity_Serialize()
	{
	}
	public override void Unity_Deserialize()
	{
	}
	public override void Unity_RemapPPtrs()
	{

	}
}
