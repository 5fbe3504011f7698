/*
 * Keeps a resource path to a particle prefab for a trail cosmetic, and ApplyEffect loads that
 * GameObject and gives it to a LemmyVanityItemsHandler. The serialization overrides write and read
 * only that path, as a single string. The static Invoke methods resolve the instance handle, and
 * for ApplyEffect also the handle at args[0], then call the matching member. They return -1 for
 * members with no result.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;
using ElvaRen.Tentacles2Touch;

public class VanityEffectTrail : VanityEffect, IUnitySerializable
{
    public VanityEffectTrail()
    {
    }

    public override void ApplyEffect(ElvaRen.Tentacles2Touch.LemmyVanityItemsHandler handler)
    {
        // Resources.Load runs on each call. If no GameObject is stored at _particlePath, it yields
        // null, and that null goes to ApplyTrailEffect.
        GameObject lParticleEffect = Resources.Load<GameObject>(_particlePath);

        handler.ApplyTrailEffect(lParticleEffect);
    }

    public override void Free()
    {
    }

    public override VanityType VanityType
    {
        get
        {
            return global::VanityType.Trail;
        }
    }


    public override void KeepReferences()
    {
    }


    /// <summary>
    /// Path under a Resources folder, set through serialization and read by ApplyEffect.
    /// </summary>
    [SerializeField]
    protected string _particlePath;


    /// <summary>
    /// One string out here must match the one string Unity_Deserialize reads, in the same order.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteString(_particlePath);
    }

    public override void Unity_Deserialize()
    {
        _particlePath = (SerializedStateReader.Instance.ReadString() as string);
    }

    /// <summary>
    /// Nothing to remap, since _particlePath is a string rather than an object reference.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
    }

    protected internal VanityEffectTrail(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// The first long behind args is taken as the handler's GC handle. A handle that resolves to a
    /// mismatched type makes the cast fail.
    /// </summary>
    public static unsafe long InvokeTrailApplyEffect(long instance, long* args)
    {
        VanityEffectTrail lEffect = (VanityEffectTrail)GCHandledObjects.GCHandleToObject(instance);
        LemmyVanityItemsHandler lHandler = (LemmyVanityItemsHandler)GCHandledObjects.GCHandleToObject(*args);

        lEffect.ApplyEffect(lHandler);
        return -1L;
    }

    public static unsafe long InvokeTrailFree(long instance, long* args)
    {
        VanityEffectTrail lEffect = (VanityEffectTrail)GCHandledObjects.GCHandleToObject(instance);

        lEffect.Free();
        return -1L;
    }

    /// <summary>
    /// The enum value is boxed into a fresh GC handle, so this is the only Invoke method here whose
    /// return is not -1.
    /// </summary>
    public static unsafe long InvokeTrailGetVanityType(long instance, long* args)
    {
        VanityEffectTrail lEffect = (VanityEffectTrail)GCHandledObjects.GCHandleToObject(instance);

        return GCHandledObjects.ObjectToGCHandle(lEffect.VanityType);
    }

    public static unsafe long InvokeTrailKeepReferences(long instance, long* args)
    {
        VanityEffectTrail lEffect = (VanityEffectTrail)GCHandledObjects.GCHandleToObject(instance);

        lEffect.KeepReferences();
        return -1L;
    }

    public static unsafe long InvokeTrailUnityDeserialize(long instance, long* args)
    {
        VanityEffectTrail lEffect = (VanityEffectTrail)GCHandledObjects.GCHandleToObject(instance);

        lEffect.Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeTrailUnityRemapPPtrs(long instance, long* args)
    {
        VanityEffectTrail lEffect = (VanityEffectTrail)GCHandledObjects.GCHandleToObject(instance);

        lEffect.Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeTrailUnitySerialize(long instance, long* args)
    {
        VanityEffectTrail lEffect = (VanityEffectTrail)GCHandledObjects.GCHandleToObject(instance);

        lEffect.Unity_Serialize();
        return -1L;
    }
}
