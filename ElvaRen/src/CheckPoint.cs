using UnityEngine;

public class CheckPoint : MonoBehaviour {

	/// <summary>
	/// Tentacles you save upon this checkpoint
	/// </summary>
	public Transform[] AttachTentacles;
	public Camera SpawnCamera;
	
	public CurveNode camPathNode;
	public float camPathPosition;
	
	
	/// <summary>
	/// Draws the gizmos.
	/// </summary>
	void  OnDrawGizmos ()
	{
		Gizmos.color = Color.Lerp(Color.green, new Color(0,0,0,0), 0.3f);
		Gizmos.DrawIcon ( transform.position, "icon_level_start");
	}
	
	/// <summary>
	/// Init checkpoint with its position on the camera path
	/// </summary>
	/// <param name='cameraPath'>
	/// Camera path.
	/// </param>
	public void Init(CurveNodePath cameraPath)
	{
		//Set path position position
		camPathPosition = cameraPath.GetClosestPathPosition(transform.position);
		camPathNode = cameraPath.NodeAtDistance(camPathPosition);
		//Disable camera
		SpawnCamera.enabled = false;
	}
}
