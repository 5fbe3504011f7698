/*
 * When activated, runs the base activation and then sends a new ChangeToDefaultCamController
 * message through MessageSystem.
 */
using UnityEngine;
using Microsoft.Lift.Services;
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;
using ElvaRen.Framework;

public class ActionCameraSetDefault : BaseAction {

	protected override void DoOnActivate () {
		base.DoOnActivate ();
        MessageSystem.Send<ChangeToDefaultCamController>(new ChangeToDefaultCamController(), null);
    }
}	
