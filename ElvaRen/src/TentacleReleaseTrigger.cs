/*
 * Sends any tentacle tip that enters this trigger back to idle. When ReleaseOnStay is set, the
 * stay handler does the same for a tip that remains inside. The single flag is serialized followed
 * by an alignment step, and the static methods let callers read and write the flag and run the
 * handlers and serialization.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class TentacleReleaseTrigger : MonoBehaviour, IUnitySerializable
{
    public bool ReleaseOnStay;

    public TentacleReleaseTrigger()
    {
    }

    /// <summary>
    /// Entering always releases the tip; ReleaseOnStay affects only the stay handler.
    /// </summary>
    private void OnTentacleTriggerEnter(TentacleTip tip)
    {
        tip.ToIdle();
    }

    /// <summary>
    /// When ReleaseOnStay is set, a tip staying inside is sent to idle every time this is
    /// called.
    /// </summary>
    private void OnTentacleTriggerStay(TentacleTip tip)
    {
        if (ReleaseOnStay)
        {
            tip.ToIdle();
        }
    }

    public override void Unity_Serialize()
    {
        // The writer and the reader both call Align right after the bool, which keeps their stream
        // positions in step.
        SerializedStateWriter.Instance.WriteBoolean(ReleaseOnStay);
        SerializedStateWriter.Instance.Align();
    }

    public override void Unity_Deserialize()
    {
        ReleaseOnStay = SerializedStateReader.Instance.ReadBoolean();
        SerializedStateReader.Instance.Align();
    }

    /// <summary>
    /// Empty because the only serialized field is a bool with no object references.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
    }

    protected internal TentacleReleaseTrigger(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Takes the component itself, not a GC handle, unlike the Invoke methods below.
    /// </summary>
    public static bool ReadReleaseOnStayBridge(object instance)
    {
        return ((TentacleReleaseTrigger)instance).ReleaseOnStay;
    }

    public static void WriteReleaseOnStayBridge(object instance, bool value)
    {
        ((TentacleReleaseTrigger)instance).ReleaseOnStay = value;
    }

    /// <summary>
    /// The first argument slot holds a GC handle to the TentacleTip; the method returns -1 because
    /// the handler returns nothing.
    /// </summary>
    public static unsafe long InvokeOnTentacleTriggerEnter(long instance, long* args)
    {
        TentacleReleaseTrigger trigger = (TentacleReleaseTrigger)GCHandledObjects.GCHandleToObject(instance);
        trigger.OnTentacleTriggerEnter((TentacleTip)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeOnTentacleTriggerStay(long instance, long* args)
    {
        TentacleReleaseTrigger trigger = (TentacleReleaseTrigger)GCHandledObjects.GCHandleToObject(instance);
        trigger.OnTentacleTriggerStay((TentacleTip)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeReleaseUnityDeserialize(long instance, long* args)
    {
        ((TentacleReleaseTrigger)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeReleaseUnityRemapPPtrs(long instance, long* args)
    {
        ((TentacleReleaseTrigger)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeReleaseUnitySerialize(long instance, long* args)
    {
        ((TentacleReleaseTrigger)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
