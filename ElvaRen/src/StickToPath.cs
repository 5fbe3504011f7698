/*
 * Places an object on a CurveNodePath by keeping the node it sits on plus an offset past that
 * node, and a position and rotation relative to the path's frame. PlaceOnPath turns a path
 * distance into that node and offset, then sets the transform from the path's matrix and rotation
 * at that distance. The serialization methods write and read the offsets, the two references and
 * the node offset in one fixed order.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StickToPath : EditorBehaviour, IUnitySerializable {
	//Settings themselves
	public CurveNodePath path;
	public CurveNode curveNode;
	
	//A coordinate system for constraining along the curve
	public float localNodePos;
	public Vector3 pathLocalPosition = Vector3.zero;
	public Quaternion pathLocalRotation = Quaternion.identity;
	
	/// <summary>
	/// Distance along the whole path, or 0 when node or path is unset. Example: a node at 10 with
	/// localNodePos 2.5 gives 12.5.
	/// </summary>
	public float pathPosition {
		get {
			if (curveNode == null || path == null) {
				return 0;
			}
			return curveNode.distanceFromFirst + localNodePos;
		}
	}
	
	void LateUpdate () {
	}
	
	public void PlaceOnPath ( float pathPos ) {
		if ( path == null ) {
			return;
		}
		
		curveNode = path.NodeAtDistance ( pathPos );
		// The remainder past the chosen node: pathPos 12.5 on a node at 10 gives 2.5.
		localNodePos = pathPos - curveNode.distanceFromFirst;
		
		Matrix4x4 target = path.MatrixOnPath ( curveNode.distanceFromFirst + localNodePos );
		// Maps the path-local offset through the path's transform at that distance to get a world
		// position.
		transform.position = target.MultiplyPoint3x4 ( pathLocalPosition );
		// The path rotation is applied first and the local rotation after it; quaternion order
		// matters.
		transform.rotation = path.RotationOnPath ( curveNode.distanceFromFirst + localNodePos ) * pathLocalRotation;
	}

    #region IUnitySerializable Members

    /// <summary>
    /// The write order must match Unity_Deserialize, with an Align after each struct.
    /// </summary>
    public override void Unity_Serialize()
    {
        pathLocalPosition.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

        pathLocalRotation.Unity_Serialize();
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();

        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(path);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(curveNode);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(localNodePos);
    }

    public override void Unity_Deserialize()
    {
        pathLocalPosition.Unity_Deserialize();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();

        pathLocalRotation.Unity_Deserialize();
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();

        path = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as CurveNodePath;
        curveNode = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as CurveNode;
        localNodePos = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
    }

    public override void Unity_RemapPPtrs()
    {
        if (path != null)
            path = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(path) as CurveNodePath;
        if (curveNode != null)
            curveNode = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(curveNode) as CurveNode;
    }

    #endregion
}
