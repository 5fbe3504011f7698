/*
 * When triggered, sends a SetCamController message carrying the assigned controller and a null
 * second argument.
 */
using UnityEngine;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;

[RequireComponent(typeof(BaseCondition))]
public class ActionCameraSetController : BaseAction {

    public BaseCameraController controller;

    protected override void DoOnActivate()
    {
        base.DoOnActivate();

        MessageSystem.Send(new SetCamController(controller, null));
    }
}
