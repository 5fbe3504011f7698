/*
 * Drives every registered PositionOnMainPath from one Update, calling each entry's BatchUpdate in
 * list order. All work is skipped while CameraPathHandler is not loaded or has no main path, so no
 * traverser is built or searched against a missing path.
 */
#pragma warning disable 1591
using System;
using UnityEngine;
using ElvaRen.Framework;
namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Update Batcher of Entity
	/// </summary>
	public class PositionOnMainPathBatcher : BatchUpdater<PositionOnMainPathBatcher, PositionOnMainPath>, IUnitySerializable
	{
		public PositionOnMainPathBatcher()
		{
		}

		private void Update()
		{
			// This guard stops lazy traverser creation inside BatchUpdate from reaching a missing
			// main path.
			if ( CameraPathHandler.IsLoaded && CameraPathHandler.Instance.MainPath != null) 
			{
				i = 0;
				// count is read once before the loop, so entries appended during it wait until the
				// next frame.
				count = batched.Count;
				while (i < count)
				{
					batched[i].BatchUpdate();
					i++;
				}
			}
		}

		public override void Unity_Serialize () {}
		public override void Unity_Deserialize () {}
		public override void Unity_RemapPPtrs () {}
		protected internal PositionOnMainPathBatcher (UIntPtr dummy) : base (dummy) {}

		public static unsafe long NativeUnityDeserialize(long instance, long* args)
		{
			((PositionOnMainPathBatcher)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
			return -1L;
		}

		public static unsafe long NativeUnityRemapPPtrs(long instance, long* args)
		{
			((PositionOnMainPathBatcher)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
			return -1L;
		}

		public static unsafe long NativeUnitySerialize(long instance, long* args)
		{
			((PositionOnMainPathBatcher)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
			return -1L;
		}

		public static unsafe long NativeUpdate(long instance, long* args)
		{
			((PositionOnMainPathBatcher)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update();
			return -1L;
		}
	}
}
