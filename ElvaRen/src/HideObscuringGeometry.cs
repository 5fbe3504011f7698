/*
 * Fades a renderer to a transparent material while it blocks the camera's view of the player, and
 * makes its collider ignored by touch input for that time. OnSectionReset fills the sample points,
 * from useTransforms if any are set, otherwise from the renderer's bounds corners and centre.
 * Update clears a shared static flag, so the first instance to reach LateUpdate builds one
 * screen-space box around the player for the frame, and every instance then tests its points
 * against it. Restoring the original material waits until the object has stayed clear for 0.4 s.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class HideObscuringGeometry : MonoBehaviour
{
	public HideObscuringGeometry()
	{
	}

	protected internal HideObscuringGeometry(System.UIntPtr dummy) : base(dummy)
	{
	}

	public Camera cam;
	public Material transparentMaterial;

	private Material originalMaterial;

	private bool isHidden;

	public List<Vector3> positions = new List<Vector3>();

	public Transform[] useTransforms;

	/// <summary>
	/// Points are copied at reset time and are not refreshed, so a moving object keeps testing its
	/// old positions until the next reset.
	/// </summary>
	private void OnSectionReset()
	{
		positions.Clear ();

		if (useTransforms.Length > 0) {
			for( int i = 0; i < useTransforms.Length; i ++ ) {
				positions.Add (useTransforms[i].position);
			}
		} else {
			// Eight world-space corners plus the centre give nine samples, so an object counts as
			// obscuring if any one of them lands in the box.
			positions.AddRange( renderer.bounds.GetCorners() );
			positions.Add (renderer.bounds.center);
		}
	}

	// maintained by Update and LateUpdate to reduce per-object cost of calculation
	private static bool lemmyScreenPosUpdated = false;
	private static Vector3 lemmyScreenPos;
	private static Bounds cameraObscuringBounds;

	void Update()
	{
		lemmyScreenPosUpdated = false;
	}

	void LateUpdate()
	{
		if(MainCamera.Instance == null || !MainCamera.Instance.DoHideObscuring)
			return;

		if(!cam)
			cam = MainCamera.Instance.InputCam;
		if(cam == null)
			return;

		// Need to lazy init this so that we're sure to get the correct starting material
		if(originalMaterial == null)
			originalMaterial = renderer.sharedMaterial;

		// Static, so this is computed once per frame no matter how many instances exist, because
		// Unity runs all Update calls before any LateUpdate.
		if(!lemmyScreenPosUpdated)
		{
			lemmyScreenPos = cam.WorldToScreenPoint(Lemmy.Instance.transform.position);
			// The size is the full size, so the box reaches 47.5% of the screen either side of the
			// player. On a 1000-pixel-wide screen with the player at x=400, it spans x from -75 to
			// 875. Its depth is 85% of the player's distance from the camera.
			cameraObscuringBounds = new Bounds( 
				lemmyScreenPos.MultiplyZAxis(0), 
				new Vector3( 
				Screen.width * 0.95f, 
				Screen.height * 0.95f,
				lemmyScreenPos.z * 0.85f));
			lemmyScreenPosUpdated = true;
		}

		// create a bounding box out from the camera to the player and look to see if it contains the point
		bool shouldHide = false;
		for(int i = 0; i < positions.Count; i ++)
		{
			// WorldToScreenPoint returns pixels in x and y and distance from the camera in z, so
			// the depth test works in world units.
			if( cameraObscuringBounds.Contains( cam.WorldToScreenPoint( positions[i] ) ) )
			{
				shouldHide = true;
				break;
			}
		}
		
		if(shouldHide)
		{
			// Any obscuring frame restarts the countdown, so flickering between states never
			// restores the material early.
			unObscureTime = 0;
			if(!isHidden)
			{
				isHidden = true;
				renderer.sharedMaterial = transparentMaterial;

				// hide input
				if(collider)
					LemmyTouchInput.ignoreTheseColliders.Add(collider);
			}
		}
		else
		{
			unObscureTime += Time.deltaTime;

			// unhide it once it has stayed un-obscuring long enough
			const float UnObscureTimeLength = 0.4f;
			// At 60 fps this needs about 25 clear frames in a row.
			if(isHidden && unObscureTime > UnObscureTimeLength)
			{
				isHidden = false;
				renderer.sharedMaterial = originalMaterial;

				// show input
				if(collider)
					LemmyTouchInput.ignoreTheseColliders.Remove(collider);
			}
		}
	}
	
	float unObscureTime;
}


public static class BoundsExtensions
{
	/// <summary>
	/// Returns all eight sign combinations of the extents added to the centre.
	/// </summary>
	public static Vector3[] GetCorners(this Bounds bounds) 
	{
		Vector3[] points = new Vector3[8];
		points[0] = bounds.center + new Vector3(-bounds.extents.x, bounds.extents.y, bounds.extents.z);
		points[1] = bounds.center + new Vector3(-bounds.extents.x, -bounds.extents.y, bounds.extents.z);
		points[2] = bounds.center + new Vector3(-bounds.extents.x, -bounds.extents.y, -bounds.extents.z);
		points[3] = bounds.center + new Vector3(-bounds.extents.x, bounds.extents.y, -bounds.extents.z);
		points[4] = bounds.center + new Vector3(bounds.extents.x, bounds.extents.y, bounds.extents.z);
		points[5] = bounds.center + new Vector3(bounds.extents.x, -bounds.extents.y, bounds.extents.z);
		points[6] = bounds.center + new Vector3(bounds.extents.x, -bounds.extents.y, -bounds.extents.z);
		points[7] = bounds.center + new Vector3(bounds.extents.x, bounds.extents.y, -bounds.extents.z);
		return points;
	}
}
