/*
 * Pairs a transform to follow with the framing parameters used for it. Serialization writes the
 * transform reference and then the nested framingParams_t, and remapping replaces the transform
 * and passes the call on to the parameters.
 */
using UnityEngine;
using System;
using UnityEngine.Serialization;

[System.Serializable]
public class pathFramingContainer : IUnitySerializable
{
	public Transform followObject;
	public framingParams_t pathFramingParams;

    public pathFramingContainer() {}

    public virtual void Unity_Serialize()
    {
        // The transform reference is written first, and Unity_Deserialize reads it first to keep
        // the stream aligned.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(followObject);
        // A null parameter set is replaced with a default one so a full framingParams_t record
        // always follows the transform.
        if (pathFramingParams == null)
        {
            pathFramingParams = new framingParams_t();
        }

        pathFramingParams.Unity_Serialize();
    }

    public virtual void Unity_Deserialize()
    {
        followObject = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Transform;
        if (pathFramingParams == null)
        {
            pathFramingParams = new framingParams_t();
        }

        pathFramingParams.Unity_Deserialize();
    }

    public virtual void Unity_RemapPPtrs()
    {
        // The object cast skips Unity's overloaded null test, so references to destroyed objects
        // are still passed to the remapper.
        if ((object)followObject != null)
        {
            followObject = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(followObject) as UnityEngine.Transform;
        }

        if (pathFramingParams != null)
        {
            pathFramingParams.Unity_RemapPPtrs();
        }
    }

    protected internal pathFramingContainer(UIntPtr dummy) {}
    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((pathFramingContainer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((pathFramingContainer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((pathFramingContainer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
