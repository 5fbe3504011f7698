/*
 * Maps a framingShot_t value to its maximum camera distance in scene units, from 1 for extreme
 * close-up up to 1000 for ALL.
 */
using UnityEngine;
using System;

public sealed class framingShot {

	const float EXTREME_CLOSE_UP 	= 1.0f;
	const float CLOSE_UP			= 3.0f;
	const float MEDIUM_CLOSE_UP		= 6.0f;
	const float LONG_SHOT			= 20.0f;
	const float EXTREME_LONG_SHOT	= 100.0f;
	const float ALL					= 1000.0f;

	public framingShot() {}

	public static float GetMaximumDistance(framingShot_t shot){

		switch(shot){
		case framingShot_t.ALL: 				return ALL;
		case framingShot_t.CLOSE_UP: 			return CLOSE_UP;
		case framingShot_t.EXTREME_CLOSE_UP: 	return EXTREME_CLOSE_UP;
		case framingShot_t.EXTREME_LONG_SHOT: 	return EXTREME_LONG_SHOT;
		case framingShot_t.LONG_SHOT: 			return LONG_SHOT;
		// MEDIUM_CLOSE_UP and any value not listed above both return 6.
		default:								return MEDIUM_CLOSE_UP;
		}
	}

	internal framingShot(UIntPtr dummy) {}

	public static unsafe long InvokeGetMaximumDistance(long instance, long* args)
	{
		// The enum is read as a raw int from the argument memory rather than through a GC handle.
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle(GetMaximumDistance((framingShot_t)(*(int*)args)));
	}
}
