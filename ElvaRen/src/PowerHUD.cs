/*
 * Drives the three power buttons from messages. Handlers registered in Start hide the buttons when
 * a sprint resets, refresh their data when the vault changes or the pit stop ends, reinitialise
 * and hide them when a lemmy spawns, and scale them by swipe progress. Each handler makes the same
 * call on all three buttons.
 */
using UnityEngine;
using ElvaRen.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using ElvaRen.Messages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Messages.Tentacles2Touch.SprintFlow;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;


public class PowerHUD : MonoBehaviour 
{
	public PowerHUDButton	bombButton;
	
	public PowerHUDButton	shieldButton;
	
	public PowerHUDButton	bezerkButton;
	
	/* 0       1      x
	 * ¦--------------¦
	 *           |
	 * 
	 * kind of like: o---...
	 */
	public AnimationCurve	swipeFractionButtonScale;
	
	// Use this for initialization
	void Start () 
	{
		// Handlers are registered against this gameObject, so messages sent before Start runs
		// reach none of them.
		MessageSystem.Register<VaultChanged>(OnVaultChanged, gameObject);
		MessageSystem.Register<LemmySpawned>(LemmySpawned, gameObject);	
		MessageSystem.Register<ExitPitStop>(OnExitPitstop, gameObject);
		MessageSystem.Register<PowerSwipeUpdated>(OnSwipeUpdated, gameObject);
		MessageSystem.Register<ResetSprintFlow>(ResetSprint, gameObject);
	}
	
	void ResetSprint(ResetSprintFlow message)
	{
		bombButton.Hide();
		shieldButton.Hide();
		bezerkButton.Hide();
	}
	
	private void OnSwipeUpdated(PowerSwipeUpdated message)
	{
		// Only buttons reporting IsReady follow the swipe, and each fraction is passed through
		// swipeFractionButtonScale before it reaches SwipePosition.
		if(bombButton.IsReady)
		{
			bombButton.SwipePosition(swipeFractionButtonScale.Evaluate(message.bombFraction));
		}
		if(shieldButton.IsReady)
		{
			shieldButton.SwipePosition(swipeFractionButtonScale.Evaluate(message.shieldFraction));
		}
		if(bezerkButton.IsReady) 
		{
			bezerkButton.SwipePosition(swipeFractionButtonScale.Evaluate(message.bezerkFraction));
		}
	}
	
	private void OnVaultChanged(VaultChanged message)
	{
		bombButton.UpdateHUDData();
		shieldButton.UpdateHUDData();
		bezerkButton.UpdateHUDData();
		
	}
	
	private void OnExitPitstop(ExitPitStop message)
	{
		bombButton.UpdateHUDData();
		shieldButton.UpdateHUDData();
		bezerkButton.UpdateHUDData();
	}
	
	private void LemmySpawned(LemmySpawned message)
	{
		bombButton.ReInit();
		shieldButton.ReInit();
		bezerkButton.ReInit();
		
		// Hide comes after ReInit, so the buttons start the new lemmy hidden.
		bombButton.Hide();
		shieldButton.Hide();
		bezerkButton.Hide();
	}
}
