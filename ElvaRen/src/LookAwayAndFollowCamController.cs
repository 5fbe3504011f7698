/*
 * Places the camera behind the follow target, facing along the direction from lookAwayFrom through
 * the target. Start falls back to this object and the player when the targets are unset, and the
 * move is smoothed like the look-at controller.
 */
using UnityEngine;

public class LookAwayAndFollowCamController : BaseCameraController 
{
	public LookAwayAndFollowCamController()
	{
	}

	protected internal LookAwayAndFollowCamController(System.UIntPtr dummy) : base(dummy)
	{
	}

	Vector3 offset {
		get { return cameraAngle.localPosition; }
	}
	
	public Quaternion camAngle {
		get { return cameraAngle.localRotation; }
	}

	public Transform lookAwayFrom;
	public Transform follow;
	public float distance;
	public float rotateSmoothing;
	public float positionSmoothing;
	public Transform cameraAngle;

	void	Start()
	{
		if(lookAwayFrom == null)
			lookAwayFrom = this.transform;

		if(follow == null)
			follow = Lemmy.Instance.transform;
	}

	public override CamControlSettings Control(CamControlSettings basedOn, float deltaTime)
	{
		CamControlSettings settings = new CamControlSettings();

		Vector3 forward = (follow.position - lookAwayFrom.position).normalized;
		Vector3 up = lookAwayFrom.up;
		Quaternion rotation = Quaternion.LookRotation(forward, up) * camAngle;

		// With distance 5 and a zero offset, the camera sits 5 units behind the target along the
		// rotated view direction.
		Vector3 followPos = follow.transform.position + rotation * (-Vector3.forward * distance + offset);

		settings.rotation 		= Quaternion.Slerp(basedOn.rotation, rotation, deltaTime * rotateSmoothing);
		settings.position 		=  Vector3.Lerp(basedOn.position, followPos, deltaTime * positionSmoothing);
		// Gameplay rotation passes through unchanged from the incoming settings, not the smoothed
		// value.
		settings.gameplayRotation = basedOn.rotation;
		
		return settings;
	}
}
