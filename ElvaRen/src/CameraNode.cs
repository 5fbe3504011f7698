/*
 * Stores camera settings for each node along a curve path and interpolates them by distance. A
 * query whose local distance falls outside this node's own segment is passed recursively to the
 * previous or next camera node, with the distance rebased to that node's segment; at the first and
 * last nodes the distance is clamped instead. Inside the segment the value is blended linearly
 * toward the next node's value. The serialization methods write and read the node links, smoothing
 * values, rotations, path and camera fields in one fixed order, and the remap method swaps node
 * and path references for their replacement instances.
 */
using UnityEngine;
using UnityEngine.Serialization;
using Assets.Code.Tentacles2Touch.Core;

public class CameraNode : CurveNode, IPreBuildOptimizable
{
    public float followDistance = 0;
    public Vector2 framingSize = new Vector2(30f, 20f);
    /// <summary>
    /// The `as` casts yield null when a neighbour is not a CameraNode, so the recursive lookups
    /// below rely on every linked node on the path being a camera node.
    /// </summary>
    private CameraNode previousCameraNode { get { return previousNode as CameraNode; } }
    private CameraNode nextCameraNode { get { return nextNode as CameraNode; } }


    public void OnPreBuildOptimize()
    {
        // Only the scale is reset here; position and rotation are left untouched.
        transform.localScale = Vector3.one;
    }

    public Vector2 FramingSizeFromLocalPathPosition(float localDistance)
    {
        
        // A negative distance lies on the previous segment. If the previous node's distanceToNext
        // is 10, then -3 is queried there as 7. At the first node the query clamps to distance 0.
        if (localDistance < 0)
        {
            if (!isFirst)
                return previousCameraNode.FramingSizeFromLocalPathPosition(previousNode.distanceToNext + localDistance);

            else
                return FramingSizeFromLocalPathPosition(0);
        }

        // A distance past this segment moves forward. With distanceToNext 10, a query of 13
        // becomes 3 on the next node. At the last node the query clamps to distanceToNext.
        if (localDistance > distanceToNext)
        {
            if (!isLast)
                return nextCameraNode.FramingSizeFromLocalPathPosition(localDistance - distanceToNext);

            else
                return FramingSizeFromLocalPathPosition(distanceToNext);
        }

        Vector2 lerpedSize = framingSize;
        // The last node has nothing to blend toward, so it returns its own size. Otherwise, sizes
        // (30,20) here and (40,20) next, at 2.5 of 10, give (32.5,20).
        if (!isLast)
        {
            var amount = localDistance / distanceToNext;
            lerpedSize = Vector2.Lerp(lerpedSize, nextCameraNode.framingSize, amount);
        }

        return lerpedSize;
    }

    public float FollowDistanceFromLocalPathPosition(float localDistance)
    {
        // This uses the same segment walk and clamping as FramingSizeFromLocalPathPosition,
        // applied to the scalar follow distance.
        if (localDistance < 0)
        {
            if (!isFirst)
                return previousCameraNode.FollowDistanceFromLocalPathPosition(previousNode.distanceToNext + localDistance);

            else
                return FollowDistanceFromLocalPathPosition(0);
        }

        if (localDistance > distanceToNext)
        {
            if (!isLast)
                return nextCameraNode.FollowDistanceFromLocalPathPosition(localDistance - distanceToNext);

            else
                return FollowDistanceFromLocalPathPosition(distanceToNext);
        }

        float lerpedDist = followDistance;
        // For example, followDistance 4 here and 8 on the next node, at distance 5 of 10, gives 6.
        // The last node returns its own value.
        if (!isLast)
        {
            var amount = localDistance / distanceToNext;
            lerpedDist = Mathf.Lerp(lerpedDist, nextCameraNode.followDistance, amount);
        }

        return lerpedDist;
    }

    #region UnitySerialization

    public override void Unity_Serialize()
    {
        // Values are read back by position, so this order must match Unity_Deserialize field for
        // field.
        SerializedStateWriter.Instance.WriteSingle(distanceFromFirst);
        SerializedStateWriter.Instance.WriteSingle(distanceToNext);
        
        SerializedStateWriter.Instance.WriteUnityEngineObject(previousNode);
        SerializedStateWriter.Instance.WriteUnityEngineObject(nextNode);
        SerializedStateWriter.Instance.WriteSingle(_smoothIn);
        SerializedStateWriter.Instance.WriteSingle(_smoothOut);
       
        SerializedStateWriter.Instance.WriteSingle(horizontalRotation);
        SerializedStateWriter.Instance.WriteSingle(verticalRotation);
        SerializedStateWriter.Instance.WriteSingle(forwardRotation);
        smoothPosition.Unity_Serialize();
        // Align follows each vector struct, and the reader calls Align at the same points; adding
        // or moving one on only one side shifts every later read.
        SerializedStateWriter.Instance.Align();
      
        smoothInPos.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        smoothOutPos.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        smoothDir.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteUnityEngineObject(path);
        framingSize.Unity_Serialize();
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteSingle(followDistance);

    }

    public override void Unity_Deserialize()
    {
        // This reads in exactly the order Unity_Serialize writes. Node and path references are
        // cast back, so a stored object of another type becomes null.
        distanceFromFirst = SerializedStateReader.Instance.ReadSingle();
        distanceToNext = SerializedStateReader.Instance.ReadSingle();
       
        previousNode = SerializedStateReader.Instance.ReadUnityEngineObject() as CurveNode;
        nextNode = SerializedStateReader.Instance.ReadUnityEngineObject() as CurveNode;
        _smoothIn = SerializedStateReader.Instance.ReadSingle();
        _smoothOut = SerializedStateReader.Instance.ReadSingle();
        
        horizontalRotation = SerializedStateReader.Instance.ReadSingle();
        verticalRotation = SerializedStateReader.Instance.ReadSingle();
        forwardRotation = SerializedStateReader.Instance.ReadSingle();
        this.smoothPosition.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
       
        this.smoothInPos.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        this.smoothOutPos.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        this.smoothDir.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        path = SerializedStateReader.Instance.ReadUnityEngineObject() as CurveNodePath;
        this.framingSize.Unity_Deserialize();
        SerializedStateReader.Instance.Align();
        this.followDistance = SerializedStateReader.Instance.ReadSingle();

    }

    public override void Unity_RemapPPtrs()
    {
        
        // Each reference is replaced only when set. Each result is cast back, so a replacement of
        // another type becomes null.
        if (previousNode != null)
        {
            this.previousNode = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(previousNode) as CurveNode;
        }
        if (nextNode != null)
        {
            this.nextNode = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(nextNode) as CurveNode;
        }
        if (path != null)
        {
            this.path = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(path) as CurveNodePath;
        }
    }



    #endregion
}
