/*
 * Drives the camera entirely from another transform, so animating that transform animates the
 * camera.
 */
using UnityEngine;

public class AnimatedCameraController:BaseCameraController {

    public Transform animatedObject;

    /// <summary>
    /// Ignores basedOn and deltaTime and copies only position and rotation, so other settings keep
    /// their defaults.
    /// </summary>
    public override CamControlSettings Control(CamControlSettings basedOn, float deltaTime) {
        return new CamControlSettings() {
            position = animatedObject.position,
            rotation = animatedObject.rotation
        };
    }
}
