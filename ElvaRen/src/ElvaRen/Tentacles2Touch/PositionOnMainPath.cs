/*
 * Tracks where a target transform sits along the camera's main path. It owns a
 * CurveNodePathTraverser and snaps it to the closest point on the path. The traverser is built
 * lazily from CameraPathHandler.Instance.MainPath on first access, so any read of position,
 * rotation or direction can create it. A batcher calls BatchUpdate every frame to re-snap at a
 * throttled rate. A main-path reset message or a spawn swaps in the current path and re-snaps at
 * once, and static Native entry points turn a handle back into the instance and forward the call.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;

namespace ElvaRen.Tentacles2Touch 
{
	public class PositionOnMainPath : BatchedBehavior<PositionOnMainPathBatcher, PositionOnMainPath>, IUnitySerializable
	{
		/// <summary>
		/// Optional explicit target; when it is unset, the target property falls back to this
		/// component's own transform.
		/// </summary>
		public Transform _target;

		/// <summary>
		/// Counts BatchUpdate calls since the last re-snap and goes back to 0 whenever a search
		/// runs.
		/// </summary>
		private int frameCounter = 0;

		/// <summary>
		/// How many frames to skip in between path finding
		/// </summary>
		public int updatePathPositionFrameSkip = -1;

		/// <summary>
		/// Backing field for the traverser property; it stays null until the first access or a call
		/// to CreateTraverser.
		/// </summary>
		private CurveNodePathTraverser _traverser;

		public PositionOnMainPath()
		{
		}

		protected override void OnEnable()
		{
			base.OnEnable();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		/// <summary>
		/// Returns the assigned _target, or this object's transform if that is null, so every path
		/// search has a position to use.
		/// </summary>
		public Transform target
		{
			get
			{
				if (this._target != null)
				{
					return this._target;
				}
				return this.transform;
			}
		}

		public float pathPosition
		{
			get
			{
				return this.traverser.pathPosition;
			}
		}

		/// <summary>
		/// Creates the traverser on first use, so CameraPathHandler.Instance must exist by the time
		/// anything reads it.
		/// </summary>
		public CurveNodePathTraverser traverser
		{
			get
			{
				if (this._traverser == null)
				{
					this.CreateTraverser();
				}
				return this._traverser;
			}
		}

		/// <summary>
		/// Registers for main-path reset messages tied to this game object, so the traverser
		/// follows a replaced path.
		/// </summary>
		protected virtual void Start()
		{
			MessageSystem.Register<OnMainPathReset>(OnMainPathReset, base.gameObject);
		}

		private void CreateTraverser()
		{
			// Binds to whatever main path is current at this moment; a later path change needs
			// SetNewPath, as in OnMainPathReset and OnSpawned.
			this._traverser = new CurveNodePathTraverser(CameraPathHandler.Instance.MainPath);
			// Snaps straight away, so position queries are valid before the first batched update.
			this._traverser.FindClosestFromWorldPosition(this.target.position);
		}

		private void OnMainPathReset(OnMainPathReset message)
		{
			// The path is swapped before the re-snap; searching first would find the closest point
			// on the old path.
			this.traverser.SetNewPath(CameraPathHandler.Instance.MainPath);
			this.UpdatePositionNow();
		}

		/// <summary>
		/// Resets the tracking path to the newly spawned level
		/// </summary>
		private void OnSpawned()
		{
			this.traverser.SetNewPath(CameraPathHandler.Instance.MainPath);
			this.UpdatePositionNow();
		}

		/// <summary>
		/// Called by the batcher on all batched entities
		/// </summary>
		public void BatchUpdate()
		{
			// A negative skip, such as the default -1, turns batched updates off; then only
			// UpdatePositionNow, a reset or a spawn moves the traverser.
			if (this.updatePathPositionFrameSkip >= 0)
			{
				frameCounter++;

				// Example: with a skip of 2 the counter goes 1, 2, 3 and the search runs on the
				// third call, so one search happens every three calls; with a skip of 0 a search
				// runs on every call.
				if (frameCounter > updatePathPositionFrameSkip)
				{
					frameCounter = 0;
					this.traverser.FindClosestFromWorldPosition(target.position);
				}
			}
		}

		/// <summary>
		/// Forces an immediate re-snap without touching frameCounter, so the throttled schedule
		/// carries on unchanged.
		/// </summary>
		public void UpdatePositionNow()
		{
			this.traverser.FindClosestFromWorldPosition(this.target.position);
		}

		public Vector3 CurrentWorldPosition()
		{
			return this.traverser.CurrentWorldPosition();
		}

		public Quaternion CurrentWorldRotation()
		{
			return this.traverser.CurrentWorldRotation();
		}

		public Vector3 CurrentPathDirection()
		{
			return this.traverser.CurrentPathDirection(0.0f);
		}

		private void OnDrawGizmos()
		{
			// Draws only in play mode, and rebuilds a traverser that has no active node before
			// drawing a line from the target to its path point.
			if (!Application.isPlaying) return;
			if (this.traverser.activeNode == null)
			{
				this.CreateTraverser();
			}
			Gizmos.color = Color.white;
			if (this.target != null)
			{
				Gizmos.DrawLine(this.target.position, this.traverser.pathWorldPosition);
			}
			else
			{
				Gizmos.DrawLine(this.transform.position, this.traverser.pathWorldPosition);
			}
		}

		public override void Unity_Serialize ()
		{
			// The write order, target first and then frame skip, must match the read order in
			// Unity_Deserialize.
			SerializedStateWriter.Instance.WriteUnityEngineObject(this._target);
			SerializedStateWriter.Instance.WriteInt32(this.updatePathPositionFrameSkip);
		}
		public override void Unity_Deserialize ()
		{
			this._target = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
			this.updatePathPositionFrameSkip = SerializedStateReader.Instance.ReadInt32();
		}
		public override void Unity_RemapPPtrs ()
		{
			// ReferenceEquals tests the managed reference directly and bypasses Unity's overloaded
			// null check, so only a truly unassigned field skips the remap.
			if (!object.ReferenceEquals(this._target, null))
			{
				this._target = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this._target) as Transform;
			}
		}
		protected internal PositionOnMainPath (UIntPtr dummy) : base (dummy) {}

		/// <summary>
		/// Each static entry point below resolves the instance handle and calls the matching
		/// member. Void calls return -1, and getters return a handle to the result.
		/// </summary>
		public static unsafe long NativeBatchUpdate(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).BatchUpdate();
			return -1L;
		}

		public static unsafe long NativeCreateTraverser(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CreateTraverser();
			return -1L;
		}

		public static unsafe long NativeGetCurrentPathDirection(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CurrentPathDirection());
		}

		public static unsafe long NativeGetCurrentWorldPosition(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CurrentWorldPosition());
		}

		public static unsafe long NativeGetCurrentWorldRotation(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CurrentWorldRotation());
		}

		public static unsafe long NativeGetPathPosition(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).pathPosition);
		}

		public static unsafe long NativeGetTarget(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).target);
		}

		public static unsafe long NativeGetTraverser(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).traverser);
		}

		public static unsafe long NativeOnDestroy(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
			return -1L;
		}

		public static unsafe long NativeOnDisable(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
			return -1L;
		}

		public static unsafe long NativeOnDrawGizmos(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDrawGizmos();
			return -1L;
		}

		public static unsafe long NativeOnEnable(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
			return -1L;
		}

		/// <summary>
		/// The message object arrives as a handle stored in the first argument slot.
		/// </summary>
		public static unsafe long NativeOnMainPathReset(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnMainPathReset((OnMainPathReset)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
			return -1L;
		}

		public static unsafe long NativeOnSpawned(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnSpawned();
			return -1L;
		}

		public static unsafe long NativeStart(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
			return -1L;
		}

		public static unsafe long NativeUnityDeserialize(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
			return -1L;
		}

		public static unsafe long NativeUnityRemapPPtrs(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
			return -1L;
		}

		public static unsafe long NativeUnitySerialize(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
			return -1L;
		}

		public static unsafe long NativeUpdatePositionNow(long instance, long* args)
		{
			((PositionOnMainPath)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).UpdatePositionNow();
			return -1L;
		}
	}
}
