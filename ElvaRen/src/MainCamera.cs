/*
 * Positions the gameplay camera each frame by blending the poses of weighted camera controller
 * holders, and switches between the gameplay and pitstop cameras when messages arrive. Start
 * registers the message handlers and adds a holder for the default controller. Update ages every
 * holder, drops expired or destroyed ones, averages their poses through AverageHolders and applies
 * the result with Control. SetCamController swaps the controller inside one persistent holder and
 * clears the rest, unless a lock object blocks it. The serialization methods write, read and remap
 * fields in one fixed order that must stay matched.
 */
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Framework;

/// <summary>
/// Scene singleton: Awake claims the static instance and destroys any later copy.
/// </summary>
public class MainCamera : MonoBehaviour, IUnitySerializable
{
    public MainCamera()
    {
    }

    protected internal MainCamera(System.UIntPtr dummy) : base(dummy)
    {
    }

    public ShakeObject camShake;
    [SerializeField]
    protected Camera _gameplayInputCam;
    [SerializeField]
    protected Camera _gameplayRenderCam;
    [SerializeField]
    protected Camera _inPitstopBackCam;
    [SerializeField]
    protected Camera _inPitstopCamera;
    /// <summary>
    /// Holders blended every frame. Update removes entries whose controller is destroyed or whose
    /// duration has run out.
    /// </summary>
    public List<CamControllerHolder> camControllers = new List<CamControllerHolder>();
    public BaseCameraController defaultCamController;
    private BaseCameraController _currentCamController;
    /// <summary>
    /// The one holder kept by SetCamController and CleanUpControllers. Its controller field is
    /// swapped rather than the holder being replaced.
    /// </summary>
    private CamControllerHolder currentCamControllerHolder;
    /// <summary>
    /// The last applied pose. Each controller receives it as its previous pose, and it is reused
    /// whenever blending yields nothing usable.
    /// </summary>
    private CamControlSettings currentSettings = new CamControlSettings();
    /// <summary>
    /// Hides the inherited transform property and holds a cached copy of it, assigned in Awake.
    /// </summary>
    protected Transform transform;
    /// <summary>
    /// While this is set, SetCamController ignores any request whose lock object differs from it.
    /// </summary>
    private UnityEngine.Object _lockObject;
    private static MainCamera _instance;
    /// <summary>
    /// Update does nothing while this is false.
    /// </summary>
    private bool isEnabled = true;

    public Camera InputCam { get { return _gameplayInputCam; } }

    /// <summary>
    /// Falls back to defaultCamController while no controller has been set.
    /// </summary>
    private BaseCameraController currentCamController
    {
        get
        {
            if (_currentCamController == null)
            {
                return defaultCamController;
            }
            return _currentCamController;
        }
        set
        {
            _currentCamController = value;
        }
    }

    public static bool IsLoaded
    {
        get
        {
            return _instance != null;
        }
    }

    public static MainCamera Instance
    {
        get
        {
            // Unity's boolean conversion also treats a destroyed instance as missing, so callers
            // get null and a logged error.
            if (!_instance)
            {
                Debug.LogError("Trying to acces MainCamera before awake, or outside level");
                return null;
            }
            return _instance;
        }
    }

    public bool DoHideObscuring
    {
        get
        {
            return currentCamController.DoHideObscuring;
        }
    }

    public Quaternion LemmyRotationOffset
    {
        get
        {
            // Returns identity when there is no controller or it has no offset transform, so
            // callers need no null checks.
            if (currentCamController == null || currentCamController.lemmyRotationOffset == null)
            {
                return Quaternion.identity;
            }
            return currentCamController.lemmyRotationOffset.localRotation;
        }
    }
    
    void Awake()
    {
        // Turning off eventMask on all four cameras stops Unity from sending mouse events through
        // any of them.
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(this.gameObject);
        _gameplayRenderCam.eventMask = 0;
        _inPitstopBackCam.eventMask = 0;
        _inPitstopCamera.eventMask = 0;
        _gameplayInputCam.eventMask = 0;
        // Cached before the duplicate check, so even an instance about to be destroyed has a valid
        // transform.
        transform = base.transform;

        if (_instance)
        {
            Debug.LogError("Two instances of MainCamera in level. THIS IS VERY BAD!!! Destroying this one now.");
            Destroy(base.gameObject);
            return;
        }

        _instance = this;
    }

