/*
 * Keeps one persistent audio manager alive across scenes, owns the audio listener it moves with
 * the main camera, and routes volume, time and focus messages into Fabric group volumes and event
 * triggers. Awake settles which instance survives and creates the listener. Start registers the
 * message handlers, marks the manager initialized, runs the one-shot init callback and applies the
 * saved sound settings. The static properties and helpers route through the single instance, and
 * the Unity_ methods write, read and remap its fields in one fixed order.
 */
using System;
using Fabric;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using static ElvaRen.Messages.Fabric.VolumeMessages;
using static ElvaRen.Messages.Tentacles2Touch.GraphicsMessages;

public class FabricAudioManager : MonoBehaviour, IUnitySerializable
{

    /// <summary>
    /// Inspector flag that is read through the static disableEventPosting, and only once Start has
    /// run.
    /// </summary>
    public bool _disableEventPosting = false;

    private static FabricAudioManager _instance = null;

    /// <summary>
    /// Set at the end of Start and never cleared in this class, so it stays true for the rest of
    /// the run.
    /// </summary>
    private static bool _isInitialized = false;
    public static bool disableEventPosting
    {
        get
        {
            // Before initialization there may be no instance to read, so posting is reported as
            // enabled instead of dereferencing a null Instance.
            if(!isInitialized) return false;
            return Instance._disableEventPosting;
        }
    }
    public static bool isInitialized { get { return _isInitialized; } }


    public static bool HasInstance { get { return _instance != null; } }

    private static FabricAudioManager Instance { get { return _instance; } }


    public EventManager eventManager;
    public Fabric.FabricManager fabricManager;
    public GroupComponent sfx;
    public GroupComponent music;
    public GroupComponent sfxVolume;
    public GroupComponent musicVolume;

    public FabricAudioEventTrigger TimeStoppedEvent ;
    public FabricAudioEventTrigger TimeStartedEvent;
    public FabricAudioEventTrigger FocusLostEvent ;
    public FabricAudioEventTrigger FocusGainedEvent;

    /// <summary>
    /// When two managers meet in Awake, a true value on the existing one lets the newcomer replace
    /// it; otherwise the newcomer destroys itself.
    /// </summary>
    private bool createdFromResources = false;

    private AudioListener _listener;

    private Transform _listenerTransform = null;

    /// <summary>
    /// Invoked once at the end of Start and then cleared, so a callback assigned after that point
    /// is never run.
    /// </summary>
    public static Action initDoneCallback = null;

    #region Singleton
    void Awake()
    {
        if (_instance != null)
        {
            if(_instance.createdFromResources)
            {
                Destroy(_instance.gameObject);
            }
            else
            {
                Destroy(gameObject);
                return;
            }

        }
        _instance = this;

        // The listener sits on its own child object, so LateUpdate can move it without moving the
        // manager, and it survives scene loads along with its parent.
        _listener = new GameObject().AddComponent<AudioListener>();
        _listener.transform.parent = transform;
        _listener.gameObject.name = "AudioListener_FabricControlled";

        DontDestroyOnLoad(gameObject);
    }
    #endregion

    #region MonoBehaviour Lifetime

    void Start()
    {
        MessageSystem.Register<SetMusicVolume>(OnSetMusicVolume, gameObject);
        MessageSystem.Register<SetSFXVolume>(OnSetSFXVolume, gameObject);
        MessageSystem.Register<UpdateVolumeSettings>(OnUpdateVolumeSettings, gameObject);
        MessageSystem.Register<TimeMessages.TimeStopped>(TimeStopped, gameObject);
        MessageSystem.Register<TimeMessages.TimeStarted>(TimeStarted, gameObject);
        
        MessageSystem.Register<FocusGained>(OnFocusGained, gameObject);
        MessageSystem.Register<FocusLost>(OnFocusLost, gameObject);

        // Set before the callback runs, so callback code already sees isInitialized as true and
        // disableEventPosting reading the instance.
        _isInitialized = true;
        
        if(initDoneCallback != null)
        {
            initDoneCallback();
            initDoneCallback = null;
        }

        // The handler ignores the message contents, so a default value is enough to apply the
        // saved on/off settings at startup.
        OnUpdateVolumeSettings(default(UpdateVolumeSettings));
    }

    void TimeStopped(TimeMessages.TimeStopped message)
    {
        TimeStoppedEvent.PostEvent();
    }

