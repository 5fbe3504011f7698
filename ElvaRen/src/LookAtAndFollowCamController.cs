/*
 * Drives the camera toward a pose aimed from the follow target toward lookAt, turned by
 * cameraAngle's local rotation and offset by its local position. Start falls back to this object
 * and the player when the targets are unset. Each Control call eases from the previous settings.
 */
using UnityEngine;

public class LookAtAndFollowCamController : BaseCameraController 
{
	public LookAtAndFollowCamController()
	{
	}

	protected internal LookAtAndFollowCamController(System.UIntPtr dummy) : base(dummy)
	{
	}

	Vector3 offset {
		get { return cameraAngle.localPosition; }
	}

	public Quaternion camAngle {
		get { return cameraAngle.localRotation; }
	}

	public Transform lookAt;
	public Transform follow;
	public float rotateSmoothing;
	public float positionSmoothing;
	public Transform cameraAngle;
	public bool maintainUpAfterAngle = true;

	void	Start()
	{
		if(lookAt == null)
			lookAt = this.transform;
		
		if(follow == null)
			follow = Lemmy.Instance.transform;
	}

	public override CamControlSettings Control(CamControlSettings basedOn, float deltaTime)
	{
		CamControlSettings settings = new CamControlSettings();

		Vector3 forward = (lookAt.position - follow.position).normalized;
		Vector3 up = lookAt.up;
		Quaternion rotation = Quaternion.LookRotation(forward, up) * camAngle;
		// Rebuilding the rotation from the angled forward with the original up removes any roll
		// the angle added.
		if(maintainUpAfterAngle)
		{
			forward = rotation * Vector3.forward;
			rotation = Quaternion.LookRotation(forward, up);
		}
		
		Vector3 followPos = follow.transform.position + rotation * offset;

		// The blend is deltaTime times the smoothing factor. For example, 0.02 × 5 moves 10% of
		// the way each call. Slerp and Lerp clamp at 1, so large factors snap into place.
		settings.rotation 		= Quaternion.Slerp(basedOn.rotation, rotation, deltaTime * rotateSmoothing);
		settings.position 		=  Vector3.Lerp(basedOn.position, followPos, deltaTime * positionSmoothing);
		settings.gameplayRotation = basedOn.rotation;

		return settings;
	}
}
