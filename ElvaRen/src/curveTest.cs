/*
 * Each frame finds the closest point on the camera handler's main path to this object and draws a
 * magenta debug line to it.
 */
using UnityEngine;

public class curveTest : UnityEngine.MonoBehaviour, UnityEngine.IUnitySerializable {
    #region IUnitySerializable Members

    /// <summary>
    /// Nothing is serialized for this component.
    /// </summary>
    public override void Unity_Serialize()
    {
    }

    public override void Unity_Deserialize()
    {
    }

    public override void Unity_RemapPPtrs()
    {
    }

    #endregion

	ConstrainedPathTraverser _pathTraverserTarget;
	
	// Use this for initialization
	void Start () {
		// The traverser is created in Start, so Update depends on Start having run and on
		// CameraPathHandler.Instance existing.
		_pathTraverserTarget = new ConstrainedPathTraverser ( CameraPathHandler.Instance.MainPath );
		_pathTraverserTarget.FindClosestFromWorldPosition ( transform.position );
	}
	
	// Update is called once per frame
	void Update () {
		_pathTraverserTarget.FindClosestFromWorldPosition ( transform.position );
		Debug.DrawLine ( transform.position, _pathTraverserTarget.position, Color.magenta );
	}
}
