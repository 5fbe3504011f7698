/*
 * Writes and reads the inherited copy-and-recreate state of this component in a fixed binary
 * order, and swaps its object references during remapping. Unity_Serialize and Unity_Deserialize
 * must stay in step: the initialized flag, an alignment, the originals array, the copies array,
 * then the holder transform. The static Invoke methods resolve an instance from a GC handle and
 * call one member on it.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class RecreateOnSectionReset : CopyAndRecreateChildren, IUnitySerializable
{
  public RecreateOnSectionReset()
  {
  }

  private void OnSectionReset()
  {
  }

  public override void Unity_Serialize()
  {
    SerializedStateWriter.Instance.WriteBoolean(this.isInitialized);
    SerializedStateWriter.Instance.Align();
    // A null array is written as count 0, so after a round trip it comes back as an empty array
    // rather than null.
    if (this.childrenOriginals == null)
    {
      SerializedStateWriter.Instance.WriteInt32(0);
    }
    else
    {
      // Each array is stored as a count followed by that many object references; two originals
      // give 2, ref, ref.
      SerializedStateWriter.Instance.WriteInt32(this.childrenOriginals.Length);
      for (int index = 0; index < this.childrenOriginals.Length; ++index)
        SerializedStateWriter.Instance.WriteUnityEngineObject((object) this.childrenOriginals[index]);
    }
    if (this.childrenCopies == null)
    {
      SerializedStateWriter.Instance.WriteInt32(0);
    }
    else
    {
      SerializedStateWriter.Instance.WriteInt32(this.childrenCopies.Length);
      for (int index = 0; index < this.childrenCopies.Length; ++index)
        SerializedStateWriter.Instance.WriteUnityEngineObject((object) this.childrenCopies[index]);
    }
    SerializedStateWriter.Instance.WriteUnityEngineObject((object) this.originalsHolder);
  }

  public override void Unity_Deserialize()
  {
    // Reads must follow the write order exactly. This Align matches the one after the flag in
    // Unity_Serialize, and each count sizes its array before the elements are read.
    this.isInitialized = SerializedStateReader.Instance.ReadBoolean();
    SerializedStateReader.Instance.Align();
    this.childrenOriginals = new Transform[SerializedStateReader.Instance.ReadInt32()];
    for (int index = 0; index < this.childrenOriginals.Length; ++index)
      this.childrenOriginals[index] = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
    this.childrenCopies = new Transform[SerializedStateReader.Instance.ReadInt32()];
    for (int index = 0; index < this.childrenCopies.Length; ++index)
      this.childrenCopies[index] = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
    this.originalsHolder = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
  }

  public override void Unity_RemapPPtrs()
  {
    // Null arrays are skipped. Each element is replaced in place by whatever instance the remapper
    // maps it to.
    if (this.childrenOriginals != null)
    {
      for (int index = 0; index < this.childrenOriginals.Length; ++index)
        this.childrenOriginals[index] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object) this.childrenOriginals[index]) as Transform;
    }
    if (this.childrenCopies != null)
    {
      for (int index = 0; index < this.childrenCopies.Length; ++index)
        this.childrenCopies[index] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object) this.childrenCopies[index]) as Transform;
    }
    // Casting to object checks for a real null reference, so only a missing holder skips the
    // remap.
    if ((object) this.originalsHolder == null)
      return;
    this.originalsHolder = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object) this.originalsHolder) as Transform;
  }

  protected internal RecreateOnSectionReset(UIntPtr dummy)
    : base(dummy)
  {
  }

  /// <summary>
  /// Like the other Invoke methods, this resolves the instance from its handle, calls the member
  /// and returns -1.
  /// </summary>
  public static unsafe long InvokeOnSectionReset(long instance, long* args)
  {
    ((RecreateOnSectionReset) GCHandledObjects.GCHandleToObject(instance)).OnSectionReset();
    return -1L;
  }

  public static unsafe long InvokeUnityDeserialize15(long instance, long* args)
  {
    ((RecreateOnSectionReset) GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
    return -1L;
  }

  public static unsafe long InvokeUnityRemapPPtrs15(long instance, long* args)
  {
    ((RecreateOnSectionReset) GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
    return -1L;
  }

  public static unsafe long InvokeUnitySerialize15(long instance, long* args)
  {
    ((RecreateOnSectionReset) GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
    return -1L;
  }
}
