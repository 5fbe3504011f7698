/*
 * Holds one animation-clip event tied to an audio trigger, and writes, reads and remaps it through
 * Unity's serialized state stream; the nested trigger sits inline between the float fields, so
 * writer and reader order must match.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;


[Serializable]
public class FabricAnimationEventEntry : IUnitySerializable
{
    public AnimationClip clip;
    /// <summary>
    /// The Inspector limits this value to 0 to 100.
    /// </summary>
    [Range(0f, 100f)]
    public float eventTime;
    public FabricAudioEventTrigger audioEvent;

	/// <summary>
	/// Hidden in the Inspector but still written and read below.
	/// </summary>
	[HideInInspector] public float lastPlayback;
	public float playbackInterval = .2f;

    /// <summary>
    /// Writes the fields in declaration order, an empty audio trigger standing in for a missing
    /// one; Unity_Deserialize reads them back in the same order.
    /// </summary>
    public virtual void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteUnityEngineObject(clip);
        SerializedStateWriter.Instance.WriteSingle(eventTime);
        if (audioEvent == null)
        {
            audioEvent = new FabricAudioEventTrigger();
        }
        audioEvent.Unity_Serialize();
        SerializedStateWriter.Instance.WriteSingle(lastPlayback);
        SerializedStateWriter.Instance.WriteSingle(playbackInterval);
    }

    public virtual void Unity_Deserialize()
    {
        // A stored object that is not an AnimationClip becomes null here.
        clip = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
        eventTime = SerializedStateReader.Instance.ReadSingle();
        if (audioEvent == null)
        {
            // A trigger must exist so it reads its own share of the stream; otherwise the later
            // float reads would be misaligned.
            audioEvent = new FabricAudioEventTrigger();
        }
        audioEvent.Unity_Deserialize();
        lastPlayback = SerializedStateReader.Instance.ReadSingle();
        playbackInterval = SerializedStateReader.Instance.ReadSingle();
    }

    public virtual void Unity_RemapPPtrs()
    {
        // Casting to object skips Unity's overloaded null check, so a destroyed clip is still
        // remapped.
        if ((object)clip != null)
        {
            clip = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(clip) as AnimationClip;
        }
        if (audioEvent != null)
        {
            audioEvent.Unity_RemapPPtrs();
        }
    }
}