    void Start()
    {
        // Builds the starting settings from this object's transform, so Update has a pose before
        // any controller reports one.
        currentSettings = new CamControlSettings(this.transform);

        MessageSystem.Register<OnMainPathReset>(OnMainPathReset, this.gameObject);
        MessageSystem.Register<ChangeToDefaultCamController>(ChangeToDefaultCamController, this.gameObject);
        MessageSystem.Register<SetCamController>(OnSetCamController, this.gameObject);
        MessageSystem.Register<LockCamController>(LockSetController, this.gameObject);
        MessageSystem.Register<UnlockCamController>(UnlockCamController, this.gameObject);

        // The default holder has weight 1, no fades and duration -1, so it never expires on its
        // own.
        currentCamControllerHolder = new CamControllerHolder(defaultCamController);
        AddCamControllerHolder(currentCamControllerHolder);

        MessageSystem.Register<BeforePrePitStop>(EnterPrePitstopCam, this.gameObject);
        MessageSystem.Register<EnterPitStop>(EnterPitstopCam, this.gameObject);
        MessageSystem.Register<ExitPitStop>(GameplayCam, this.gameObject);

        MessageSystem.Register<LemmySpawned>(OnLemmySpawn, this.gameObject);
        MessageSystem.Register<TentacleConnected>(OnTentacleConnected, this);
    }

    private void OnTentacleConnected(TentacleConnected message)
    {
        // Projects the connection point onto the main camera path. Every active controller then
        // adjusts to that path position.
        var newRootAmount = CameraPathHandler.Instance.MainPath.GetClosestPathPosition(message.Position);
        for (int i = 0; i < camControllers.Count; i++)
        {
            camControllers[i].controller.AdjustCamera(newRootAmount);
        }
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        // Screen and ray conversions use the input camera, not the render camera.
        return _gameplayInputCam.WorldToScreenPoint(position);
    }

    public Ray ScreenPointToRay(Vector3 position)
    {
        return _gameplayInputCam.ScreenPointToRay(position);
    }

    public Transform GetGameplayCamTransform()
    {
        return _gameplayInputCam.transform;
    }

    /// <summary>
    /// Performs the same switch as EnterPitstopCam, so the pitstop view appears from the
    /// pre-pitstop stage on.
    /// </summary>
    private void EnterPrePitstopCam(BeforePrePitStop message)
    {
        _gameplayRenderCam.enabled = false;
        _inPitstopCamera.enabled = true;
        _inPitstopBackCam.enabled = true;
    }

    private void EnterPitstopCam(EnterPitStop message)
    {
        _gameplayRenderCam.enabled = false;
        _inPitstopCamera.enabled = true;
        _inPitstopBackCam.enabled = true;
    }

    private void GameplayCam(ExitPitStop message)
    {
        _gameplayRenderCam.enabled = true;
        _inPitstopCamera.enabled = false;
        _inPitstopBackCam.enabled = false;
    }

    private void OnLemmySpawn(LemmySpawned message)
    {
        // Spawning restores the gameplay view in the same way as leaving the pitstop.
        _gameplayRenderCam.enabled = true;
        _inPitstopCamera.enabled = false;
        _inPitstopBackCam.enabled = false;
    }

    private void OnMainPathReset(OnMainPathReset message)
    {
        // Keeps only the persistent holder, dropping any temporary blended controllers.
        CleanUpControllers();
    }

    private void OnSetCamController(SetCamController message)
    {
        SetCamController(message.CameraController, message.LockObject);
    }

    private void SetCamController(BaseCameraController controller, UnityEngine.Object lockObject = null)
    {
        if (controller == null)
        {
            Debug.LogError("Trying to set null camera controller", controller);
            return;
        }

        // A null lock object, which ChangeToDefaultCamController always passes, is rejected while
        // any lock is active.
        if (_lockObject && _lockObject != lockObject)
        {
            return;
        }

        if (currentCamController != null)
        {
            // The outgoing controller is reset before being replaced.
            currentCamController.Reset();
        }
        currentCamController = controller;
        // Reuses the persistent holder and clears the list, so every other blend, including fading
        // ones, ends at once. The holder's elapsed time is not reset.
        currentCamControllerHolder.controller = currentCamController;
        camControllers.Clear();
        camControllers.Add(currentCamControllerHolder);
    }

    public void LockSetController(LockCamController message)
    {
        _lockObject = message.LockObject;
    }

    public void UnlockCamController(UnlockCamController message)
    {
        // Clears the lock no matter which object set it.
        _lockObject = null;
    }

    private void ChangeToDefaultCamController(ChangeToDefaultCamController message)
    {
        SetCamController(defaultCamController);
    }

    void Update()
    {
        if (!LevelHandler.IsLoaded || LevelHandler.Instance.isPreloading || !isEnabled)
        {
            return;
        }

        float deltaTime = Time.deltaTime;

        // Walking backwards lets holders be removed without skipping the next entry.
        for (int i = camControllers.Count - 1; i >= 0; i--)
        {
            camControllers[i].UpdateTime(deltaTime);
            // A duration of -1 means the holder never expires. Otherwise it is removed once its
            // elapsed time reaches the duration. A holder made with the parameterless constructor
            // has duration 0, so it is dropped on its first update unless duration is set.
            if (!camControllers[i].controller || (camControllers[i].duration != -1 && camControllers[i].time >= camControllers[i].duration))
            {
                RemoveCamControllerHolder(camControllers[i]);
            }
        }

        // With an empty list the previous pose is kept, and Control applies it again.
        if (camControllers.Count > 0)
        {
            currentSettings = AverageHolders(camControllers);
        }

        Control(currentSettings);
    }

