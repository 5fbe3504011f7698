/*
 * Listens for one Fabric event and acts on it in place of the listener's own action. Awake
 * registers the component with the EventManager and sets the listener's override flag. Process
 * then throttles incoming events to one per five frames, and either acts at once or queues the
 * action with a delay. The batcher's BatchUpdate counts queued entries down and fires them when
 * they come due. Each firing rolls against triggerProbability before it plays, stops, sets the
 * volume, or adds or removes a mixer preset.
 */
using System;
using System.Collections.Generic;
using Fabric;
using UnityEngine;
using ElvaRen.Framework;

/// <summary>
/// A delayed trigger waiting in the queue. It is a struct, so changes to a copy must be stored back
/// into the list.
/// </summary>
// EventTriggerPlayback stands twice; the copy built is the fuller one in EventTriggerPlayback.cs,
// this one is left out (it shares its file with FabricPlaybackOverride, so no Compile Remove):
// struct EventTriggerPlayback 
// {
//   public float countDown;
//   public Fabric.Event fabricEvent;
// 
// 	public EventTriggerPlayback(float countDown, Fabric.Event fabricEvent) {
// 		this.countDown = countDown;
// 		this.fabricEvent = fabricEvent;
// 	}
// }

public class FabricPlaybackOverride : BatchedBehavior<FabricPlaybackOverrideBatcher, FabricPlaybackOverride>, IEventListener {	

  /// <summary>
  /// Its name is the event this component registers for, and that name is also written into the
  /// listener.
  /// </summary>
  public FabricEventObject fabricEvent;
  /// <summary>
  /// Taken from the same GameObject in Awake and used for play, stop and volume actions.
  /// </summary>
  Fabric.Component audioComponent;
  public bool onlyTriggerWhenInCameraView = false;
  /// <summary>
  /// Compared with a uniform roll in [0, 1] on each firing, so 0.25 acts on about one trigger in
  /// four and 0 never acts.
  /// </summary>
  public float triggerProbability = 1f;
  /// <summary>
  /// In seconds. Exactly 0 acts inside Process, and any other value queues the action.
  /// </summary>
  public float triggerDelay = 0f;
  public Fabric.EventAction triggerEvent;
  /// <summary>
  /// Used only as the volume for SetVolume.
  /// </summary>
  public float triggerParameter = 0f;
  /// <summary>
  /// Used only as the preset name for AddPreset and RemovePreset.
  /// </summary>
  public string triggerString = string.Empty;
  public EventListener thisListener ;
  /// <summary>
  /// Set when the object's name contains "(Clone)". Such objects skip setup and ignore every event
  /// and update.
  /// </summary>
  bool clone = false;
  /// <summary>
  /// Entries are in no fixed order, because removal swaps the last entry into the freed slot.
  /// </summary>
  private readonly List<EventTriggerPlayback> eventTriggerPlaybacks = new List<EventTriggerPlayback>();
  
  protected override void OnEnable() {
  	base.OnEnable();
  }
  protected override void OnDisable() {
  	base.OnDisable();
  }

  protected override void OnDestroy ()
  {
    base.OnDestroy ();
  }

  private bool _isDestroyed;
  public bool IsDestroyed
  {
    get
    {
      return _isDestroyed;
    }
    set
    {
      _isDestroyed = value;
    }
  }

	/// <summary>
	/// Clones return here before registering, so they never look up a listener or an audio
	/// component.
	/// </summary>
	void Awake() {
    if (transform.name.Contains("(Clone)"))
    {
      clone = true;
      return;
    }

    SetupListener();
  	if (audioComponent == null)
    {
      audioComponent = GetComponent<Fabric.Component>();  
    }
    
    thisListener._eventName = fabricEvent.name;
    thisListener._overrideEventTriggerAction = true;
	}

  public void BatchUpdate(float deltaTime)
  {
    if (clone)
    {
      return;
    }

    // The loop walks backwards because a swap-removal at i moves in the last entry, which has
    // already been counted down this frame. Example: with [A, B, C], if A fires at i = 0, C moves
    // to slot 0 and the loop ends without C being decremented twice.
    for (int i = eventTriggerPlaybacks.Count - 1; i >= 0; i--)
    {
      var eventTrigger = eventTriggerPlaybacks[i];

      eventTrigger.countDown -= deltaTime;
      eventTriggerPlaybacks[i] = eventTrigger;
      
      // An entry fires on the first update in which the accumulated time reaches the delay, so it
      // can run up to one frame late.
      if (eventTrigger.countDown <= 0f)
      {
          TriggerEvent(eventTrigger.fabricEvent);
          eventTriggerPlaybacks.RemoveSwapLastAt(i);   
      }
    }
  }  

  /// <summary>
  /// Uses the serialized listener, or else one found on the same GameObject. If none exists, it
  /// logs a warning and skips registration.
  /// </summary>
  public void SetupListener()
  {
    if (fabricEvent == null)
    {
      return;
    }

    if (thisListener == null)
    {
      thisListener = gameObject.GetComponent<EventListener>();
      if (thisListener == null)
      {
        Debug.LogWarning(transform.name + " is missing a listener", transform.gameObject); 
        return;
      }
    }
    thisListener._eventName = fabricEvent.name;

    EventManager.Instance.RegisterListener(this, fabricEvent.name) ;

  }

