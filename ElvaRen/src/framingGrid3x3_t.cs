/*
 * Describes where a framing target should sit on a 3x3 screen grid, either as manual edge flags
 * with per-edge fine offsets or, when AUTO is set, as a smoothed offset vector. GetOffset turns
 * either form into a screen-space Vector3, and SetGridFromVector sets the flags and eases the
 * automatic offset from a direction. Unity_Serialize and Unity_Deserialize write and read the
 * fields in one fixed order, so the two methods must stay in step.
 */
using UnityEngine;

using System;
using UnityEngine.Serialization;

[Serializable]
public sealed class framingGrid3x3_t : IUnitySerializable
{
	/// <summary>
	/// When true, GetOffset returns screenOffset unchanged and ignores the edge flags and
	/// offsetRect.
	/// </summary>
	public Boolean AUTO;

	/// <summary>
	/// Each set flag adds a unit step toward its side plus a tenth of its offsetRect value. For
	/// example, RIGHT with offsetRect.RIGHT = 5 gives x = -1 + 0.5 = -0.5. If LEFT and RIGHT are
	/// both set, the unit steps cancel and only the two tenths remain.
	/// </summary>
	public static Vector3 GetOffset(framingGrid3x3_t grid){
		if(grid.AUTO){
			return grid.screenOffset;
		}
		
		Vector3 offSet = Vector3.zero;    
		offSet +=  grid.RIGHT ? new Vector3(-1.0f + (grid.offsetRect.RIGHT)/10.0f, 0, 0):Vector3.zero;
		offSet +=  grid.LEFT ? new Vector3(1.0f +(grid.offsetRect.LEFT)/10.0f, 0, 0): Vector3.zero;
		offSet +=  grid.TOP ? new Vector3(0, 1.0f +(grid.offsetRect.TOP)/10.0f, 0): Vector3.zero;
		offSet +=  grid.BOTTOM ? new Vector3(0, -1.0f +(grid.offsetRect.BOTTOM)/10.0f, 0): Vector3.zero;

		return offSet;

	}

	/// <summary>
	/// True when any edge flag is set. AUTO plays no part in this check.
	/// </summary>
	public static bool isCustom(framingGrid3x3_t grid){
		return grid.TOP || grid.LEFT || grid.RIGHT || grid.BOTTOM;
	}

	public Boolean TOP;
	public Boolean LEFT;
	public Boolean RIGHT;
	public Boolean BOTTOM;
	/// <summary>
	/// Fine adjustment per edge. GetOffset divides each value by 10 before adding it to that edge's
	/// unit step.
	/// </summary>
	[System.Serializable]
	public class rectOffset_t : IUnitySerializable
    {
        public float TOP;
        public float LEFT;
        public float RIGHT;
        public float BOTTOM;

        public rectOffset_t() {}

        public virtual void Unity_Serialize()
        {
            
                                            // The stream order is TOP, LEFT, RIGHT, BOTTOM, and
                                            // Unity_Deserialize reads them back in that same
                                            // order.
                                            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(TOP);UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(LEFT);UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(RIGHT);UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(BOTTOM);
        }

        public virtual void Unity_Deserialize()
        {
            
                                            TOP = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();LEFT = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();RIGHT = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();BOTTOM = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        }

        public virtual void Unity_RemapPPtrs()
        {
        }

        protected internal rectOffset_t(UIntPtr dummy) {}
        public static unsafe long InvokeUnityDeserialize(long instance, long* args)
        {
            ((rectOffset_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1;
        }

        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
        {
            ((rectOffset_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1;
        }

        public static unsafe long InvokeUnitySerialize(long instance, long* args)
        {
            ((rectOffset_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1;
        }
    }
    /// <summary>
    /// Created up front so GetOffset can read it without a null check.
    /// </summary>
    public rectOffset_t offsetRect = new rectOffset_t();
	
	/// <summary>
	/// Automatic offset, hidden from the inspector and updated each call by SetGridFromVector.
	/// </summary>
	[HideInInspector]
	public Vector3 screenOffset;

	public framingGrid3x3_t() {}
	
	/// <summary>
	/// Each flag is set when vec points more than 0.5 along that axis. For vec = (1,0,0), RIGHT is
	/// true and the other three are false. Only a vector of unit length or more can reach that
	/// threshold cleanly.
	/// </summary>
	public static void SetGridFromVector(ref framingGrid3x3_t grid, Vector3 vec, float deltaTime){

		grid.TOP = 		Vector3.Dot(vec,  Vector3.up) 		> 0.5f;
		grid.LEFT = 	Vector3.Dot(vec, -Vector3.right) 	> 0.5f;
		grid.RIGHT = 	Vector3.Dot(vec,  Vector3.right) 	> 0.5f;
		grid.BOTTOM = 	Vector3.Dot(vec, -Vector3.up)		> 0.5f;
		// x is negated so the result follows GetOffset's sign rule, where RIGHT gives negative x.
		// For example, (1,0,0) becomes (-1,0,0). A zero vector normalizes to zero.
		Vector3 vectorOffset = Vector3.Normalize( new Vector3(-vec[0], vec[1], 0.0f) );
		// Moves a deltaTime fraction of the way toward the target each call. Vector3.Lerp clamps
		// that fraction to the range 0 to 1.
		grid.screenOffset = Vector3.Lerp(grid.screenOffset, vectorOffset, deltaTime);
	}

	/// <summary>
	/// The order is the five flags, each followed by Align, then the four offset floats, then
	/// screenOffset, then a final Align. Unity_Deserialize reads the same sequence.
	/// </summary>
	public void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(AUTO);UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(TOP);UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(LEFT);UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(RIGHT);UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(BOTTOM);UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
            // A null offsetRect is replaced with a default one so the four floats are always
            // written.
            if (offsetRect == null)
            {
                offsetRect = new rectOffset_t();
            }

            offsetRect.Unity_Serialize();
            screenOffset.Unity_Serialize();
            UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }

    public void Unity_Deserialize()
    {
        AUTO = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        TOP = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        LEFT = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        RIGHT = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        BOTTOM = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();UnityEngine.Serialization.SerializedStateReader.Instance.Align();
        // Reuses the existing offsetRect if there is one, otherwise creates it, so there is an
        // object to read the four floats into.
        if (offsetRect == null)
        {
            offsetRect = new rectOffset_t();
        }

        offsetRect.Unity_Deserialize();
        screenOffset.Unity_Deserialize();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }

    public void Unity_RemapPPtrs()
    {
        if (offsetRect != null)
        {
            offsetRect.Unity_RemapPPtrs();
        }
    }

    internal framingGrid3x3_t(UIntPtr dummy) {}


    /// <summary>
    /// GetOffset and isCustom are static, so these wrappers ignore instance and take the grid from
    /// the first argument handle.
    /// </summary>
    public static unsafe long InvokeGetOffset(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(GetOffset((framingGrid3x3_t)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
    }
    
    public static unsafe long InvokeIsCustom(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(isCustom((framingGrid3x3_t)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
    }

    public static unsafe long InvokeUnityDeserialize(long instance, long* args)
    {
        ((framingGrid3x3_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
        return -1;
    }

    public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
    {
        ((framingGrid3x3_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
        return -1;
    }

    public static unsafe long InvokeUnitySerialize(long instance, long* args)
    {
        ((framingGrid3x3_t)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
        return -1;
    }
}
