/*
 * Posts a Fabric audio event when the action activates, and another when the component is
 * disabled, sending each through the emitter object when one is set. The rest persists the
 * action's state. Unity_Serialize writes the inherited condition list and timing fields, then the
 * two triggers and the emitter, and Unity_Deserialize must read them back in exactly that order.
 * Unity_RemapPPtrs swaps each stored object reference for its replacement instance. The static
 * Dispatch methods turn a handle back into the instance and call one method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class FabricActivationAction : BaseAction, IUnitySerializable
{
    /// <summary>
    /// Posted by DoOnActivate and serialized before onDisableTrigger, so the order of the two in
    /// Unity_Serialize and Unity_Deserialize must stay matched.
    /// </summary>
    public FabricAudioEventTrigger onEnableTrigger;
    public FabricAudioEventTrigger onDisableTrigger;
    /// <summary>
    /// When set, both triggers attach their events to this object through PostEvent(GameObject);
    /// when null they post with no parent object.
    /// </summary>
    public GameObject emitter;

    protected override void DoOnActivate()
    {
        if (emitter != null) {
            onEnableTrigger.PostEvent(emitter);
        } else {
            onEnableTrigger.PostEvent();
        }
    }

    protected override void OnDisable()
    {
        // The base disable logic runs before the disable sound is posted.
        base.OnDisable();

        if (emitter != null) {
            onDisableTrigger.PostEvent(emitter);
        } else {
            onDisableTrigger.PostEvent();
        }
    }

    public override void Unity_Serialize()
    {
        // A null list is written as a count of zero, so after a round trip it comes back as an
        // empty list rather than null.
        if (conditions == null)
        {
            SerializedStateWriter.Instance.WriteInt32(0);
        }
        else
        {
            SerializedStateWriter.Instance.WriteInt32(conditions.Count);
            for (int i = 0; i < conditions.Count; i++)
            {
                SerializedStateWriter.Instance.WriteUnityEngineObject(conditions[i]);
            }
        }
        // The enum goes out as its int value and Unity_Deserialize casts it back, so reordering
        // ActivatorBool's members changes what stored values mean.
        SerializedStateWriter.Instance.WriteInt32((int)logic);
        SerializedStateWriter.Instance.WriteSingle(activationDelay);
        SerializedStateWriter.Instance.WriteSingle(reactivationTime);
        SerializedStateWriter.Instance.WriteBoolean(addAllConditions);
        // Each Align here has a matching call at the same point in Unity_Deserialize, so later
        // fields are read from the right position.
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(resetOnRespawn);
        SerializedStateWriter.Instance.Align();
        // A missing trigger is replaced by an empty one so its fields are still written and the
        // stream keeps the layout the reader expects. The (IUnitySerializable) cast picks the
        // empty constructor; a bare null would bind to the copy constructor, whose parameter type
        // is more specific.
        if (onEnableTrigger == null)
        {
            onEnableTrigger = new FabricAudioEventTrigger((IUnitySerializable)null);
        }
        onEnableTrigger.Unity_Serialize();
        if (onDisableTrigger == null)
        {
            onDisableTrigger = new FabricAudioEventTrigger((IUnitySerializable)null);
        }
        onDisableTrigger.Unity_Serialize();
        SerializedStateWriter.Instance.WriteUnityEngineObject(emitter);
    }

    public override void Unity_Deserialize()
    {
        int pptrCount = SerializedStateReader.Instance.ReadInt32();
        this.conditions = new List<BaseCondition>(pptrCount);
        for (int i = 0; i < pptrCount; i++)
        {
            this.conditions.Add(SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition);
        }
        this.logic = (ActivatorBool)SerializedStateReader.Instance.ReadInt32();
        activationDelay = SerializedStateReader.Instance.ReadSingle();
        reactivationTime = SerializedStateReader.Instance.ReadSingle();
        addAllConditions = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        resetOnRespawn = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
        // An existing trigger is reused and filled in place from the stream.
        if (onEnableTrigger == null)
        {
            onEnableTrigger = new FabricAudioEventTrigger((IUnitySerializable)null);
        }
        onEnableTrigger.Unity_Deserialize();
        if (onDisableTrigger == null)
        {
            onDisableTrigger = new FabricAudioEventTrigger((IUnitySerializable)null);
        }
        onDisableTrigger.Unity_Deserialize();

        // A stored reference that is not a GameObject becomes null through the as cast.
        this.emitter = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
    }

    public override void Unity_RemapPPtrs()
    {
        if (this.conditions != null)
        {
            for (int i = 0; i < this.conditions.Count; i++)
            {
                // Each condition is swapped for its mapped instance; a result that isn't a
                // BaseCondition becomes null.
                this.conditions[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.conditions[i]) as BaseCondition;
            }
        }
        if (onEnableTrigger != null)
        {
            onEnableTrigger.Unity_RemapPPtrs();
        }
        if (onDisableTrigger != null)
        {
            onDisableTrigger.Unity_RemapPPtrs();
        }
        // The cast to object skips UnityEngine.Object's overloaded equality, so a reference that
        // Unity reports as destroyed is still remapped rather than skipped.
        if ((object)emitter != null)
        {
            this.emitter = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.emitter) as GameObject;
        }
    }

    protected internal FabricActivationAction(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Turns the handle into the action and runs DoOnActivate; args is not read and the result is
    /// always -1.
    /// </summary>
    public static unsafe long DispatchDoOnActivate(long instance, long* args)
    {
        ((FabricActivationAction)GCHandledObjects.GCHandleToObject(instance)).DoOnActivate();
        return -1L;
    }

    public static unsafe long DispatchOnDisable(long instance, long* args)
    {
        ((FabricActivationAction)GCHandledObjects.GCHandleToObject(instance)).OnDisable();
        return -1L;
    }

    public static unsafe long DispatchUnityDeserialize(long instance, long* args)
    {
        ((FabricActivationAction)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long DispatchUnityRemapPPtrs(long instance, long* args)
    {
        ((FabricActivationAction)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long DispatchUnitySerialize(long instance, long* args)
    {
        ((FabricActivationAction)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