    public void RemoveCamControllerHolder(CamControllerHolder controllerHolder)
    {
        if (camControllers.Contains(controllerHolder))
        {
            camControllers.Remove(controllerHolder);
        }
    }

    public void AddCamControllerHolder(CamControllerHolder controllerHolder)
    {
        if (!camControllers.Contains(controllerHolder))
        {
            camControllers.Add(controllerHolder);
        }
    }

    public void CleanUpControllers()
    {
        for (int i = camControllers.Count - 1; i >= 0; i--)
        {
            if (camControllers[i] != currentCamControllerHolder)
            {
                camControllers.RemoveAt(i);
            }
        }
    }

    public void ShakeCamera()
    {
        camShake.StartShake();
    }

    public void Control(CamControlSettings settings)
    {
        // A NaN x coordinate marks an invalid pose, so the transform keeps its current placement.
        if (float.IsNaN(settings.position.x))
        {
            return;
        }
        transform.position = settings.position;
        transform.rotation = settings.rotation;
    }

    public void MoveTo(Transform trans)
    {
        MoveTo(trans.position, trans.rotation);
    }

    public void MoveTo(Vector3 position, Quaternion rotation)
    {
        // Overwrites the shared pose, so the controllers receive this as their previous pose on
        // the next blend.
        currentSettings.position = position;
        currentSettings.rotation = rotation;
        Control(currentSettings);
    }

    /// <summary>
    /// Position is a weighted mean. Rotation is rebuilt from weighted means of each pose's forward
    /// and up vectors. For example, weights 1 and 3 at x = 0 and x = 4 give x = (0 + 12) / 4 = 3.
    /// </summary>
    private CamControlSettings AverageHolders(List<CamControllerHolder> holders)
    {
        Vector3 pos = Vector3.zero;
        Vector3 forward = Vector3.zero;
        Vector3 upward = Vector3.zero;
        CamControlSettings setting = new CamControlSettings();
        float totalWeight = 0;

        for (int i = 0; i < holders.Count; i++)
        {
            float weight = holders[i].GetCurrentWeight();
            // Every holder's controller runs each frame, even at weight zero, and receives the
            // previous pose.
            setting = holders[i].controller.Control(currentSettings, Time.deltaTime);
            totalWeight += weight;
            // If any controller reports NaN, the whole blend is abandoned and the previous pose is
            // kept.
            if (float.IsNaN(setting.position.x))
            {
                return currentSettings;
            }
            pos += setting.position * weight;
            forward += (setting.rotation * Vector3.forward) * weight;
            upward += (setting.rotation * Vector3.up) * weight;
        }

        // With total weight 0 there is nothing to blend, so the previous pose is kept.
        if (totalWeight > 0)
        {
            pos /= totalWeight;
            forward /= totalWeight;
            upward /= totalWeight;
        }
        else
        {
            return currentSettings;
        }

        setting.position = pos;
        setting.rotation = Quaternion.LookRotation(forward, upward);
        return setting;
    }

