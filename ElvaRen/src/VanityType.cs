/*
 * Defines vanity effects as Unity ScriptableObjects that apply themselves to a
 * LemmyVanityItemsHandler. Each concrete effect stores one asset path. ApplyEffect loads that path
 * through Resources.Load only at the moment it runs, then passes the result to the matching
 * handler method. The Unity_Serialize and Unity_Deserialize overrides write and read that single
 * string. The base class leaves Free empty and the serialization hooks as no-ops for subclasses to
 * override.
 */
using UnityEngine;
using ElvaRen.Tentacles2Touch;

[ElvaRen.Framework.Category("Vanity")]
public abstract class VanityEffect : ScriptableObject, IUnitySerializable
{
    public VanityEffect() { }
    protected internal VanityEffect(System.UIntPtr dummy) : base(dummy) { }
    /// <summary>
    /// Lets callers tell effect kinds apart without a type check.
    /// </summary>
    public abstract VanityType VanityType { get; }
    public abstract void ApplyEffect(LemmyVanityItemsHandler handler);
    public virtual void Free() { }
    public abstract void KeepReferences();
    public override void Unity_Serialize() { }
    public override void Unity_Deserialize() { }
    public override void Unity_RemapPPtrs() { }

}

public class VanityEffectAccessory : VanityEffect, IUnitySerializable
{
    [SerializeField]
    protected string _accessoryPath;

    /// <summary>
    /// Resources.Load returns null when no asset of that type is found at the path, and that null
    /// is passed to the handler unchanged.
    /// </summary>
    public override void ApplyEffect(LemmyVanityItemsHandler handler)
    {
        VanityAccessory accessory = Resources.Load<VanityAccessory>(this._accessoryPath);
        handler.ApplyAccessoryEffect(accessory);
    }
    public override void Free()
    {
    }
    /// <summary>
    /// Accessories report the Body slot rather than a separate accessory kind.
    /// </summary>
    public override VanityType VanityType
    {
        get { return VanityType.Body; }
    }
    public override void KeepReferences() { }
    /// <summary>
    /// Writes exactly one string, which Unity_Deserialize must read back in the same order.
    /// </summary>
    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter rw = UnityEngine.Serialization.SerializedStateWriter.Instance;

        rw.WriteString(_accessoryPath);
    }

    public override void Unity_Deserialize()
    {
        UnityEngine.Serialization.SerializedStateReader rw = UnityEngine.Serialization.SerializedStateReader.Instance;

        _accessoryPath = rw.ReadString() as string;
    }

    public override void Unity_RemapPPtrs() { }
}
public class VanityEffectEye : VanityEffect, IUnitySerializable
{
    [SerializeField]
    protected string _eyePath;

    /// <summary>
    /// Loads a Material from the stored path, and a missing asset reaches ApplyEyeEffect as null.
    /// </summary>
    public override void ApplyEffect(LemmyVanityItemsHandler handler)
    {
        Material eyeMat = Resources.Load<Material>(this._eyePath);
        handler.ApplyEyeEffect(eyeMat);
    }

    public override VanityType VanityType
    {
        get { return VanityType.Eye; }
    }
    public override void Free()
    {
    }
    public override void KeepReferences() { }
    /// <summary>
    /// Writes only the eye path; any field added later must be written and read in the same order
    /// in both methods.
    /// </summary>
    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter rw = UnityEngine.Serialization.SerializedStateWriter.Instance;

        rw.WriteString(_eyePath);
    }

    public override void Unity_Deserialize()
    {
        UnityEngine.Serialization.SerializedStateReader rw = UnityEngine.Serialization.SerializedStateReader.Instance;

        _eyePath = rw.ReadString() as string;
    }

    public override void Unity_RemapPPtrs() { }
}
