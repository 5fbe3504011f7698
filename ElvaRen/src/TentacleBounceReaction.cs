/*
 * Reacts to OnTentacleBounce with pooled particle effects at the bouncing object, a sound on this
 * GameObject and an optional two-step animation. Start falls back to this GameObject's Animation
 * component when none is assigned. It also registers both clips under their own names, which the
 * name-based CrossFade calls later rely on. The serialize, deserialize and remap methods handle
 * the fields in one fixed order, and the static methods expose the crossfade time and the handlers
 * to callers that pass objects or GC handles.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

public class TentacleBounceReaction : MonoBehaviour, IUnitySerializable
{
    /// <summary>
    /// The handler iterates this array with no null check, so it must be at least empty;
    /// Unity_Deserialize always leaves it non-null.
    /// </summary>
    public ParticleSystem[] onBounceParticlesWorld;
    public FabricAudioEventTrigger audioEvent;
    public AnimationClip reactionAnimClip;
    public AnimationClip afterReactionAnimClip;
    public float crossfadeTime;
    public Animation anim;

    public TentacleBounceReaction()
    {
    }

    private void Start()
    {
        if (anim == null)
        {
            // animation is Unity's legacy shortcut to the Animation component on this GameObject
            // and may still be null, which the next check handles.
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

    void OnTentacleBounce(GameObject go)
    {
        foreach (ParticleSystem particle in onBounceParticlesWorld)
        {
            // Each effect is spawned from the shared pool at the bouncing object's position, with
            // a rotation computed from that object's rotation by MathUtils.OppositeDirQuaternion.
            PoolManager.generalPool.Spawn(particle, go.transform.position, MathUtils.OppositeDirQuaternion(go.transform.rotation));
        }

        audioEvent.PostEvent(gameObject);

        if (anim != null)
        {
            if (reactionAnimClip != null)
            {
                // Blends to the reaction clip over crossfadeTime seconds; both clips are looked up
                // by the names Start registered them under.
                anim.CrossFade(reactionAnimClip.name, crossfadeTime);
            }

            if (afterReactionAnimClip != null)
            {
                // CompleteOthers queues the follow-up clip so it starts only after the other
                // playing animations finish, which is after the reaction clip ends.
                anim.CrossFadeQueued(afterReactionAnimClip.name, crossfadeTime, QueueMode.CompleteOthers);
            }
        }
    }

    public override void Unity_Serialize()
    {
        // A null array is written as count 0, so it comes back from a round trip as an empty
        // array. Example: two particle systems write 2 followed by two object references.
        if (onBounceParticlesWorld != null)
        {
            SerializedStateWriter.Instance.WriteInt32(onBounceParticlesWorld.Length);
            for (int index = 0; index < onBounceParticlesWorld.Length; index++)
            {
                SerializedStateWriter.Instance.WriteUnityEngineObject(onBounceParticlesWorld[index]);
            }
        }
        else
        {
            SerializedStateWriter.Instance.WriteInt32(0);
        }
        if (audioEvent == null)
        {
            audioEvent = new FabricAudioEventTrigger(null);
        }
        audioEvent.Unity_Serialize();
        SerializedStateWriter.Instance.WriteUnityEngineObject(reactionAnimClip);
        SerializedStateWriter.Instance.WriteUnityEngineObject(afterReactionAnimClip);
        SerializedStateWriter.Instance.WriteSingle(crossfadeTime);
        SerializedStateWriter.Instance.WriteUnityEngineObject(anim);
    }

    public override void Unity_Deserialize()
    {
        // The count read first sizes the array, then each element is read as an object reference
        // in the order it was written.
        onBounceParticlesWorld = new ParticleSystem[SerializedStateReader.Instance.ReadInt32()];
        for (int index = 0; index < onBounceParticlesWorld.Length; index++)
        {
            onBounceParticlesWorld[index] = SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem;
        }
        if (audioEvent == null)
        {
            audioEvent = new FabricAudioEventTrigger(null);
        }
        audioEvent.Unity_Deserialize();
        reactionAnimClip = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
        afterReactionAnimClip = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimationClip;
        crossfadeTime = SerializedStateReader.Instance.ReadSingle();
        anim = SerializedStateReader.Instance.ReadUnityEngineObject() as Animation;
    }

    public override void Unity_RemapPPtrs()
    {
        if (onBounceParticlesWorld != null)
        {
            for (int index = 0; index < onBounceParticlesWorld.Length; index++)
            {
                onBounceParticlesWorld[index] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(onBounceParticlesWorld[index]) as ParticleSystem;
            }
        }
        if (audioEvent != null)
        {
            audioEvent.Unity_RemapPPtrs();
        }
        // The object cast makes a plain reference check that bypasses Unity's overloaded ==, so
        // references to destroyed objects are remapped too.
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

    protected internal TentacleBounceReaction(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// This accessor and the writer below take the component itself rather than a GC handle.
    /// </summary>
    public static float ReadCrossfadeTimeBridge(object instance)
    {
        return ((TentacleBounceReaction)instance).crossfadeTime;
    }

    public static void WriteCrossfadeTimeBridge(object instance, float value)
    {
        ((TentacleBounceReaction)instance).crossfadeTime = value;
    }

    /// <summary>
    /// The first argument slot holds a GC handle to the bouncing GameObject; like the other Invoke
    /// methods, this returns -1.
    /// </summary>
    public static unsafe long InvokeOnTentacleBounce(long instance, long* args)
    {
        TentacleBounceReaction reaction = (TentacleBounceReaction)GCHandledObjects.GCHandleToObject(instance);
        reaction.OnTentacleBounce((GameObject)GCHandledObjects.GCHandleToObject(*args));
        return -1L;
    }

    public static unsafe long InvokeStart(long instance, long* args)
    {
        ((TentacleBounceReaction)GCHandledObjects.GCHandleToObject(instance)).Start();
        return -1L;
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((TentacleBounceReaction)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((TentacleBounceReaction)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((TentacleBounceReaction)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
