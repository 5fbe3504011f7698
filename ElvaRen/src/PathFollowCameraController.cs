/*
 * Each frame this controller computes a camera pose that follows a point on the main camera path,
 * trailing the player's path position by a backtracking offset. AdjustCamera pushes that offset
 * further back. Control relaxes the offset toward zero and smooths it, then places a tracker
 * transform at the resulting path point. If the player leaves the node's framing box, Control
 * turns the view toward them, then eases from the previous settings toward the new pose. Start
 * must run before Control, because it creates the traverser and tracker that Control reads.
 */
using UnityEngine;
using System;
using ElvaRen.Framework;
using UnityEngine.Serialization;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.LevelSections;

public class PathFollowCameraController : BaseCameraController
{
	[SerializeField]
	private Transform lemmyRotationOffset;
	
	private CurveNodePathTraverser pathTraverserTarget;
	public Transform followThis;
	public float rotateSmoothing = 0.55f;
	public float positionSmoothing = 1.55f;
	public float outsideFramingSizeForwardLook = 25;
	public float pathPlanePosTiltMod = 1;
	
	private float distance;
	public bool lockToPath = false;
	private Transform pathTracker;
	
	/// <summary>
	/// Backward offset along the path; AdjustCamera and Control both keep it at or below zero.
	/// </summary>
	private float targetPathPosition;
	/// <summary>
	/// SmoothDamp-smoothed copy of targetPathPosition; dampenVelocity holds the damping state
	/// between frames.
	/// </summary>
	private float pathPostionOffset;
	private float dampenVelocity;
	
	
    public Transform cameraAngle;

    public static bool FlipQuaternion = false;


    /// <summary>
    /// The local position of cameraAngle, applied in the rotated camera frame behind the path
    /// point.
    /// </summary>
    Vector3 offset
    {
        get
        {
            return cameraAngle.localPosition;
        }
    }

    public Quaternion camAngle
    {
        get {return cameraAngle.localRotation;}
    }

    /// <summary>
    /// Clears both offsets but keeps dampenVelocity, so the smoothing can still carry leftover
    /// velocity.
    /// </summary>
    public override void Reset()
    {
        pathPostionOffset = 0;
        targetPathPosition = 0;
    }
	
	private void Start(){
		pathTraverserTarget = new CurveNodePathTraverser(CameraPathHandler.Instance.MainPath);
        if (pathTracker == null)
        {
            pathTracker = new GameObject().transform;
            pathTracker.name = "CamPathTraverserTracker";

            OrganizeSceneHierachy.MoveToPermanentGameplayFolder(pathTracker.gameObject);
        }
		
		ElvaRen.Framework.MessageSystem.Register<OnMainPathReset>(OnMainPathReset, this.gameObject);
	}

    private void OnSectionLoaded(LevelSection section)
    {
        if (pathTracker == null)
        {
            pathTracker = new GameObject().transform;
            pathTracker.name = "CamPathTraverserTracker";
        }

        // Parents the tracker under this camera, creating the tracker first if it is missing.
        pathTracker.transform.parent = transform; 
    }
	
	private void OnMainPathReset(OnMainPathReset message)
	{
		pathTraverserTarget = new CurveNodePathTraverser(CameraPathHandler.Instance.MainPath);
	}
	
	public override void AdjustCamera(float pathPosition)
	{
		float timePosition=Lemmy.Instance.positionOnMainPath.pathPosition;
		
		// The backtrack curve is sampled at how far the given position lies behind the player,
		// scaled by BacktrackScale.
		float totalDistance=TweakableData.Instance.Backtracking.DistanceScale.Evaluate((timePosition-pathPosition)*TweakableData.Instance.Backtracking.BacktrackScale);
		
		// Only ever deepens the backtrack. With a target of -3, a distance of 5 gives -5, while a
		// distance of 2 leaves it at -3.
		targetPathPosition=Math.Min(-totalDistance, targetPathPosition);
	}
	
