/*
 * Drives a UI panel GameObject through open and close transitions. Open activates the object,
 * plays an optional opening clip, and fires the start handlers, audio triggers and FSM events.
 * Close plays an optional closing clip before deactivating the object. The State property carries
 * a transition across frames: Update polls whether a clip is still playing and, once it has
 * stopped, finishes the pending transition with OpenEnd or DoClose. OnDisable forces the state to
 * Closed however the object becomes inactive. The Unity_ methods write and read the inspector
 * fields in one fixed order, and the static methods reach each member through GC handles.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class AnimatedPanel : MonoBehaviour, IUnitySerializable
{
    #region Public inspector parameters
    /// <summary>
    /// Receives the named panel events through SendToFsm. When it is left empty, Awake looks for
    /// one on the same GameObject, and while it is null SendToFsm skips the send.
    /// </summary>
    public PlayMakerFSM targetFsm;
    #endregion

    #region private member variables
    /// <summary>
    /// Invalid is the default value, so a new panel starts there and OnEnable turns it into Open.
    /// Initializing1 and Initializing2 make Update wait one tick each and then call CloseImmidiate,
    /// and OnDisable deactivates the object while either is set.
    /// </summary>
    protected enum PanelState
    {
        Invalid,
        Initializing1,
        Initializing2,
        Closed,
        Opening,
        Open,
        Closing
    }
    /// <summary>
    /// Both clips are optional. When the one a transition needs is null, that transition completes
    /// within the same call instead of waiting for Update.
    /// </summary>
    public AnimationClip openClip;
    public AnimationClip closeClip;
    /// <summary>
    /// When both animation references are set, the clip helpers and IsPlayingAnimation use
    /// realtimeAnimation and ignore _animation. DoClose and OnDisable, however, stop only
    /// _animation.
    /// </summary>
    [SerializeField]
    protected Animation _animation;
    [SerializeField]
    protected RealTimeAnimation realtimeAnimation;

    /// <summary>
    /// Backing delegates for the public events. onCloseStart also gathers the handlers passed to
    /// Open(Action), and Close sets it to null after invoking it, while the other three keep their
    /// handlers.
    /// </summary>
    private Action onOpenStart;
    private Action onCloseStart;
    private Action onCloseEnd;
    private Action onOpenEnd;

    /// <summary>
    /// Posted at each stage of a transition: closing and closed from Close and OnDisable, opening
    /// from Open, and open from OpenEnd. Unity_Serialize and Unity_Deserialize replace any null
    /// entry with a trigger built from null.
    /// </summary>
    public FabricAudioEventTrigger OnClosingAudioEvent;
    public FabricAudioEventTrigger OnClosedAudioEvent;
    public FabricAudioEventTrigger OnOpeningAudioEvent;
    public FabricAudioEventTrigger OnOpenAudioEvent;

    /// <summary>
    /// Set to true if you have a panel that should mirror another panel.
    /// Attach this script to the back panel and make the front panel the
    /// PanelToRefresh's parent
    /// </summary>
    public bool getPanelToRefreshFromParent;
    /// <summary>
    /// The UIPanel that LateUpdate refreshes when WantsRefresh is set. Awake takes it from this
    /// GameObject, and Start falls back to the parent's when the flag above is true.
    /// </summary>
    private UIPanel panelToRefresh;

    /// <summary>
    /// When true, Open and Close write the panel's name to the log. Open logs even when it returns
    /// early because the panel is already open or opening.
    /// </summary>
    public bool logOpenClose = false;
    #endregion

    public AnimatedPanel()
    {
    }

    # region public events
    // Called when the panel starts closing. Handlers are cleared once they have been called.
    public event Action CloseStartEvent { add { onCloseStart += value; } remove { onCloseStart -= value; } }

    // Called when the panel has finished closing.
	public event Action CloseEndEvent { add { onCloseEnd += value; } remove { onCloseEnd -= value; } }

    // Called when the panel starts opening.
    public event Action OpenStartEvent { add { onOpenStart += value; } remove { onOpenStart -= value; } }

    // Called when the panel has finished opening.
	public event Action OpenEndEvent { add { onOpenEnd += value; } remove { onOpenEnd -= value; } }

    #endregion

    #region accessors
    /// <summary>
    /// Written by the transition methods and by the SetState static method. The Is* properties
    /// below are plain comparisons against it.
    /// </summary>
    protected PanelState State { get; set; }

    public RealTimeAnimation RealTimeAnimation
    {
        get { return realtimeAnimation; }
    }

    public bool IsClosed
    {
		get { return State == PanelState.Closed; }
    }

    public bool IsClosing
    {
        get { return State == PanelState.Closing; }
    }

    public bool IsOpen
    {
		get { return State == PanelState.Open; }
    }

    public bool IsOpening {
		get { return State == PanelState.Opening; }
	}

    /// <summary>
    /// Set from outside to ask for a refresh. The getter is private, so only LateUpdate reads it,
    /// and LateUpdate clears it after refreshing.
    /// </summary>
    public bool WantsRefresh
    {
        set; private get;
    }
    #endregion

    #region monobehaviour methods

    /// <summary>
    /// Fills any reference left empty in the inspector from the components on this GameObject.
    /// realtimeAnimation is searched on the GameObject that holds _animation, so it stays null when
    /// no Animation was found. Awake runs before Start, so Start's parent fallback only applies
    /// when this object has no UIPanel.
    /// </summary>
    protected virtual void Awake ()
    {
        if (_animation == null)
        {
            _animation = GetComponent<Animation>();
        }

        if (realtimeAnimation == null && _animation != null)
        {
            realtimeAnimation = _animation.gameObject.GetComponent<RealTimeAnimation>();
        }

		if (targetFsm == null)
		{
			targetFsm = GetComponent<PlayMakerFSM>();
		}

        if (panelToRefresh == null)
        {
            panelToRefresh = GetComponent<UIPanel>();
        }
    }

    /// <summary>
    /// A panel enabled before anything set its state counts as already open, so a later Open
    /// returns early and a later Close plays the closing clip. Any other state is left alone, so
    /// the Opening state set by Open survives the activation that Open triggers.
    /// </summary>
    private void OnEnable()
    {
        if (State == PanelState.Invalid)
        {
            State = PanelState.Open;
        }
    }

    /// <summary>
    /// The parent lookup reads transform.parent, so a panel with getPanelToRefreshFromParent set
    /// needs a parent in the hierarchy.
    /// </summary>
    private void Start()
    {
        if (panelToRefresh == null && getPanelToRefreshFromParent)
        {
            panelToRefresh = transform.parent.GetComponent<UIPanel>();
        }
    }

    /// <summary>
    /// Runs whenever the component is disabled, including through DoClose and CloseImmidiate. For
    /// example, a panel in Open that is deactivated from outside posts the closing audio and then
    /// the closed audio. During DoClose the state is Closing, so only the closed audio is posted.
    /// In both cases the state ends as Closed.
    /// </summary>
    private void OnDisable()
    {
        if (State == PanelState.Initializing1 || State == PanelState.Initializing2)
        {
            // SetActive(false) clears the object's own active flag, so an object disabled while
            // still initializing stays inactive even if its parent is activated again.
            gameObject.SetActive(false);
        }

        if (IsOpen || IsOpening)
        {
            OnClosingAudioEvent.PostEvent();
        }
        
        OnClosedAudioEvent.PostEvent();

        if (_animation != null)
        {
            _animation.Stop();           
        }

		State = PanelState.Closed;
    }

    /// <summary>
    /// Closes the object immidiatly, setting active objects to false
    /// </summary>
    public void CloseImmidiate()
    {
        // An object already inactive in the hierarchy gets no OnDisable call from
        // SetActive(false). OnDisable is therefore called directly so the closed audio is still
        // posted and the state becomes Closed.
        if (!gameObject.activeInHierarchy)
        {
            OnDisable();
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs only while the object is active. Each frame it first advances the initializing states
    /// and then checks whether a pending transition's clip has stopped. A Closing state finishes
    /// with DoClose and an Opening state finishes with OpenEnd, in the first Update after playback
    /// ends.
    /// </summary>
    protected void Update()
    {
        if (State == PanelState.Initializing1)
        {
            State = PanelState.Initializing2;
        }
        else if (State == PanelState.Initializing2)
        {
            // need to do this for another tick b/c the object spawns with active == true
            // this ensures it will be inactive and not update, etc.
            CloseImmidiate();
        }

        // IsPlayingAnimation is false when neither animation reference is set, so a Closing or
        // Opening state left that way completes on the next frame.
        if (IsClosing && !IsPlayingAnimation)
        {
            DoClose();
        }

        if (IsOpening && !IsPlayingAnimation)
        {
            OpenEnd();
        }
    }

    /// <summary>
    /// Runs after every Update of the frame, so any number of WantsRefresh requests within one
    /// frame cause a single Refresh. The flag stays set while panelToRefresh is null.
    /// </summary>
    protected void LateUpdate()
    {
        if (WantsRefresh && panelToRefresh != null)
        {
            panelToRefresh.Refresh();            
            WantsRefresh = false;
        }
    }
    #endregion

    #region open/close functions

    /// <summary>
    /// A special Open function in case order matters!
    /// This is the same function as Open, but it takes a callback to be called when the "closing animation" is done.
    /// In just may seem weird to define a close callback in the Open function, but the it is a gameObject
    /// which will be closed, thus this parameter.
    /// </summary>
    public void Open(Action onClosing)
    {
        // The handler joins onCloseStart, so it runs once at the start of the next Close and is
        // then dropped together with the other close-start handlers.
        Open(onClosing, false);
    }

    /// <summary>
    /// Opens the object immidiatly, skipping the animation, essentially a quick enable/disable with playsound
    /// </summary>
    public void OpenImmidiate()
    {
        // Passes immediate as true, so the opening clip is moved forward right after it starts.
        // OpenEnd still runs from Update once the clip stops, or within this call when no clip can
        // play.
        Open(null, true);
    }

	/// <summary>
	/// Action for clean closing
	/// </summary>
	public void Close ()
	{
	    // A panel whose object or any parent is inactive does nothing here, whatever its state,
	    // and its close-start handlers are kept.
	    if (IsClosing || !gameObject.activeInHierarchy)
		{
			return;
		}

        // An open still in progress is finished first, so the open-end handlers, audio and FSM
        // event run before the closing ones, and the opening clip is stopped before the closing
        // clip starts.
        if (IsOpening)
        {
            StopClip();
            OpenEnd();
        }

        // The state is set before any handler runs, so a handler that calls Close again returns at
        // the first check.
        State = PanelState.Closing;

		OnClosingAudioEvent.PostEvent ();

        if (logOpenClose)
        {
            Debug.Log(string.Format ("Close panel {0}", name));
        }

        // The handlers run before the FSM event and the clip and are then dropped, so each handler
        // passed to Open(Action) runs for one close only.
        if (onCloseStart != null)
        {
            onCloseStart();
            onCloseStart = null; //some objects need to close before other objects are told to close
        }

        SendToFsm("OnPanelClosing");

        // With no closing clip or no animation component, the panel closes within this call, so
        // the close-end handlers have already run when Close returns.
        if (!PlayCloseClip())
        {
            DoClose();
        }
	}

    /// <summary>
    /// Finishes a close by stopping _animation, notifying the FSM and deactivating the object.
    /// SetActive(false) runs OnDisable before the state line below, and OnDisable already sets
    /// Closed and posts the closed audio. onCloseEnd runs last and, unlike onCloseStart, is kept
    /// for later closes.
    /// </summary>
    protected void DoClose()
    {
        if (_animation != null)
        {
            _animation.Stop();
        }

        SendToFsm("OnPanelClosed");
        gameObject.SetActive(false);

        State = PanelState.Closed;

        if (onCloseEnd != null)
        {
            onCloseEnd();
        }
    }

	/// <summary>
	/// Open the specified gameObject. With sound.
	/// </summary>
    public void Open()
	{
        // Opens with the clip played from its start and adds no close handler.
        Open(null, false);
	}

	/// <summary>
	/// Opens the panel, optionally jumping to the end of the opening animation.
	/// </summary>
    private void Open(Action onClosing, bool immidiate)
    {
        // The handler is added before the state check, so it is kept even when the call returns
        // early. A null handler leaves the delegate unchanged.
        onCloseStart += onClosing;

        if (logOpenClose)
        {
            Debug.Log(string.Format("Open panel {0}", name));
        }

        // Repeated calls while the panel is open or opening change nothing beyond the handler and
        // the log above. A Closing panel is switched back to Opening, so Update then finishes an
        // open instead of the close.
        if (State == PanelState.Open || State == PanelState.Opening)
        {
            return;
        }

        State = PanelState.Opening;

        // Activating an object for the first time runs Awake and then OnEnable within this call,
        // so the component references used below are filled in before any clip is played.
        gameObject.SetActive(true);

        OnOpeningAudioEvent.PostEvent();

        if (onOpenStart != null)
        {
            onOpenStart();
        }

        // BroadcastMessage reaches this GameObject and its children. DontRequireReceiver lets
        // objects without an OnOpenPanelStart method ignore the message.
        BroadcastMessage("OnOpenPanelStart", SendMessageOptions.DontRequireReceiver);

        SendToFsm("OnOpenPanelStart");


        // When no clip plays, the open finishes right away. Otherwise Update calls OpenEnd once
        // IsPlayingAnimation turns false.
        if (!PlayOpenClip(immidiate))
        {
            OpenEnd();
        }
    }

    /// <summary>
    /// Completes an open and is called from Update after the clip, from Open when no clip plays,
    /// and from Close to finish an interrupted open. It neither checks nor clears any handler, so
    /// onOpenEnd handlers stay registered for later opens.
    /// </summary>
    private void OpenEnd()
    {
        State = PanelState.Open;

        OnOpenAudioEvent.PostEvent();

        if (onOpenEnd != null)
        {
            onOpenEnd();
        }

        BroadcastMessage("OnOpenPanelEnd", SendMessageOptions.DontRequireReceiver);
        SendToFsm("OnOpenPanelEnd");
    }
	#endregion

    #region animation stuff


    /// <summary>
    /// Does nothing when no FSM was assigned or found in Awake.
    /// </summary>
    protected void SendToFsm(string eventName)
    {
        if (targetFsm != null)
        {
            targetFsm.SendEvent(eventName);
        }
    }

    /// <summary>
    /// realtimeAnimation takes precedence: when it is set, _animation is not consulted even if it
    /// is playing.
    /// </summary>
    protected bool IsPlayingAnimation
    {
        get
        {
            if (realtimeAnimation != null)
            {
                return realtimeAnimation.HasClip;
            }
            if (_animation != null)
            {
                return _animation.isPlaying;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns whether a clip was started, which tells Open whether to wait for Update. On
    /// _animation the clip is played by name, so it has to be one of that component's clips.
    /// </summary>
    protected bool PlayOpenClip(bool immidiate)
    {
        if (openClip != null)
        {
            if (realtimeAnimation != null)
            {
                realtimeAnimation.PlayClip(openClip);
                // With immediate set, the clip is moved forward by the fixed offset right after
                // starting. The method still returns true, so OpenEnd waits for Update.
                if (immidiate)
                {
                    realtimeAnimation.SetFraction(0.95f);
                }
                return true;
            }
            else if (_animation != null)
            {
                _animation.Play(openClip.name);
                if (immidiate)
                {
                    _animation[openClip.name].time = 0.95f;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Chooses the player the same way as PlayOpenClip but has no immediate option. A false result
    /// makes Close call DoClose at once.
    /// </summary>
    protected bool PlayCloseClip()
    {
        if (closeClip != null)
        {
            if (realtimeAnimation != null)
            {
                realtimeAnimation.PlayClip(closeClip);
                return true;
            }
            else if (_animation != null)
            {
                _animation.Play(closeClip.name);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Stops whichever player the clip methods would use, giving realtimeAnimation precedence.
    /// </summary>
    protected void StopClip()
    {
        if (realtimeAnimation != null)
        {
            realtimeAnimation.Stop();
        }
        else if (_animation != null)
        {
            _animation.Stop();
        }
    }

    #endregion

	#region IUnitySerializable implementation
	/// <summary>
	/// Writes the fields in a fixed order: the five object references, the four audio triggers
	/// through their own Unity_Serialize, and then the two flags, each followed by Align.
	/// Unity_Deserialize reads in exactly this order, so a field added to one method must be added
	/// at the same place in the other. Null triggers are replaced before writing, so serializing
	/// changes the object.
	/// </summary>
	public override void Unity_Serialize ()
	{
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject (this.targetFsm);
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject (this.openClip);
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject (this.closeClip);
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject (this._animation);
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject (this.realtimeAnimation);
	    if ((this.OnClosingAudioEvent == null)) {
	        this.OnClosingAudioEvent = new FabricAudioEventTrigger(null);
	    }
	    this.OnClosingAudioEvent.Unity_Serialize ();
	    if ((this.OnClosedAudioEvent == null)) {
	        this.OnClosedAudioEvent = new FabricAudioEventTrigger(null);
	    }
	    this.OnClosedAudioEvent.Unity_Serialize ();
	    if ((this.OnOpeningAudioEvent == null)) {
	        this.OnOpeningAudioEvent = new FabricAudioEventTrigger(null);
	    }
	    this.OnOpeningAudioEvent.Unity_Serialize ();
	    if ((this.OnOpenAudioEvent == null)) {
	        this.OnOpenAudioEvent = new FabricAudioEventTrigger(null);
	    }
	    this.OnOpenAudioEvent.Unity_Serialize ();
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean (this.getPanelToRefreshFromParent);
	    UnityEngine.Serialization.SerializedStateWriter.Instance.Align ();
	    UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean (this.logOpenClose);
	    UnityEngine.Serialization.SerializedStateWriter.Instance.Align ();
	}
	
	/// <summary>
	/// Each read consumes the next stored value, so the order must match Unity_Serialize. Existing
	/// trigger instances are reused and filled in place, and only null ones are created.
	/// </summary>
	public override void Unity_Deserialize ()
	{
	    this.targetFsm = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as PlayMakerFSM);
	    this.openClip = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip);
	    this.closeClip = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip);
	    this._animation = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Animation);
	    this.realtimeAnimation = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as RealTimeAnimation);
	    if ((this.OnClosingAudioEvent == null)) {
	        this.OnClosingAudioEvent = new FabricAudioEventTrigger(null);
	    }
	    this.OnClosingAudioEvent.Unity_Deserialize ();
	    if ((this.OnClosedAudioEvent == null)) {
	        this.OnClosedAudioEvent = new FabricAudioEventTrigger(null);
	    }
	    this.OnClosedAudioEvent.Unity_Deserialize ();
	    if ((this.OnOpeningAudioEvent == null)) {
	        this.OnOpeningAudioEvent = new FabricAudioEventTrigger(null);
	    }
	    this.OnOpeningAudioEvent.Unity_Deserialize ();
	    if ((this.OnOpenAudioEvent == null)) {
	        this.OnOpenAudioEvent = new FabricAudioEventTrigger(null);
	    }
	    this.OnOpenAudioEvent.Unity_Deserialize ();
	    this.getPanelToRefreshFromParent = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean ();
	    UnityEngine.Serialization.SerializedStateReader.Instance.Align ();
	    this.logOpenClose = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean ();
	    UnityEngine.Serialization.SerializedStateReader.Instance.Align ();
	}
	/// <summary>
	/// Replaces each stored object reference with the instance the remapper returns for it,
	/// skipping nulls, and lets the audio triggers remap their own references. The two flags hold
	/// no references and are left alone.
	/// </summary>
	public override void Unity_RemapPPtrs ()
	{
	    if ((this.targetFsm != null)) {
	        this.targetFsm = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.targetFsm) as PlayMakerFSM);
	    }
	    if ((this.openClip != null)) {
	        this.openClip = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.openClip) as AnimationClip);
	    }
	    if ((this.closeClip != null)) {
	        this.closeClip = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.closeClip) as AnimationClip);
	    }
	    if ((this._animation != null)) {
	        this._animation = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this._animation) as Animation);
	    }
	    if ((this.realtimeAnimation != null)) {
	        this.realtimeAnimation = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.realtimeAnimation) as RealTimeAnimation);
	    }
	    if ((this.OnClosingAudioEvent != null)) {
	        this.OnClosingAudioEvent.Unity_RemapPPtrs ();
	    }
	    if ((this.OnClosedAudioEvent != null)) {
	        this.OnClosedAudioEvent.Unity_RemapPPtrs ();
	    }
	    if ((this.OnOpeningAudioEvent != null)) {
	        this.OnOpeningAudioEvent.Unity_RemapPPtrs ();
	    }
	    if ((this.OnOpenAudioEvent != null)) {
	        this.OnOpenAudioEvent.Unity_RemapPPtrs ();
	    }
	}

	/// <summary>
	/// Passes the handle value to the base constructor and sets no field of this class.
	/// </summary>
	protected internal AnimatedPanel (UIntPtr dummy) : 
			base(dummy)
	{
	}
	
	/// <summary>
	/// These static accessors cast an untyped instance to read or write a flag, so an instance of
	/// another type throws InvalidCastException.
	/// </summary>
	public static bool ReadPanelRefreshFlag (object instance)
	{return ((AnimatedPanel)instance).getPanelToRefreshFromParent;}
	
	public static void WritePanelRefreshFlag (object instance, bool value)
	{((AnimatedPanel)instance).getPanelToRefreshFromParent = value;}
	
	public static bool ReadLogOpenClose (object instance)
	{return ((AnimatedPanel)instance).logOpenClose;}
	
	public static void WriteLogOpenClose (object instance, bool value)
	{((AnimatedPanel)instance).logOpenClose = value;}
	
	/// <summary>
	/// Each static method turns the instance handle back into the panel and calls one member,
	/// taking arguments from the slots at args, and returns -1 when that member has no result.
	/// Event handlers arrive as a handle in the first slot.
	/// </summary>
	public unsafe static long AddCloseEndHandler (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CloseEndEvent += ((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
	    return -1;
	}
	
	public unsafe static long AddCloseStartHandler (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CloseStartEvent += ((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
	    return -1;
	}
	
	public unsafe static long AddOpenEndHandler (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OpenEndEvent += ((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
	    return -1;
	}
	
	public unsafe static long AddOpenStartHandler (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OpenStartEvent += ((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
	    return -1;
	}
	
	public unsafe static long InvokeAwake (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Awake();
	    return -1;
	}
	
	public unsafe static long InvokeClose (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Close();
	    return -1;
	}
	
	public unsafe static long InvokeCloseImmidiate (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CloseImmidiate();
	    return -1;
	}
	
	public unsafe static long InvokeDoClose (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).DoClose();
	    return -1;
	}
	
	/// <summary>
	/// Getters box the member's value and return a new handle for it from ObjectToGCHandle.
	/// </summary>
	public unsafe static long GetIsClosed (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).IsClosed);
	}
	
	public unsafe static long GetIsClosing (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).IsClosing);
	}
	
	public unsafe static long GetIsOpen (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).IsOpen);
	}
	
	public unsafe static long GetIsOpening (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).IsOpening);
	}
	
	public unsafe static long GetIsPlayingAnimation (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).IsPlayingAnimation);
	}
	
	public unsafe static long GetRealTimeAnimation (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).RealTimeAnimation);
	}
	
	public unsafe static long GetState (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).State);
	}
	
	public unsafe static long GetWantsRefresh (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).WantsRefresh);
	}
	
	public unsafe static long InvokeLateUpdate (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LateUpdate();
	    return -1;
	}
	
	public unsafe static long InvokeOnDisable (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
	    return -1;
	}
	
	public unsafe static long InvokeOnEnable (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
	    return -1;
	}
	
	public unsafe static long InvokeOpen (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Open();
	    return -1;
	}
	
	public unsafe static long InvokeOpenWithClosingHandler (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Open(((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
	    return -1;
	}
	
	/// <summary>
	/// Reads the handler handle from the first slot and the immediate flag from the first byte of
	/// the second slot. Any non-zero byte counts as true.
	/// </summary>
	public unsafe static long InvokeOpenWithImmediate (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Open(((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)), (*((sbyte*)(args + 1)) != 0));
	    return -1;
	}
	
	public unsafe static long InvokeOpenEnd (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OpenEnd();
	    return -1;
	}
	
	public unsafe static long InvokeOpenImmidiate (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OpenImmidiate();
	    return -1;
	}
	
	public unsafe static long InvokePlayCloseClip (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).PlayCloseClip());
	}
	
	public unsafe static long InvokePlayOpenClip (long instance, long* args)
	{
	    return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).PlayOpenClip((*((sbyte*)args) != 0)));
	}
	
	public unsafe static long RemoveCloseEndHandler (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CloseEndEvent -= ((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
	    return -1;
	}
	
	public unsafe static long RemoveCloseStartHandler (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CloseStartEvent -= ((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
	    return -1;
	}
	
	public unsafe static long RemoveOpenEndHandler (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OpenEndEvent -= ((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
	    return -1;
	}
	
	public unsafe static long RemoveOpenStartHandler (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OpenStartEvent -= ((System.Action)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
	    return -1;
	}
	
	/// <summary>
	/// The event name arrives as a pointer to a UTF-16 string in the first slot, and
	/// Marshal.PtrToStringUni copies it into a managed string.
	/// </summary>
	public unsafe static long InvokeSendToFsm (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SendToFsm(System.Runtime.InteropServices.Marshal.PtrToStringUni(((System.IntPtr)(*((long*)(args + 0))))));
	    return -1;
	}
	
	/// <summary>
	/// The first slot is read as an int and cast to PanelState, so any int is stored, including
	/// values outside the enum's seven members.
	/// </summary>
	public unsafe static long SetState (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).State = ((AnimatedPanel.PanelState)(*((int*)args)));
	    return -1;
	}
	
	/// <summary>
	/// Any non-zero first byte sets WantsRefresh to true.
	/// </summary>
	public unsafe static long SetWantsRefresh (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).WantsRefresh = (*((sbyte*)args) != 0);
	    return -1;
	}
	
	public unsafe static long InvokeStart (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
	    return -1;
	}
	
	public unsafe static long InvokeStopClip (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).StopClip();
	    return -1;
	}
	
	public unsafe static long InvokeUnityDeserialize (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
	    return -1;
	}
	
	public unsafe static long InvokeUnityRemapPPtrs (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
	    return -1;
	}
	
	public unsafe static long InvokeUnitySerialize (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
	    return -1;
	}
	
	public unsafe static long InvokeUpdate (long instance, long* args)
	{
	    ((AnimatedPanel)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update();
	    return -1;
	}
	#endregion
}
