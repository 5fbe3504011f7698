/*
 * Makes a Fabric EventListener follow a FabricEventObject asset: on Awake, in edit mode as well as
 * play mode, it copies the asset's name into the listener's event name. Its two references are
 * written, read and remapped in one fixed order.
 */
using Fabric;
using UnityEngine;

[ExecuteInEditMode()]
public class FabricEventListenerOverride : MonoBehaviour, IUnitySerializable
{
    public FabricEventObject fabricEvent;
    public Fabric.EventListener eventListenerOverride;

    private void Awake()
    {
        // Both references must be assigned before Awake, because neither is checked for null here.
        eventListenerOverride._eventName = fabricEvent.name; 
    }

    public override void Unity_Deserialize()
    {
        fabricEvent = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as FabricEventObject;
        // Reads in the same order that Unity_Serialize writes: the event asset first, then the
        // listener.
        eventListenerOverride = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Fabric.EventListener;
    }

    public override void Unity_RemapPPtrs()
    {
        if (fabricEvent != null)
            fabricEvent = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(fabricEvent) as FabricEventObject;
        if (eventListenerOverride != null)
            eventListenerOverride = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(eventListenerOverride) as Fabric.EventListener;
    }

    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(fabricEvent);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(eventListenerOverride);
    }
}
