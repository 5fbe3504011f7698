/*
 * Eases a camera pose toward this object's transform every frame and saves, restores and remaps
 * its fields through the serialized state reader, writer and remapper.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class FixedCamController : BaseCameraController, IUnitySerializable
{
    public FixedCamController()
    {
    }

    protected internal FixedCamController(System.UIntPtr dummy) : base(dummy)
    {
    }

    public float rotateSmoothing;
    public float positionSmoothing;

    /// <summary>
    /// Each step covers deltaTime times smoothing of the gap; at deltaTime 0.02 and smoothing 5 it
    /// moves 10%, and factors of 1 or more snap to the target since Lerp and Slerp clamp.
    /// </summary>
    public override CamControlSettings Control(CamControlSettings basedOn, float deltaTime)
    {
        return new CamControlSettings
        {
            rotation = Quaternion.Slerp(basedOn.rotation, transform.rotation, deltaTime * rotateSmoothing),
            position = Vector3.Lerp(basedOn.position, transform.position, deltaTime * positionSmoothing),
            gameplayRotation = transform.rotation
        };
    }

    public override void Unity_Serialize()
    {
        // Reads in Unity_Deserialize must follow this same field order.
        SerializedStateWriter.Instance.WriteUnityEngineObject(lemmyRotationOffset);
        SerializedStateWriter.Instance.WriteSingle(rotateSmoothing);
        SerializedStateWriter.Instance.WriteSingle(positionSmoothing);
    }

    public override void Unity_Deserialize()
    {
        lemmyRotationOffset = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
        rotateSmoothing = SerializedStateReader.Instance.ReadSingle();
        positionSmoothing = SerializedStateReader.Instance.ReadSingle();
    }

    public override void Unity_RemapPPtrs()
    {
        // The object cast skips Unity's destroyed-object equality, so only a true null reference
        // is passed over.
        if ((object)lemmyRotationOffset != null)
        {
            lemmyRotationOffset = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(lemmyRotationOffset) as Transform;
        }
    }
}
