/*
 * Stops a path traverser from sliding back along its path by small amounts. After the base class
 * finds the closest path position to a world point, a backward step shorter than neutralInterval
 * is ignored and a longer one is cut short by neutralInterval. Forward steps pass through
 * unchanged. Position and rotation lookups go straight to the underlying path.
 */
using UnityEngine;

public class ConstrainedPathTraverser : CurveNodePathTraverser
{
    public ConstrainedPathTraverser(CurveNodePath path) : base(path)
    {
    }

    public override void FindClosestFromWorldPosition(Vector3 worldPosition)
    {
        // The old position is saved before the base search overwrites pathPosition. For example,
        // with neutralInterval 10 and an old position of 50, a new 45 gives -5 + 10 = 5, clamped
        // to 0, so the position stays 50. A new 30 gives -20 + 10 = -10 and ends at 40.
        float num = this.pathPosition;
        base.FindClosestFromWorldPosition(worldPosition);
        float num2 = this.pathPosition - num;
        if (num2 < 0f)
        {
            num2 += this.neutralInterval;
            if (num2 > 0f)
            {
                num2 = 0f;
            }
        }
        this.pathPosition = num + num2;
    }

    public Vector3 PositionOnPath(float offset)
    {
        return base.path.PositionOnPath(offset);
    }

    public Quaternion RotationOnPath(float offset)
    {
        return base.path.RotationOnPath(offset);
    }

    public unsafe static long InvokeFindClosestFromWorldPosition(long instance, long* args)
    {
        ((ConstrainedPathTraverser)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).FindClosestFromWorldPosition((Vector3)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
        return -1;
    }

    public unsafe static long InvokePositionOnPath(long instance, long* args)
    {
        // The offset is read as a raw float from the first slot of args, whereas the Vector3 above
        // arrives as a handle.
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((ConstrainedPathTraverser)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).PositionOnPath(*(float*)args));
    }

    public unsafe static long InvokeRotationOnPath(long instance, long* args)
    {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((ConstrainedPathTraverser)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).RotationOnPath(*(float*)args));
    }

    public Vector3 position;

    public Quaternion rotation;

    public AnimationCurve cameraMotionCurve;

    public float MAX_SPEED = 4f;

    public float neutralInterval = 10f;
}
