/*
 * Clamps the screen's width-over-height ratio between minAspect and maxAspect and passes it to
 * CameraUtils.FillScreenFitAspect for this camera. This runs in Start and again on every
 * AspectRatioChanged message. In play mode the locker also registers with the
 * AspectAndResolutionHandler singleton, which reads Cam and DontSetRenderTexture to decide where
 * the camera renders, and it unregisters when destroyed.
 */
using UnityEngine;
using Serialization = UnityEngine.Serialization;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.GraphicsMessages;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class AspectRatioLocker : MonoBehaviour {
    private Camera _cam;

    /// <summary>
    /// The default bounds are about 4:3 and 16:9.
    /// </summary>
    public float minAspect = (float)1.333333;
    public float maxAspect = (float)1.777778;

    public Camera Cam {
        get {
            return _cam;
        }
    }

    /// <summary>
    /// When true, the handler never changes this camera's targetTexture, either on registration or
    /// on resolution changes.
    /// </summary>
    public bool DontSetRenderTexture = false;


    void OnDestroy() {
        // IsLoaded is checked first, so teardown only unregisters from a handler that already
        // exists instead of going through Instance.
        if (MonoRSCSingleton<AspectAndResolutionHandler, AspectAndResolutionHandler.Creator>.IsLoaded) {
            MonoRSCSingleton<AspectAndResolutionHandler, AspectAndResolutionHandler.Creator>.Instance.UnregisterLocker(this);
        }
    }

    void Start() {
        _cam = camera;
        // A zero event mask stops this camera from sending mouse events to any layer.
        _cam.eventMask = 0;

        // if in play mode and game playing
        if (Application.isPlaying) {
            // Only play mode registers with the handler; in edit mode the locker just fits the
            // aspect.
            MonoRSCSingleton<AspectAndResolutionHandler, AspectAndResolutionHandler.Creator>.Instance.RegisterLocker(this);
        }

        UpdateAspect();

        // register for aspect changed message
        MessageSystem.Register<AspectRatioChanged>(this.OnAspectRatioChange, gameObject);
    }

    // update aspect when aspect ratio changes
    void OnAspectRatioChange(AspectRatioChanged message) {
        UpdateAspect();
    }

    void UpdateAspect() {
        // The camera is re-fetched if _cam is null, and the whole update is skipped if that access
        // throws SEHException.
        try {
            if (_cam == null) {
                _cam = this.camera;
            }
        }
        catch (System.Runtime.InteropServices.SEHException) {
            return;
        }

        // Clamp examples: 2560x1080 gives about 2.37, above 1.778, so 1.778 is used; 1024x1024
        // gives 1.0, below 1.333, so 1.333 is used.
        float aspect = (float)Screen.width / (float)Screen.height;

        float normalizedAspect = aspect;
        if (aspect > maxAspect) {
            normalizedAspect = maxAspect;
        } else if (aspect < minAspect) {
            normalizedAspect = minAspect;
        }

        CameraUtils.FillScreenFitAspect(_cam, normalizedAspect);
    }

    #region RSC
    /// <summary>
    /// Fields are written in a fixed order that Unity_Deserialize reads back in the same order,
    /// with Align following the boolean.
    /// </summary>
    public override void Unity_Serialize() {
        Serialization.SerializedStateWriter.Instance.WriteSingle(minAspect);
        Serialization.SerializedStateWriter.Instance.WriteSingle(maxAspect);
        Serialization.SerializedStateWriter.Instance.WriteBoolean(DontSetRenderTexture);
        Serialization.SerializedStateWriter.Instance.Align();
    }

    public override void Unity_Deserialize() {
        minAspect = Serialization.SerializedStateReader.Instance.ReadSingle();
        maxAspect = Serialization.SerializedStateReader.Instance.ReadSingle();
        DontSetRenderTexture = Serialization.SerializedStateReader.Instance.ReadBoolean();
        Serialization.SerializedStateReader.Instance.Align();
    }

    public override void Unity_RemapPPtrs() { }
    #endregion
}