  public bool IsActive (GameObject gameObject)
  {
    return (bool) gameObject.activeInHierarchy ;
  }

  /// <summary>
  /// The frame of the last accepted event. Starting at 0 means the first event is accepted only
  /// from frame 6 on.
  /// </summary>
  int lastProcess = 0;
  /// <summary>
  /// Returns eventDone in every case. Example: after an event is accepted on frame 100, calls on
  /// frames 101 to 105 are dropped, and the next one is accepted on frame 106.
  /// </summary>
  public EventStatus Process( Fabric.Event _event )
  {
    if (clone)
    {
      return EventStatus.eventDone;
    }

    if (Time.frameCount > this.lastProcess + 5)
    {
        if (triggerDelay == 0f)
        {
            TriggerEvent(_event);   
        }
        else
        {
            eventTriggerPlaybacks.Add(new EventTriggerPlayback(triggerDelay, _event));
        }
        lastProcess = Time.frameCount;
    }

    return EventStatus.eventDone;
  }

  /// <summary>
  /// Reports no listeners and leaves the list untouched.
  /// </summary>
  public bool GetEventListeners (string _listener, List<EventListener> _listeners)
  {
    return false;
  }
  
  /// <summary>
  /// Each case rolls on its own. Actions not listed here do nothing.
  /// </summary>
  void TriggerEvent(Fabric.Event _event) {
  	switch (triggerEvent) {
  		case EventAction.PlayEvent:
			  if (UnityEngine.Random.Range(0f, 1f) < triggerProbability)
        {
  				Play(_event);
        }
  			break;
  		case EventAction.StopEvent:
			  if (UnityEngine.Random.Range(0f, 1f) < triggerProbability) 
        {
			  	audioComponent.Stop(true, true, true);
  			}
        break;
  		case EventAction.SetVolume:
			  if (UnityEngine.Random.Range(0f, 1f) < triggerProbability)
        {
  				audioComponent.SetVolume(triggerParameter);
  			}
  			break;
  		case EventAction.AddPreset:
			  if (UnityEngine.Random.Range(0f, 1f) < triggerProbability) {
  				GetDynamicMixer.Instance().AddPreset(triggerString);
  			}
  			break;	
  		case EventAction.RemovePreset:
			  if (UnityEngine.Random.Range(0f, 1f) < triggerProbability) {
  				GetDynamicMixer.Instance().RemovePreset(triggerString);
  			}
  			break;	
   	}
  }

  /// <summary>
  /// Creates an instance of audioComponent under the event's parentGameObject, or under the
  /// FabricManager's GameObject when there is none. It returns false only when no audio component
  /// was found.
  /// </summary>
  private bool Play(Fabric.Event _event) {
    if (audioComponent == null)
    {
      Debug.Log (gameObject.name + " cant find audioComponent") ;
      return false;
    }

    if (_event.parentGameObject != null) 
    {
      ComponentInstance instance = audioComponent.CreateInstance(_event.parentGameObject) ;
      if (instance != null)
      {
      	Fabric.Component com = instance._instance;
        com.Play( instance ) ;
      }
      return true;
    }
    else
    {
		  ComponentInstance instance = audioComponent.CreateInstance(FabricManager.Instance.transform.gameObject) ;
      if (instance != null)
      {
      	Fabric.Component com = instance._instance;
        com.Play( instance ) ;
      }
    }
    return true;
  }

  #region Unity_Serialize
  /// <summary>
  /// The write order must match Unity_Deserialize exactly, including the Align after the boolean.
  /// The audio component, clone flag, queue and frame counter are not written.
  /// </summary>
  public override void Unity_Serialize()
  {
  	UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)fabricEvent);
  	UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(onlyTriggerWhenInCameraView);
  	UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
  	UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(triggerProbability);
  	UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(triggerDelay);
  	UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32((int)triggerEvent);
  	UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(triggerParameter);
  	UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(triggerString);
  	UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((System.Object)thisListener);
  }
  #endregion
  #region Unity_Deserialize
  public override void Unity_Deserialize()
  {
  	fabricEvent = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as FabricEventObject;
  	onlyTriggerWhenInCameraView = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
  	UnityEngine.Serialization.SerializedStateReader.Instance.Align();
  	triggerProbability = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
  	triggerDelay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
  	triggerEvent = (Fabric.EventAction)UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
  	triggerParameter = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
  	triggerString = (System.String)UnityEngine.Serialization.SerializedStateReader.Instance.ReadString();
  	thisListener = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Fabric.EventListener;
  }
  #endregion
  #region Unity_RemapPPtrs
  /// <summary>
  /// The casts to System.Object test the real reference rather than Unity's overloaded equality.
  /// Null references stay null.
  /// </summary>
  public override void Unity_RemapPPtrs()
  {
  	if ((System.Object)fabricEvent != null)
  	{
  		fabricEvent = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)fabricEvent) as FabricEventObject;
  	}
  	if ((System.Object)thisListener != null)
  	{
  		thisListener = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((System.Object)thisListener) as Fabric.EventListener;
  	}
  }
  #endregion
}
