/*
 * Reacts to OnTentacleConnect from a TentacleTip with pooled particle effects at the tip, a sound
 * and an optional two-step animation. Unlike the bounce reaction, the particles keep the tip's own
 * rotation, and the sound event is posted without a GameObject argument. Start takes this
 * GameObject's Animation component when none is assigned and registers the clips by name, so the
 * CrossFade calls can find them. The serialization methods move the fields in a fixed order, and
 * the static methods expose the crossfade time and handlers to callers that pass objects or GC
 * handles.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class TentacleConnectReaction : MonoBehaviour, IUnitySerializable
{
    /// <summary>
    /// The handler indexes this array with no null check, so it must be at least empty;
    /// Unity_Deserialize always leaves it non-null.
    /// </summary>
    public ParticleSystem[] onConnectParticlesWorld;
    public FabricAudioEventTrigger onConnectSoundEvent;
    public AnimationClip reactionAnimClip;
    public AnimationClip afterReactionAnimClip;
    public float crossfadeTime;
    public Animation anim;

    public TentacleConnectReaction()
    {
    }

    private void Start()
    {
        if (anim == null)
        {
            // animation is Unity's legacy shortcut to the Animation component on this GameObject
            // and can still be null, which the next check handles.
            anim = animation;
        }

        if (anim != null)
        {
            if (reactionAnimClip != null)
            {
                anim.AddClip(reactionAnimClip, reactionAnimClip.name);
            }
            if (afterReactionAnimClip != null)
            {
                anim.AddClip(afterReactionAnimClip, afterReactionAnimClip.name);
            }
        }
    }

    void OnTentacleConnect(TentacleTip tip)
    {
        // An empty array spawns nothing. Each pooled copy uses the tip's world position and
        // rotation unchanged.
        for (int i = 0; i < onConnectParticlesWorld.Length; i++)
        {
            PoolManager.generalPool.Spawn(onConnectParticlesWorld[i], tip.transform.position, tip.transform.rotation);
        }

        // Unlike the bounce and damage sounds elsewhere in this code, this event is posted without
        // passing a GameObject.
        onConnectSoundEvent.PostEvent();

        if (anim != null)
        {
            if (reactionAnimClip != null)
            {
                // Blends to the reaction clip over crossfadeTime seconds, using the name Start
                // registered the clip under.
                anim.CrossFade(reactionAnimClip.name, crossfadeTime);
            }

            if (afterReactionAnimClip != null)
            {
                // CompleteOthers makes the follow-up clip wait until the other playing animations
                // finish, so it plays once the reaction clip ends.
                anim.CrossFadeQueued(afterReactionAnimClip.name, crossfadeTime, QueueMode.CompleteOthers);
            }
        }
    }

    public override void Unity_Serialize()
    {
        // A null array is written as count 0 and read back as an empty array. Example: three
        // particle systems write 3 and then three object references.
        if (onConnectParticlesWorld != null)
        {
            SerializedStateWriter.Instance.WriteInt32(onConnectParticlesWorld.Length);
            for (int index = 0; index < onConnectParticlesWorld.Length; index++)
            {
                SerializedStateWriter.Instance.WriteUnityEngineObject(onConnectParticlesWorld[index]);
            }
        }
        else
        {
            SerializedStateWriter.Instance.WriteInt32(0);
        }
        if (onConnectSoundEvent == null)
        {
            onConnectSoundEvent = new FabricAudioEventTrigger(null);
        }
        onConnectSoundEvent.Unity_Serialize();
        SerializedStateWriter.Instance.WriteUnityEngineObject(reactionAnimClip);
        SerializedStateWriter.Instance.WriteUnityEngineObject(afterReactionAnimClip);
        SerializedStateWriter.Instance.WriteSingle(crossfadeTime);
        SerializedStateWriter.Instance.WriteUnityEngineObject(anim);
    }

    public override void Unity_Deserialize()
    {
        // The stored count sizes the new array before its elements are read back in the order they
        // were written.
        onConnectParticlesWorld = new ParticleSystem[SerializedStateReader.Instance.ReadInt32()];
        for (int index = 0; index < onConnectParticlesWorld.Length; index++)
        {
            onConnectParticlesWorld[index] = SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem;
        }
        if (onConnectSoundEvent == null)
        {
            onConnectSoundEvent = new FabricAudioEventTrigger(null);
        }
        onConnectSoundEvent.Unity_Deserialize();
        reactionAnimClip = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
        afterReactionAnimClip = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
        crossfadeTime = SerializedStateReader.Instance.ReadSingle();
        anim = SerializedStateReader.Instance.ReadUnityEngineObject() as Animation;
    }

    public override void Unity_RemapPPtrs()
    {
        if (onConnectParticlesWorld != null)
        {
            for (int index = 0; index < onConnectParticlesWorld.Length; index++)
            {
                onConnectParticlesWorld[index] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(onConnectParticlesWorld[index]) as ParticleSystem;
            }
        }
        if (onConnectSoundEvent != null)
        {
            onConnectSoundEvent.Unity_RemapPPtrs();
        }
        // Casting to object makes this a reference check that skips UnityEngine.Object's
        // overloaded ==, so a destroyed but still referenced clip is remapped.
        if ((object)reactionAnimClip != null)
        {
            reactionAnimClip = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(reactionAnimClip) as AnimationClip;
        }
        if ((object)afterReactionAnimClip != null)
        {
            afterReactionAnimClip = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(afterReactionAnimClip) as AnimationClip;
        }
        if ((object)anim != null)
        {
            anim = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(anim) as Animation;
        }
    }

    protected internal TentacleConnectReaction(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// This accessor and the writer below take the component itself, not a GC handle.
    /// </summary>
    public static float ReadConnectCrossfadeTimeBridge(object instance)
    {
        return ((TentacleConnectReaction)instance).crossfadeTime;
    }

    public static void WriteConnectCrossfadeTimeBridge(object instance, float value)
    {
        ((TentacleConnectReaction)instance).crossfadeTime = value;
    }

    /// <summary>
    /// The first argument slot holds a GC handle to the connecting TentacleTip; the method returns
    /// -1 because the handler returns nothing.
    /// </summary>
    public static unsafe long InvokeOnTentacleConnect(long instance, long* args)
    {
        TentacleConnectReaction reaction = (TentacleConnectReaction)GCHandledObjects.GCHandleToObject(instance);
        reaction.OnTentacleConnect((TentacleTip)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeConnectStart(long instance, long* args)
    {
        ((TentacleConnectReaction)GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long InvokeConnectUnityDeserialize(long instance, long* args)
    {
        ((TentacleConnectReaction)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeConnectUnityRemapPPtrs(long instance, long* args)
    {
        ((TentacleConnectReaction)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeConnectUnitySerialize(long instance, long* args)
    {
        ((TentacleConnectReaction)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
