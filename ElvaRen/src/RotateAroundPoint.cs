/*
 * Each frame orbits the transform around FocalPoint's position about Axis, at RotationSpeed
 * degrees per second scaled by frame time. When enabled, it then turns to face the way it just
 * moved. Serialization writes FocalPoint, Axis, RotationSpeed and FaceRotation in that order with
 * alignment, and Unity_Deserialize reads them back in the same order. Unity_RemapPPtrs swaps
 * FocalPoint for its replacement instance, and the static accessors expose single fields to native
 * callers.
 */
using System;
using UnityEngine;

[AddComponentMenu("Lift/Rotate Around Point")]
public class RotateAroundPoint : MonoBehaviour, IUnitySerializable
{
    /// <summary>
    /// While null, Update does nothing.
    /// </summary>
    public Transform FocalPoint;
    public Vector3   Axis          = Vector3.up;
    /// <summary>
    /// In degrees per second: at 20, a full circle takes 18 seconds, about 0.33 degrees per frame
    /// at 60 fps.
    /// </summary>
    public float     RotationSpeed = 20;
    public bool      FaceRotation  = false;

    public RotateAroundPoint() { }

    public void Update()
    {
        if (FocalPoint != null)
        {
            Vector3 previousPosition = transform.position;
            // The angle scales with Time.deltaTime, so the orbit speed does not depend on frame
            // rate.
            transform.RotateAround(FocalPoint.position, Axis, RotationSpeed * Time.deltaTime);
            Vector3 newPosition = transform.position;

            if (FaceRotation)
            {
                // Facing follows the chord from the old to the new position, which for small steps
                // is close to the circle's tangent.
                Vector3 direction = (newPosition - previousPosition).normalized;
                transform.rotation = Quaternion.LookRotation(direction);
            }
        }
    }

    public override void Unity_Serialize()
    {
        // The write order must match Unity_Deserialize exactly, or every later field is read from
        // the wrong place.
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(FocalPoint);
        Axis.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(RotationSpeed);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(FaceRotation);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }

    public override void Unity_Deserialize()
    {
        FocalPoint = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
        Axis.Unity_Deserialize();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        RotationSpeed = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        FaceRotation = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }

    public override void Unity_RemapPPtrs()
    {
        // ReferenceEquals bypasses UnityEngine.Object's overloaded equality, so any non-null
        // reference is passed to the remapper.
        if (!object.ReferenceEquals(FocalPoint, null))
        {
            FocalPoint = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(FocalPoint) as Transform;
        }
    }


    #region Warp API
    protected internal RotateAroundPoint(UIntPtr dummy) : base(dummy) { }

    /// <summary>
    /// Index 0, 1 and 2 map to x, y and z; any other index throws ArgumentOutOfRangeException.
    /// </summary>
    public static float GetAxisComponent(object instance, int index)
    {
        Vector3 axis = ((RotateAroundPoint)instance).Axis;
        switch (index) {
        case 0:
            return axis.x;
        case 1:
            return axis.y;
        case 2:
            return axis.z;
        default:
            throw new System.ArgumentOutOfRangeException("index");
        }
    }

    /// <summary>
    /// Vector3 is a struct, so this edits a copy and assigns it back; changing axis alone would
    /// leave the field untouched.
    /// </summary>
    public static void SetAxisComponent(object instance, float value, int index)
    {
        Vector3 axis = ((RotateAroundPoint)instance).Axis;
        float obj = value;
        switch (index) {
        case 0:
            axis.x = obj;
            break;
        case 1:
            axis.y = obj;
            break;
        case 2:
            axis.z = obj;
            break;
        default:
            throw new System.ArgumentOutOfRangeException("index");
        }
        ((RotateAroundPoint)instance).Axis = axis;
    }

    /// <summary>
    /// Plain field accessors for native callers, taking the instance as an object and casting it.
    /// </summary>
    public static float GetRotationSpeedNative(object instance)
    {
        return ((RotateAroundPoint)instance).RotationSpeed;
    }

    public static void SetRotationSpeedNative(object instance, float value)
    {
        ((RotateAroundPoint)instance).RotationSpeed = value;
    }

    public static bool GetFaceRotationNative(object instance)
    {
        return ((RotateAroundPoint)instance).FaceRotation;
    }

    public static void SetFaceRotationNative(object instance, bool value)
    {
        ((RotateAroundPoint)instance).FaceRotation = value;
    }

    public static unsafe long UnityDeserializeNative(long instance, long* args)
    {
        ((RotateAroundPoint)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1L;
    }

    public static unsafe long UnityRemapPPtrsNative(long instance, long* args)
    {
        ((RotateAroundPoint)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1L;
    }

    public static unsafe long UnitySerializeNative(long instance, long* args)
    {
        ((RotateAroundPoint)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1L;
    }

    /// <summary>
    /// Lets the native side drive one frame of movement through the same Update logic.
    /// </summary>
    public static unsafe long UpdateNative(long instance, long* args)
    {
        ((RotateAroundPoint)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update();
        return -1L;
    }
    #endregion
}
