/*
 * Maps each framingAngle_t value to a direction vector. ALL maps to (1,1,1), and any value without
 * its own case returns -Vector3.up.
 */
using UnityEngine;

public sealed class framingAngle
{
	public framingAngle()
	{
	}

	internal framingAngle(System.UIntPtr dummy)
	{
	}

	public static Vector3 GetVector(framingAngle_t angle)
	{
		
		switch(angle)
		{
		case framingAngle_t.ALL 	:	return Vector3.one;
		case framingAngle_t.BEHIND 	:	return Vector3.forward;
		case framingAngle_t.BOTTOM 	:	return Vector3.up;
		case framingAngle_t.FRONT 	:	return -Vector3.forward;
		case framingAngle_t.LEFT 	:	return -Vector3.right;
		case framingAngle_t.RIGHT 	:	return Vector3.right;
		default 					:	return -Vector3.up;
		}
	}
}
