/*
 * Holds one beam stage's settings as a ScriptableObject: a rotation curve, a shooting pattern
 * curve, a duration that defaults to 3 and a rotation speed scale that defaults to 1.
 * Unity_Serialize and Unity_Deserialize move these four fields in the same fixed order. The static
 * Invoke methods call them on the instance behind a GC handle and return -1.
 */
using System;
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;
using WinRTBridge;

[Category("Boss")]
[Serializable]
public class BeamStageSO : ScriptableObject, IUnitySerializable
{
    public AnimationCurve rotationCurve;
    public AnimationCurve shootingPattern;
    public float duration = 3f;
    public float rotationSpeedScale = 1f;

    public BeamStageSO()
    {
    }

    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteAnimationCurve(rotationCurve);
        SerializedStateWriter.Instance.WriteAnimationCurve(shootingPattern);
        SerializedStateWriter.Instance.WriteSingle(duration);
        SerializedStateWriter.Instance.WriteSingle(rotationSpeedScale);
    }

    public override void Unity_Deserialize()
    {
        rotationCurve = SerializedStateReader.Instance.ReadAnimationCurve() as AnimationCurve;
        shootingPattern = SerializedStateReader.Instance.ReadAnimationCurve() as AnimationCurve;
        duration = SerializedStateReader.Instance.ReadSingle();
        rotationSpeedScale = SerializedStateReader.Instance.ReadSingle();
    }

    /// <summary>
    /// Empty because none of the four fields is a UnityEngine.Object reference that would need
    /// remapping.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
    }

    protected internal BeamStageSO(UIntPtr dummy) : base(dummy)
    {
    }

    public static unsafe long InvokeBeamUnityDeserialize(long instance, long* args)
    {
        ((BeamStageSO)GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long InvokeBeamUnityRemapPPtrs(long instance, long* args)
    {
        ((BeamStageSO)GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long InvokeBeamUnitySerialize(long instance, long* args)
    {
        ((BeamStageSO)GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }
}
