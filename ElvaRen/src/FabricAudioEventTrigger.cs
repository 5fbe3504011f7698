/*
 * Wraps one Fabric event object and an action and posts them to FabricAudioManager in one of three
 * ways: as a plain event, as an event tied to a GameObject, or as a parameter update with a float
 * value. Each post does nothing while posting is globally disabled or no event object is set.
 * Serialization writes the event object reference and then the action as an int, and
 * Unity_Deserialize reads them in the same order. Owners call these methods nested inside their
 * own serialization.
 */
using System;
using UnityEngine;
using Fabric;
using UnityEngine.Serialization;
using WinRTBridge;

[Serializable]
public class FabricAudioEventTrigger : IUnitySerializable
{
    public FabricEventObject fabricEventObject;
    public EventAction eventAction;

    public FabricAudioEventTrigger()
    {
    }

    /// <summary>
    /// Field-by-field copy in which the FabricEventObject reference is shared, not cloned.
    /// </summary>
    public FabricAudioEventTrigger(FabricAudioEventTrigger other)
    {
        // new FabricAudioEventTrigger(null) is meant as the serialization constructor below.
        if (other == null) return;
        this.fabricEventObject = other.fabricEventObject;
        this.eventAction = other.eventAction;
    }

    public void PostRTP(float _value, GameObject _gameObject)
    {
        if (FabricAudioManager.disableEventPosting) {
            return;
        }
        if (fabricEventObject == null) {
            return;
        }
        try {
            // The event object's name serves as both the event name and the parameter name passed
            // to SetParameter.
            string parameterName = fabricEventObject.name;
            Fabric.Event _event = new Fabric.Event();
            _event.EventAction = eventAction;
            _event._eventName = parameterName;
            _event.parentGameObject = _gameObject;
            // This later assignment means the action sent is SetParameter whatever eventAction
            // holds.
            _event.EventAction = EventAction.SetParameter;
            _event._parameter = parameterName;
            FabricAudioManager.SetParameter(_event, parameterName, _value, _gameObject);
        }
        catch (System.Exception _e ) {
            Debug.LogError("Fabric: PostEvent threw exception: Message:" + _e.Message +"\n StackTrace: " + _e.StackTrace );
            // Unlike the PostEvent overloads, this rethrows after logging, so a failure reaches
            // the caller.
            throw;
        }
    }

    public void PostEvent()
    {
        if (FabricAudioManager.disableEventPosting) {
            return;
        }
        if (fabricEventObject == null) {
            return;
        }
        try {
            // With debugPlay set, a PlaySound event named DebugPlayback is posted ahead of the
            // real event.
            if (fabricEventObject.debugPlay) {
                PostDebugEvent();
            }
            FabricAudioManager.PostEvent(new Fabric.Event(){EventAction = eventAction, _eventName = fabricEventObject.name});
        }
        catch (System.Exception _e ) {
            // Errors are logged and swallowed, so a failing post doesn't interrupt the caller.
            Debug.LogError("Fabric: PostEvent threw exception: Message:" + _e.Message +"\n StackTrace: " + _e.StackTrace );
        }
    }

    public void PostEvent(GameObject _gameObject)
    {
        if (FabricAudioManager.disableEventPosting) {
            return;
        }
        if (fabricEventObject == null) {
            return;
        }
        try {
            if (fabricEventObject.debugPlay) {
                PostDebugEvent();
            }
            FabricAudioManager.PostEvent(new Fabric.Event(){EventAction = eventAction, _eventName = fabricEventObject.name, parentGameObject = _gameObject});
        }
        catch (System.Exception _e ) {
            // Passing the object as the log context links the error message to it in the Unity
            // console.
            Debug.LogError("Fabric: PostEvent threw exception: Message:" + _e.Message +"\n StackTrace: " + _e.StackTrace, _gameObject);
        }
    }

    private void PostDebugEvent()
    {
        Fabric.Event _event = new Fabric.Event();
        _event.EventAction = Fabric.EventAction.PlaySound;
        _event._eventName = "DebugPlayback";
        FabricAudioManager.PostEvent(_event);
    }

    /// <summary>
    /// Leaves both fields at their defaults; the argument is not used.
    /// </summary>
    public FabricAudioEventTrigger(IUnitySerializable self)
    {
    }

    public virtual void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteUnityEngineObject(this.fabricEventObject);
        SerializedStateWriter.Instance.WriteInt32((int)eventAction);
    }

    public virtual void Unity_Deserialize()
    {
        this.fabricEventObject = SerializedStateReader.Instance.ReadUnityEngineObject() as FabricEventObject;
        this.eventAction = (Fabric.EventAction)SerializedStateReader.Instance.ReadInt32();
    }

    public virtual void Unity_RemapPPtrs()
    {
        // The object cast bypasses UnityEngine.Object's overloaded null check, so a reference
        // Unity reports as destroyed is still remapped.
        if ((object)this.fabricEventObject != null)
        {
            this.fabricEventObject = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.fabricEventObject) as FabricEventObject;
        }
    }

    protected internal FabricAudioEventTrigger(UIntPtr dummy)
    {
    }

    public static unsafe long DispatchPostDebugEvent(long instance, long* args)
    {
        ((FabricAudioEventTrigger)GCHandledObjects.GCHandleToObject(instance)).PostDebugEvent();
        return -1L;
    }

    public static unsafe long DispatchPostEvent(long instance, long* args)
    {
        ((FabricAudioEventTrigger)GCHandledObjects.GCHandleToObject(instance)).PostEvent();
        return -1L;
    }

    public static unsafe long DispatchPostEventWithGameObject(long instance, long* args)
    {
        // args[0] carries a handle to the target GameObject.
        GameObject target = (GameObject)GCHandledObjects.GCHandleToObject(args[0]);
        ((FabricAudioEventTrigger)GCHandledObjects.GCHandleToObject(instance)).PostEvent(target);
        return -1L;
    }

    public static unsafe long DispatchPostRTP(long instance, long* args)
    {
        // The float is read from the first bytes of the first argument slot, and the second slot
        // holds the GameObject handle.
        float value = *(float*)args;
        GameObject target = (GameObject)GCHandledObjects.GCHandleToObject(args[1]);
        ((FabricAudioEventTrigger)GCHandledObjects.GCHandleToObject(instance)).PostRTP(value, target);
        return -1L;
    }

    public static unsafe long DispatchUnityDeserialize(long instance, long* args)
    {
        ((FabricAudioEventTrigger)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long DispatchUnityRemapPPtrs(long instance, long* args)
    {
        ((FabricAudioEventTrigger)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long DispatchUnitySerialize(long instance, long* args)
    {
        ((FabricAudioEventTrigger)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