    /// <summary>
    /// Write order: shake object, four cameras, default controller, holder count, then each holder.
    /// Unity_Deserialize reads in exactly this order.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteUnityEngineObject(camShake);
        SerializedStateWriter.Instance.WriteUnityEngineObject(_gameplayInputCam);
        SerializedStateWriter.Instance.WriteUnityEngineObject(_gameplayRenderCam);
        SerializedStateWriter.Instance.WriteUnityEngineObject(_inPitstopBackCam);
        SerializedStateWriter.Instance.WriteUnityEngineObject(_inPitstopCamera);
        SerializedStateWriter.Instance.WriteUnityEngineObject(defaultCamController);
        if (camControllers == null)
        {
            // A null list is written as count 0, and deserialization then creates an empty list.
            SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            SerializedStateWriter.Instance.WriteInt32(camControllers.Count);
            for (int i = 0; i < camControllers.Count; i++)
            {
                CamControllerHolder cam;
                if(camControllers[i] == null)
                {
                  // A null entry is written as a fresh holder so the count still matches the
                  // entries that follow.
                  cam = new CamControllerHolder();
                }
                else
                {
                  cam = camControllers[i];
                }
                cam.Unity_Serialize();
            }
        }
    }

    public override void Unity_Deserialize()
    {
        camShake = SerializedStateReader.Instance.ReadUnityEngineObject() as ShakeObject;
        _gameplayInputCam = SerializedStateReader.Instance.ReadUnityEngineObject() as Camera;
        _gameplayRenderCam = SerializedStateReader.Instance.ReadUnityEngineObject() as Camera;
        _inPitstopBackCam = SerializedStateReader.Instance.ReadUnityEngineObject() as Camera;
        _inPitstopCamera = SerializedStateReader.Instance.ReadUnityEngineObject() as Camera;
        defaultCamController = SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCameraController;
        var count = SerializedStateReader.Instance.ReadInt32();
        // Elapsed time is not in the stream, so restored holders start at time zero.
        camControllers = new List<CamControllerHolder>(count);
        for (int i = 0; i < count; i++)
        {
            CamControllerHolder cs = new CamControllerHolder();
            cs.Unity_Deserialize();
            camControllers.Add(cs);
        }
    }

    /// <summary>
    /// Replaces each stored object reference with the instance the remapper maps it to, skipping
    /// nulls, and lets each holder remap its controller.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (camShake != null)
        {
            camShake = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(camShake) as ShakeObject;
        }
        if (_gameplayInputCam != null)
        {
            _gameplayInputCam = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_gameplayInputCam) as Camera;
        }
        if (_gameplayRenderCam != null)
        {
            _gameplayRenderCam = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_gameplayRenderCam) as Camera;
        }
        if (_inPitstopBackCam != null)
        {
            _inPitstopBackCam = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_inPitstopBackCam) as Camera;
        }
        if (_inPitstopCamera != null)
        {
            _inPitstopCamera = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_inPitstopCamera) as Camera;
        }
        if (defaultCamController != null)
        {
            defaultCamController = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(defaultCamController) as BaseCameraController;
        }
        if (camControllers != null)
        {
            for (int i = 0; i < camControllers.Count; i++)
            {
                if (camControllers[i] != null)
                {
                    camControllers[i].Unity_RemapPPtrs();
                }
            }
        }
    }
}

/// <summary>
/// One controller's contribution to the blend: a weight scaled by fade-in and fade-out ramps over
/// its lifetime, with duration -1 meaning it never expires.
/// </summary>
[Serializable]
public class CamControllerHolder : IUnitySerializable
{
    public float fadeInDuration;
    public float fadeOutDuration;
    public float duration;
    /// <summary>
    /// Only grows, through UpdateTime. It is never reset and is not serialized.
    /// </summary>
    private float _time;
    public float weight;
    public BaseCameraController controller;

    public CamControllerHolder()
    {
    }

    public CamControllerHolder(BaseCameraController controller)
    {
        this.controller = controller;
        this.duration = -1;
        this.fadeInDuration = 0;
        this.fadeOutDuration = 0;
        this._time = 0;
        this.weight = 1;
    }

    public float time
    {
        get
        {
            return _time;
        }
    }

    public void UpdateTime(float deltaTime)
    {
        _time += deltaTime;
    }

    public float GetCurrentWeight()
    {
        float result = 1;

        // A controller inactive in the hierarchy contributes nothing, whatever its fade state.
        if (!controller.gameObject.activeInHierarchy)
        {
            return 0;
        }

        // With a fade-in of 0.5, time 0.25 gives 0.5. A fade-in of zero skips this branch because
        // time is never below zero.
        if (time < fadeInDuration)
        {
            result = time / fadeInDuration;
        }
        else if (duration != -1 && time > (duration - fadeOutDuration))
        {
            // Linear ramp-down over the last fadeOutDuration seconds. With duration 4 and fade-out
            // 1, time 3.5 gives 1 - (3.5 - 3) / 1 = 0.5.
            result = 1 - (time - (duration - fadeOutDuration)) / fadeOutDuration;
        }

        return result * weight;
    }

    /// <summary>
    /// Writes the fields in the order Unity_Deserialize reads them: fade-in, fade-out, duration,
    /// weight, controller.
    /// </summary>
    public virtual void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteSingle(fadeInDuration);
        SerializedStateWriter.Instance.WriteSingle(fadeOutDuration);
        SerializedStateWriter.Instance.WriteSingle(duration);
        SerializedStateWriter.Instance.WriteSingle(weight);
        SerializedStateWriter.Instance.WriteUnityEngineObject(controller);
    }

    public virtual void Unity_Deserialize()
    {
        fadeInDuration = SerializedStateReader.Instance.ReadSingle();
        fadeOutDuration = SerializedStateReader.Instance.ReadSingle();
        duration = SerializedStateReader.Instance.ReadSingle();
        weight = SerializedStateReader.Instance.ReadSingle();
        controller = SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCameraController;
    }

    public virtual void Unity_RemapPPtrs()
    {
        if (controller != null)
        {
            controller = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(controller) as BaseCameraController;
        }
    }
}