	public override CamControlSettings Control(CamControlSettings basedOn,float deltaTime)
	{
		CamControlSettings settings=new CamControlSettings();
        followThis = Lemmy.Instance.transform;
		
		float timePosition=Lemmy.Instance.positionOnMainPath.pathPosition;
		
		targetPathPosition+=TweakableData.Instance.Backtracking.ReductionSpeed*deltaTime;
		// Relaxes toward zero. With ReductionSpeed 2 and deltaTime 0.5, -5 becomes -4, and the
		// value then stops at 0.
		targetPathPosition=Mathf.Min(0,targetPathPosition);
		
		pathPostionOffset=Mathf.SmoothDamp(pathPostionOffset,(targetPathPosition),ref dampenVelocity,TweakableData.Instance.Backtracking.DampenTime);
        if (lockToPath)
        {
            // When locked, only 40% of the smoothed offset is applied.
            pathTraverserTarget.pathPosition = timePosition + (pathPostionOffset * 0.4f);
        }
        else
        {
            pathTraverserTarget.pathPosition = timePosition + pathPostionOffset;
        }

        if (pathTracker == null)
        {
            Debug.Log("CAM CONTROLLER PATHTRACKER IS NULL!!!!");
        }

        pathTracker.position = pathTraverserTarget.CurrentWorldPosition();
        pathTracker.rotation = pathTraverserTarget.CurrentWorldRotation();
        
        CameraNode cNode = pathTraverserTarget.activeNode as CameraNode;
        // The framing values are compared against absolute local coordinates, so they act as
        // half-extents.
        Vector2 framingSizeFromLocalPathPosition = cNode.FramingSizeFromLocalPathPosition(pathTraverserTarget.activeNodePosition);
        
        //If player is outside frame, apply a direct rotation
        Vector2 playerWithinCameraNodeFraming = pathTracker.InverseTransformPoint(followThis.position);
        
        Vector2 directionToPlayerFacingTarget=Vector2.zero;
        
        if (Mathf.Abs(playerWithinCameraNodeFraming.x) > framingSizeFromLocalPathPosition.x)
        {
        	// This holds the overshoot with its sign flipped. A half-width of 4 with the player at
        	// x=6 gives -2, and any point inside the frame leaves 0.
        	directionToPlayerFacingTarget.x=Mathf.Sign(playerWithinCameraNodeFraming.x)*(framingSizeFromLocalPathPosition.x-Mathf.Abs(playerWithinCameraNodeFraming.x));
        }
        
        if (Mathf.Abs(playerWithinCameraNodeFraming.y) > framingSizeFromLocalPathPosition.y)
        {
        	directionToPlayerFacingTarget.y=Mathf.Sign(playerWithinCameraNodeFraming.y)*(framingSizeFromLocalPathPosition.y-Mathf.Abs(playerWithinCameraNodeFraming.y));
        }
        
        // An overshoot of (-2,0) against a forward length of 25 turns the view by about 4.6
        // degrees; the *10 does not change the direction.
        Vector3 camRotLookDir=((((Vector3.forward)*outsideFramingSizeForwardLook)+(Vector3)directionToPlayerFacingTarget).normalized) * 10;
		
        Quaternion rot=pathTracker.rotation * camAngle;
        
        Quaternion forwardTowardsPlayer = Quaternion.LookRotation(camRotLookDir, Vector3.up);
        
        rot *= forwardTowardsPlayer;
        
        Vector3 axis=rot*Vector3.forward;
        
        // Rebuilds the rotation from its forward axis with the tracker's up, dropping any roll
        // picked up above.
        rot=Quaternion.LookRotation(axis,pathTracker.up);
			
        Vector3 pos;
        
        if (lockToPath)
        {
            pos = pathTracker.position + (rot * ((Vector3.back * distance) + offset));
        }
        else
        {
            // When unlocked, the anchor is 60% player position and 40% path point.
            pos = (followThis.transform.position * 0.6f) + (pathTracker.position * 0.4f) + (rot * ((Vector3.back * distance) + offset));
        }

		if (FlipQuaternion && Quaternion.Dot(basedOn.rotation, rot) < 0)
        {
            rot = MathUtils.Flip(rot);
        }
		
        // The per-frame blend factor depends on frame rate: at 60 fps it is about 0.55/60.
        settings.rotation =Quaternion.Slerp(basedOn.rotation, rot, deltaTime*rotateSmoothing);

        settings.position = Vector3.Lerp(basedOn.position, pos, deltaTime * positionSmoothing);
        // Reports the previous rotation, not the one just computed.
        settings.gameplayRotation = basedOn.rotation;

        return settings;
    }

}