    void TimeStarted(TimeMessages.TimeStarted message)
    {
        TimeStartedEvent.PostEvent();
    }


    /// <summary>
    /// Volumes here are all or nothing: a saved setting of true gives volume 1 and false gives 0.
    /// </summary>
    void OnUpdateVolumeSettings(UpdateVolumeSettings message)
    {
        SetSFXVolume(SfxOn ? 1 : 0);
        SetMusicVolume(MusicOn ? 1 : 0);
    }

    void OnSetMusicVolume(SetMusicVolume message)
    {
        SetMusicVolume(message.Volume);
    }

    /// <summary>
    /// Each volume change is also broadcast, whether it came from a message or from the MusicOn
    /// setting.
    /// </summary>
    void SetMusicVolume(float volume)
    {
        musicVolume.Volume = volume;
        MessageSystem.Send(new MusicVolumeChanged(volume));
    }

    void OnSetSFXVolume(SetSFXVolume message)
    {
        SetSFXVolume(message.Volume);
    }

    void SetSFXVolume(float volume)
    {
        sfxVolume.Volume = volume;
        MessageSystem.Send(new SoundVolumeChanged(volume));

    }

    [SerializeField]
    protected float boomStickDistance = 50;

    /// <summary>
    /// LateUpdate runs after every Update of the frame, so camera movement made in Update is
    /// already in place.
    /// </summary>
    void LateUpdate()
    {
        if (MainCamera.IsLoaded)
        {
            // The listener sits boomStickDistance ahead of the camera along its view direction; a
            // camera at the origin facing +z with a distance of 50 puts the listener at (0, 0,
            // 50).
            _listener.transform.position = MainCamera.Instance.InputCam.transform.position + MainCamera.Instance.InputCam.transform.forward * boomStickDistance;
            _listener.transform.rotation = MainCamera.Instance.InputCam.transform.rotation;
            
        }
        else
        {
            // Without a loaded camera, the listener falls back to the world origin with no
            // rotation.
            _listener.transform.position = Vector3.zero;
            _listener.transform.rotation = Quaternion.identity;
        }
    }

    void OnFocusGained(FocusGained message)
    {
        FocusGainedEvent.PostEvent();
    }

    void OnFocusLost(FocusLost message)
    {
        FocusLostEvent.PostEvent();
    }

    #endregion

    #region Serialization

    public UnityEngine.AudioListener Listener { get { return _listener; } }
    /// <summary>
    /// Cached on first access; Instance is dereferenced without a check, so a manager must exist
    /// first.
    /// </summary>
    public static Transform ListenerTransform
    {
        get
        {
            if (Instance._listenerTransform == null)
            {
                Instance._listenerTransform = Instance.Listener.transform;
            }
            return Instance._listenerTransform;
        }
    }


    /// <summary>
    /// The getter reads only the save game, so it works without a manager; the setter saves at once
    /// and changes the live volume only when a manager exists.
    /// </summary>
    public static bool MusicOn
    {
        get { return MonoSingleton<SessionHandler>.Instance.SaveGame.MusicOn; }
        set
        {
            MonoSingleton<SessionHandler>.Instance.SaveGame.MusicOn = value;
            MonoSingleton<SessionHandler>.Instance.Save(true);
            if(HasInstance)
                Instance.SetMusicVolume(value ? 1 : 0);
        }
    }

    public static bool SfxOn
    {
        get { return MonoSingleton<SessionHandler>.Instance.SaveGame.SoundOn; }
        set
        {
            MonoSingleton<SessionHandler>.Instance.SaveGame.SoundOn = value;
            MonoSingleton<SessionHandler>.Instance.Save(true);
            if (HasInstance)
                Instance.SetSFXVolume(value ? 1 : 0);
        }
    }

    /// <summary>
    /// A missing trigger is replaced by a new one built with a null owner, so every trigger always
    /// writes or reads its own block in the stream.
    /// </summary>
    private static FabricAudioEventTrigger EnsureTrigger(FabricAudioEventTrigger trigger)
    {
        return trigger ?? new FabricAudioEventTrigger((IUnitySerializable)null);
    }

    /// <summary>
    /// Null passes through unchanged; otherwise the remapper supplies the replacement, and the cast
    /// yields null if that replacement is of another type.
    /// </summary>
    private static T Remap<T>(T obj) where T : class
    {
        if (ReferenceEquals(obj, null))
            return obj;
        return PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(obj) as T;
    }

