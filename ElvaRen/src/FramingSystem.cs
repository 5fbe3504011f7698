/*
 * Computes a camera position and rotation that frame a list of weighted targets.
 * SetFramingFromRotation backs the camera off along a given forward direction from an anchor
 * target, at the first target's preferred shot distance, then shifts it by that target's
 * screen-grid offset. SetFraming instead builds one candidate transform per target, each aimed
 * from the first target toward that target, and blends them in list order using screen weights,
 * starting from the first candidate. FramingTransform produces each candidate and draws a debug
 * line to its target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class FramingSystem
{
	public FramingSystem()
	{
	}

	protected internal FramingSystem(System.UIntPtr dummy)
	{
	}

	public static int MIN_FRAMING_DISTANCE = 10;

	public static void SetFramingFromRotation(ref framingTransform_t outTransform_t, Camera camera, List<framingParams_t> objectList, Vector3 forward)
	{
		// The second cross product makes the three axes mutually perpendicular. If forward is
		// vertical, right and up both come out zero.
		Vector3 right	=	Vector3.Cross( forward, Vector3.up );
		Vector3 up		=	Vector3.Cross( right, forward );

		SetFramingFromRotation(ref outTransform_t, camera, objectList, forward, up, right);
	}

	public static void SetFramingFromRotation(ref framingTransform_t outTransform_t, Camera camera, List<framingParams_t> objectList, Vector3 forward, Vector3 up)
	{
		Vector3 right	=	Vector3.Cross( forward, up );
		
		SetFramingFromRotation(ref outTransform_t, camera, objectList, forward, up, right);
	}

	public static void SetFramingFromRotation(ref framingTransform_t outTransform_t, Camera camera, List<framingParams_t> objectList, Vector3 forward, Vector3 up, Vector3 right)
	{
		// The list must be non-empty, because index 0 is read unconditionally and also supplies
		// the distance and grid preferences.
		Vector3 pos = objectList[0].transform.position;

		Matrix4x4 cameraMatrix = new Matrix4x4();
        cameraMatrix.SetColumn(0, right);
        cameraMatrix.SetColumn(1, up);
        cameraMatrix.SetColumn(2, forward);
        cameraMatrix.SetColumn(3, new Vector4(pos[0], pos[1], pos[2], 1f));

		// Each later target's position is passed through cameraMatrix, and whenever the result has
		// a negative z, that target's position becomes the anchor. A later match overrides an
		// earlier one.
		for( int i = 1; i < objectList.Count; i++ )
		{
			Vector3 newPos = cameraMatrix.MultiplyPoint(objectList[i].transform.position);
            if (newPos[2] < 0.0f)
				pos = objectList[i].transform.position;
		}

		// The distance is MIN_FRAMING_DISTANCE unless the first target names a preferred shot, in
		// which case that shot's maximum distance is used.
		float dist = MIN_FRAMING_DISTANCE;
		if(objectList[0].preferredDistance != framingShot_t.NONE)
		{
			dist = framingShot.GetMaximumDistance(objectList[0].preferredDistance);
		}

		pos = pos - forward * dist;

		float focalLength = CameraUtils.FocalLength(camera);
		// The grid offset is scaled by distance and focal length, so the world shift grows with
		// distance. The zero-translation basis matrix maps it onto the right, up and forward axes
		// before it is subtracted.
		Vector3 offset = framingGrid3x3_t.GetOffset(objectList[0].preferredScreenPosition) * dist * focalLength;
        Matrix4x4 screenTransform = new Matrix4x4();
        screenTransform.SetColumn(0, right);
        screenTransform.SetColumn(1, up);
        screenTransform.SetColumn(2, forward);
        screenTransform.SetColumn(3, Vector3.zero);
		
		pos = pos - screenTransform.MultiplyPoint3x4(offset);

        Quaternion rot = Quaternion.LookRotation(forward, up);

		outTransform_t.position = pos;
		outTransform_t.rotation = rot;
	}

	public static void SetFraming(ref framingTransform_t outTransform_t, Camera camera, List<framingParams_t> objectList)
	{
		// An empty list leaves the camera exactly where it is.
		if(objectList.Count == 0)
		{
			outTransform_t.position = camera.transform.position;
			outTransform_t.rotation = camera.transform.rotation;
			return;
		}

		List<framingTransform_t> constraintTransforms = new List<framingTransform_t>(0);
		// The chained Selects amount to calling FramingTransform(camera, objectList[0], t) for
		// every target, including the first target paired with itself.
		constraintTransforms.AddRange(objectList
            .Select(t => new { t, fp1 = objectList[0] })
            .Select(a => new { a, fp2 = a.t })
            .Select(a => FramingTransform(camera, a.a.fp1, a.fp2)));

		Vector3 up			=	Vector3.zero;
		framingTransform_t	outTransform	=	constraintTransforms[0];

        float weight = objectList[0].screenWeight;

        // Each candidate pulls the running result by blend = its weight divided by the remaining
        // weight (at least 1), clamped to 0..1, and the remaining weight then drops by half that
        // candidate's weight. With weights 4 and 1: the first candidate gets blend 1 and the
        // remaining weight becomes 2; the second gets blend 0.5 and the remaining weight becomes
        // 1.5.
        for (int i = 0; i < constraintTransforms.Count; i++)
		{
			framingTransform_t	temp		=	constraintTransforms[i];
            float blend							= Mathf.Clamp01(temp.blendWeight / Mathf.Max(1f, weight));

			outTransform.position				= Vector3.Lerp(outTransform.position, temp.position, blend);	// position
			outTransform.rotation				= Quaternion.Lerp(outTransform.rotation, temp.rotation, blend);		// rotation
			up									= Vector3.Lerp(up, temp.up, blend);								// up

			weight							   -= temp.blendWeight / 2f;
		}

		// The final rotation is rebuilt from the blended forward and the separately blended up
		// vector.
		Vector3		forward						= outTransform.rotation * Vector3.forward;
		
		Quaternion rot = Quaternion.LookRotation(forward, up);
		
		outTransform_t.position = outTransform.position;
		outTransform_t.rotation = rot;
	}

	public static framingTransform_t FramingTransform(Camera camera, framingParams_t object0, framingParams_t object1)
	{
		Vector3		forward	= Vector3.Normalize(object1.transform.position - object0.transform.position);

		float dist = MIN_FRAMING_DISTANCE;
		if(object0.preferredDistance != framingShot_t.NONE)
		{
			dist = framingShot.GetMaximumDistance(object0.preferredDistance);
		}

		// The camera starts past object0 along the direction to object1, but any preferred angle
		// other than ALL places it behind object0 instead.
		Vector3		pos		= object0.transform.position + forward * dist;

		if(object0.preferredAngle != framingAngle_t.ALL)
		{
			pos					=	object0.transform.position - forward * dist;
		}

		float focalLength		= CameraUtils.FocalLength(camera);
		Vector3 offset			= framingGrid3x3_t.GetOffset(object0.preferredScreenPosition) * dist * focalLength;
		

		// When the grid offset is zero, the offset is taken from where object1 currently sits in
		// the camera's viewport, remapped from 0..1 to -1..1, normalized and scaled, with x
		// negated.
		if(offset == Vector3.zero)
		{			
			offset				= Vector3.Normalize(camera.WorldToViewportPoint(object1.transform.position) * 2.0f - Vector3.one) * dist * focalLength;
			offset[0]			= offset[0] * -1;		
		}

		pos = pos - offset;

		// The camera is re-aimed at object1 from the shifted position, with up derived from
		// object0's up vector.
		forward					= Vector3.Normalize( object1.transform.position - pos );
		Vector3		right		= Vector3.Cross(object0.transform.up, forward);
		Vector3		up			= Vector3.Cross(forward, right);
		

		Quaternion	rot			= Quaternion.LookRotation(forward, up);


		framingTransform_t f_transform = new framingTransform_t
		{
			position = pos,
			rotation = rot,
			blendWeight = object1.screenWeight
		};
		
		Debug.DrawLine(pos, object1.transform.position, RandomColor());
		
		return f_transform;
	}
	
	static Color RandomColor()
    {
        Color randomColor = Color.black;
        randomColor.r = UnityEngine.Random.Range(0.2f, 0.8f);
        randomColor.g = UnityEngine.Random.Range(0.2f, 0.8f);
        randomColor.b = UnityEngine.Random.Range(0.2f, 0.8f);
        return randomColor;
    }
}
