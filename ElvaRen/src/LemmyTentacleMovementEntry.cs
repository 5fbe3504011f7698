/*
 * Holds one timed tentacle shot, a set of target transforms plus the time at which it fires. It
 * carries these fields through the same serialize, deserialize and remap calls that the components
 * holding it make on it.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

[Serializable]
public class LemmyTentacleMovementEntry : IUnitySerializable
{
    public Transform[] Positions;
    public float Time;

    public LemmyTentacleMovementEntry()
    {
    }

    protected internal LemmyTentacleMovementEntry(UIntPtr dummy)
    {
    }

    public virtual void Unity_Serialize()
    {
        // A null array is written as count 0 and read back as empty. The count must come before
        // the elements, because Unity_Deserialize sizes the array from it.
        if (Positions != null)
        {
            SerializedStateWriter.Instance.WriteInt32(Positions.Length);
            for (int i = 0; i < Positions.Length; i++)
            {
                SerializedStateWriter.Instance.WriteUnityEngineObject(Positions[i]);
            }
        }
        else
        {
            SerializedStateWriter.Instance.WriteInt32(0);
        }
        // Time follows the array with no Align, and Unity_Deserialize reads it back in the same
        // position.
        SerializedStateWriter.Instance.WriteSingle(Time);
    }

    public virtual void Unity_Deserialize()
    {
        Positions = new Transform[SerializedStateReader.Instance.ReadInt32()];
        for (int i = 0; i < Positions.Length; i++)
        {
            Positions[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
        }
        Time = SerializedStateReader.Instance.ReadSingle();
    }

    public virtual void Unity_RemapPPtrs()
    {
        if (Positions != null)
        {
            for (int i = 0; i < Positions.Length; i++)
            {
                // Every slot is remapped, null slots included, and replaced by whatever the
                // remapper returns cast to Transform.
                Positions[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(Positions[i]) as Transform;
            }
        }
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((LemmyTentacleMovementEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((LemmyTentacleMovementEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((LemmyTentacleMovementEntry)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
