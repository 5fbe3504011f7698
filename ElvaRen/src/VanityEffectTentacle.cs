/*
 * Holds a resource path for a tentacle cosmetic, and ApplyEffect loads the Tentacle asset at that
 * path and passes it to a LemmyVanityItemsHandler. The path is the only state, and the
 * serialization overrides write and read it as one string. Each static Invoke method turns the GC
 * handles it gets as longs back into objects and calls the matching member. Each returns -1,
 * except the VanityType one, which returns a new handle to the enum value.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;
using ElvaRen.Tentacles2Touch;

public class VanityEffectTentacle : VanityEffect, IUnitySerializable
{
  public VanityEffectTentacle()
    {
    }


        /// <summary>
        /// The asset is loaded again on every call, with no caching. If no Tentacle exists at
        /// _tentaclePath, Resources.Load gives null and the handler receives that null.
        /// </summary>
        public override void ApplyEffect(ElvaRen.Tentacles2Touch.LemmyVanityItemsHandler handler)
    {
        Tentacle lTentacle = Resources.Load<Tentacle>(_tentaclePath);

        handler.ApplyTentacleEffect(lTentacle);
    }


        public override void Free()
    {
    }


        public override VanityType VanityType
    {
        get
        {
            return global::VanityType.Tentacle;
        }
    }


        public override void KeepReferences()
    {
    }


        /// <summary>
        /// Path under a Resources folder, read by ApplyEffect.
        /// </summary>
        [SerializeField]
    protected string _tentaclePath;

    /// <summary>
    /// Writes exactly one string, and Unity_Deserialize reads exactly one back, so the two must
    /// change together.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteString(_tentaclePath);
    }

    public override void Unity_Deserialize()
    {
        _tentaclePath = (SerializedStateReader.Instance.ReadString() as string);
    }

    /// <summary>
    /// Left empty because the only serialized field is a string, which holds no object references
    /// to remap.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
    }

    protected internal VanityEffectTentacle(UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// args[0] must hold the handler's GC handle. A handle that resolves to another type makes the
    /// cast throw.
    /// </summary>
    public static unsafe long InvokeTentacleApplyEffect(long instance, long* args)
    {
        VanityEffectTentacle lEffect = (VanityEffectTentacle)GCHandledObjects.GCHandleToObject(instance);
        LemmyVanityItemsHandler lHandler = (LemmyVanityItemsHandler)GCHandledObjects.GCHandleToObject(*args);

        lEffect.ApplyEffect(lHandler);
        return -1L;
    }

    public static unsafe long InvokeTentacleFree(long instance, long* args)
    {
        VanityEffectTentacle lEffect = (VanityEffectTentacle)GCHandledObjects.GCHandleToObject(instance);

        lEffect.Free();
        return -1L;
    }

    public static unsafe long InvokeTentacleGetVanityType(long instance, long* args)
    {
        VanityEffectTentacle lEffect = (VanityEffectTentacle)GCHandledObjects.GCHandleToObject(instance);

        return GCHandledObjects.ObjectToGCHandle(lEffect.VanityType);
    }

    public static unsafe long InvokeTentacleKeepReferences(long instance, long* args)
    {
        VanityEffectTentacle lEffect = (VanityEffectTentacle)GCHandledObjects.GCHandleToObject(instance);

        lEffect.KeepReferences();
        return -1L;
    }

    public static unsafe long InvokeTentacleUnityDeserialize(long instance, long* args)
    {
        VanityEffectTentacle lEffect = (VanityEffectTentacle)GCHandledObjects.GCHandleToObject(instance);

        lEffect.Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeTentacleUnityRemapPPtrs(long instance, long* args)
    {
        VanityEffectTentacle lEffect = (VanityEffectTentacle)GCHandledObjects.GCHandleToObject(instance);

        lEffect.Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeTentacleUnitySerialize(long instance, long* args)
    {
        VanityEffectTentacle lEffect = (VanityEffectTentacle)GCHandledObjects.GCHandleToObject(instance);

        lEffect.Unity_Serialize();
        return -1L;
    }
}