    /// <summary>
    /// The write order here is the stream layout, and Unity_Deserialize must read the fields in
    /// exactly this order.
    /// </summary>
    public override void Unity_Serialize()
    {
        var writer = SerializedStateWriter.Instance;
        writer.WriteBoolean(_disableEventPosting);
        // This Align after the single boolean is matched by the Align the reader calls after its
        // ReadBoolean.
        writer.Align();
        writer.WriteUnityEngineObject(eventManager);
        writer.WriteUnityEngineObject(fabricManager);
        writer.WriteUnityEngineObject(sfx);
        writer.WriteUnityEngineObject(music);
        writer.WriteUnityEngineObject(sfxVolume);
        writer.WriteUnityEngineObject(musicVolume);

        TimeStoppedEvent = EnsureTrigger(TimeStoppedEvent);
        TimeStoppedEvent.Unity_Serialize();
        TimeStartedEvent = EnsureTrigger(TimeStartedEvent);
        TimeStartedEvent.Unity_Serialize();
        FocusLostEvent = EnsureTrigger(FocusLostEvent);
        FocusLostEvent.Unity_Serialize();
        FocusGainedEvent = EnsureTrigger(FocusGainedEvent);
        FocusGainedEvent.Unity_Serialize();

        // Written after the four trigger blocks, so the reader must also read it last.
        SerializedStateWriter.Instance.WriteSingle(boomStickDistance);
    }

    public override void Unity_Deserialize()
    {
        var reader = SerializedStateReader.Instance;
        _disableEventPosting = reader.ReadBoolean();
        reader.Align();
        eventManager = reader.ReadUnityEngineObject() as EventManager;
        fabricManager = reader.ReadUnityEngineObject() as Fabric.FabricManager;
        sfx = reader.ReadUnityEngineObject() as GroupComponent;
        music = reader.ReadUnityEngineObject() as GroupComponent;
        sfxVolume = reader.ReadUnityEngineObject() as GroupComponent;
        musicVolume = reader.ReadUnityEngineObject() as GroupComponent;

        TimeStoppedEvent = EnsureTrigger(TimeStoppedEvent);
        TimeStoppedEvent.Unity_Deserialize();
        TimeStartedEvent = EnsureTrigger(TimeStartedEvent);
        TimeStartedEvent.Unity_Deserialize();
        FocusLostEvent = EnsureTrigger(FocusLostEvent);
        FocusLostEvent.Unity_Deserialize();
        FocusGainedEvent = EnsureTrigger(FocusGainedEvent);
        FocusGainedEvent.Unity_Deserialize();

        boomStickDistance = SerializedStateReader.Instance.ReadSingle();
    }

    public override void Unity_RemapPPtrs()
    {
        eventManager = Remap(eventManager);
        fabricManager = Remap(fabricManager);
        sfx = Remap(sfx);
        music = Remap(music);
        sfxVolume = Remap(sfxVolume);
        musicVolume = Remap(musicVolume);

        // Triggers remap their own references; null ones are skipped because, unlike
        // serialization, nothing creates them here.
        if (TimeStoppedEvent != null)
            TimeStoppedEvent.Unity_RemapPPtrs();
        if (TimeStartedEvent != null)
            TimeStartedEvent.Unity_RemapPPtrs();
        if (FocusLostEvent != null)
            FocusLostEvent.Unity_RemapPPtrs();
        if (FocusGainedEvent != null)
            FocusGainedEvent.Unity_RemapPPtrs();
    }
    #endregion

    #region Utilities

    /// <summary>
    /// Does nothing without a manager; the parameter is set against the event's _eventName on the
    /// stored EventManager.
    /// </summary>
    public static void SetParameter(Fabric.Event postedEvent, string _parameter, float _value, GameObject _gameObject)
    {
        if (Instance != null)
        {
            Instance.eventManager.SetParameter(postedEvent._eventName, _parameter, _value, _gameObject);
        }
    }


    public static void PostEvent(Fabric.Event postedEvent)
    {
        if (Instance != null)
        {
            // A failed post is logged as a warning and otherwise ignored.
            if (!Instance.eventManager.PostEvent(postedEvent, false))
            {
                Log.Warn("Not able to play event: " + Log.Category.Sound + postedEvent.ToString());
            }
        }
    }

    #endregion

}
