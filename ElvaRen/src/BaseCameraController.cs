/*
 * Default camera controller, which passes incoming settings through unchanged; subclasses override
 * Reset, AdjustCamera and Control to shape the camera.
 */
using UnityEngine;

public class BaseCameraController:MonoBehaviour {
    public BaseCameraController()
    {
    }

    protected internal BaseCameraController(System.UIntPtr dummy) : base(dummy)
    {
    }


    public Transform lemmyRotationOffset;
    AllowHideObscuring allowObscuringComponent;
    /// <summary>
    /// True only when an AllowHideObscuring component sits on the same GameObject.
    /// </summary>
    public bool DoHideObscuring { get { return allowObscuringComponent != null; } }

    void Awake() {
        // Cached once in Awake, so adding or removing the marker later does not change
        // DoHideObscuring.
        allowObscuringComponent = GetComponent<AllowHideObscuring>();
    }

    public virtual void Reset() {
    }

    public virtual void AdjustCamera(float pathPosition) {
    }

    public virtual CamControlSettings Control(CamControlSettings basedOn, float deltaTime) {//apply settings to the camera
        return new CamControlSettings(basedOn);
    }

}
