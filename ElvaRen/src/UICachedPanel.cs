/*
 * A UI panel that registers itself with the UIController singleton when it wakes and reports the
 * start of each open and close to it. It can push a refresh message to every widget beneath it and
 * then notify its FSM, and a static helper finds the nearest such panel above any transform. Its
 * inherited animation and audio settings and its own fields are written, read and
 * reference-remapped in one fixed order.
 */
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;

[AddComponentMenu("ElvaRen/GUI/Views/Cached Panel")]
public class UICachedPanel : AnimatedPanel
{
	public UIPanel ParentUnder;
	/// <summary>
	/// When true, Awake leaves the panel's state alone instead of starting initialization.
	/// </summary>
	public bool DontCloseAfterInitialization = false;
	
	protected override void Awake()
	{
		base.Awake ();	
		MonoRSCSingleton<UIController,UIController.Creator>.Instance.RegisterPanel( this );
		// These subscriptions forward the start of each close and open to the controller.
		CloseStartEvent += OnClose;
		OpenStartEvent += OnOpen;
		// Initialization starts only when an FSM is present and the flag is false; with no
		// targetFsm, State is not changed here.
		if (targetFsm != null && DontCloseAfterInitialization == false)
		{
			this.State = PanelState.Initializing1;
		}
	}
	
	void OnClose()
	{
		MonoRSCSingleton<UIController,UIController.Creator>.Instance.PanelClosed( this );
	}
	
	void OnOpen()
	{
		MonoRSCSingleton<UIController,UIController.Creator>.Instance.PanelOpened( this );
	}
	
	public void UpdateWidgets()
	{
		// Reaches this GameObject and all its descendants; DontRequireReceiver avoids an error
		// when none of them handles it, and the FSM is told only after every widget has refreshed.
		BroadcastMessage("OnPanelUpdate", SendMessageOptions.DontRequireReceiver);
		this.SendToFsm("OnPanelUpdated");
	}

	/// <summary>
	/// Walks up from child, checking the child itself first, so it returns the nearest cached
	/// panel: a button under panel A under panel B yields A, and a transform with none above it
	/// yields null.
	/// </summary>
	public static UICachedPanel FindParentCachedPanel(Transform child)
	{
		UICachedPanel uc = child.GetComponent<UICachedPanel>();
		if (uc != null)
		{
			return uc;
		}
		Transform t = child.parent;
		if (t != null)
		{
			return UICachedPanel.FindParentCachedPanel(t);
		}
		return null;
	}

	#region Serialization

	/// <summary>
	/// Writes the inherited AnimatedPanel fields, then ParentUnder and
	/// DontCloseAfterInitialization; the order and every Align must match Unity_Deserialize step
	/// for step, or each later field is read from the wrong place.
	/// </summary>
	public override void Unity_Serialize()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( targetFsm as object );
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( openClip as object );
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( closeClip as object );
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( _animation as object );
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( realtimeAnimation as object );
		// An unset audio trigger is created so its data is always written, keeping the stream the
		// same length either way.
		if (OnClosingAudioEvent == null)
		{
			OnClosingAudioEvent = new FabricAudioEventTrigger(null);
		}
		OnClosingAudioEvent.Unity_Serialize();
		if (OnClosedAudioEvent == null)
		{
			OnClosedAudioEvent = new FabricAudioEventTrigger(null);
		}
		OnClosedAudioEvent.Unity_Serialize();
		if (OnOpeningAudioEvent == null)
		{
			OnOpeningAudioEvent = new FabricAudioEventTrigger(null);
		}
		OnOpeningAudioEvent.Unity_Serialize();
		if (OnOpenAudioEvent == null)
		{
			OnOpenAudioEvent = new FabricAudioEventTrigger(null);
		}
		OnOpenAudioEvent.Unity_Serialize();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean( getPanelToRefreshFromParent );
		// Align after each boolean pads the stream to the boundary the reader expects, since the
		// reader calls Align at the same points.
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean( logOpenClose );
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject( ParentUnder as object );
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean( DontCloseAfterInitialization );
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}

	public override void Unity_Deserialize()
	{
		// The as casts turn a stored object of another type into null rather than throwing.
		targetFsm = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as PlayMakerFSM;
		openClip = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.AnimationClip;
		closeClip = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.AnimationClip;
		_animation = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Animation;
		realtimeAnimation = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as RealTimeAnimation;
		// Audio triggers are created if missing so that their own Unity_Deserialize can fill them
		// in place.
		if (OnClosingAudioEvent == null)
		{
			OnClosingAudioEvent = new FabricAudioEventTrigger(null);
		}
		OnClosingAudioEvent.Unity_Deserialize();
		if (OnClosedAudioEvent == null)
		{
			OnClosedAudioEvent = new FabricAudioEventTrigger(null);
		}
		OnClosedAudioEvent.Unity_Deserialize();
		if (OnOpeningAudioEvent == null)
		{
			OnOpeningAudioEvent = new FabricAudioEventTrigger(null);
		}
		OnOpeningAudioEvent.Unity_Deserialize();
		if (OnOpenAudioEvent == null)
		{
			OnOpenAudioEvent = new FabricAudioEventTrigger(null);
		}
		OnOpenAudioEvent.Unity_Deserialize();
		getPanelToRefreshFromParent = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		logOpenClose = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
		ParentUnder = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UIPanel;
		DontCloseAfterInitialization = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}

	public override void Unity_RemapPPtrs()
	{
		// Each non-null object reference is swapped for its replacement instance; audio triggers
		// remap their own references, and the boolean fields hold no references, so they are
		// skipped.
		if (targetFsm != null)
		{
			targetFsm = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( targetFsm ) as PlayMakerFSM;
		}
		if (openClip != null)
		{
			openClip = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( openClip ) as UnityEngine.AnimationClip;
		}
		if (closeClip != null)
		{
			closeClip = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( closeClip ) as UnityEngine.AnimationClip;
		}
		if (_animation != null)
		{
			_animation = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( _animation ) as UnityEngine.Animation;
		}
		if (realtimeAnimation != null)
		{
			realtimeAnimation = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( realtimeAnimation ) as RealTimeAnimation;
		}
		if (OnClosingAudioEvent != null)
		{
			OnClosingAudioEvent.Unity_RemapPPtrs();
		}
		if (OnClosedAudioEvent != null)
		{
			OnClosedAudioEvent.Unity_RemapPPtrs();
		}
		if (OnOpeningAudioEvent != null)
		{
			OnOpeningAudioEvent.Unity_RemapPPtrs();
		}
		if (OnOpenAudioEvent != null)
		{
			OnOpenAudioEvent.Unity_RemapPPtrs();
		}
		if (ParentUnder != null)
		{
			ParentUnder = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance( ParentUnder ) as UIPanel;
		}
	}

	#endregion
}
