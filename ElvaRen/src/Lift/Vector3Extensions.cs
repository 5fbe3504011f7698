using System;
using WinRTBridge;
using UnityEngine;

namespace Lift
{
	public static class Vector3Extensions
	{
		public static void Scale(this ref Vector3 v, float scale)
		{
			v.x *= scale;
			v.y *= scale;
			v.z *= scale;
		}
		public static unsafe Int64 ScaleFromHandle(Int64 instance, Int64* args)
		{
			// Slot 0 holds the vector's handle; slot 1 holds the float scale. The vector is scaled
			// in place in its handle.
			Scale(ref System.Runtime.CompilerServices.Unsafe.Unbox<Vector3>(GCHandledObjects.GCHandleToObject(*args)), *(float*)(args + 1));
			return -1;
		}
	}
}
