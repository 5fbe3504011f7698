/*
 * Static camera helpers: a focal-length factor derived from the field of view, and a viewport rect
 * that letterboxes or pillarboxes the camera to a target aspect ratio.
 */
using UnityEngine;


public class CameraUtils
{
	public static float FocalLength (Camera camera)
	{
		// This equals tan(fov/2). For example, a 60° field of view gives 1/tan(60°) ≈ 0.577.
		return 1.0f / Mathf.Tan( Mathf.Deg2Rad * (180.0f - camera.fieldOfView) / 2.0f );
	}

	public static void FillScreenFitAspect (Camera cam, float aspectRatio)
	{
		float screenAspect = (float)Screen.width / (float)Screen.height;
		
		// A wider screen is pillarboxed. A 16:9 screen (1.778) with a 4:3 target (1.333) gives dif
		// 0.25, so the rect has x 0.125 and width 0.75. A taller screen gets the same treatment
		// vertically.
		if ( screenAspect > aspectRatio )
		{
			float dif = 1.0f - ( aspectRatio / screenAspect );
			cam.rect = new Rect( dif / 2.0f, 0.0f, 1.0f - dif, 1.0f );
		}
		else
		{
			float dif = 1.0f - ( screenAspect / aspectRatio );
			cam.rect = new Rect( 0.0f, dif / 2.0f, 1.0f, 1.0f - dif );
		}
	}

}
