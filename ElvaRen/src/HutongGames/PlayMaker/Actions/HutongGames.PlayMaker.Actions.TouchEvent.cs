/*
 * Each frame it scans the current touches and sends sendEvent for every touch whose phase equals
 * touchPhase. It can also require the touch's finger id to equal fingerId. Before each send it
 * stores the matching finger id. Reset clears the id filter setup and the store target. The static
 * Dispatch methods map a GC handle back to the instance and call OnUpdate or Reset.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	// Action: TouchEvent
	[ActionCategory(ActionCategory.Device)]
	[Tooltip("Sends events based on Touch Phases. Optionally filter by a fingerID.")]
	public class TouchEvent : FsmStateAction
	{
		// Fields
		public FsmInt fingerId;
		/// <summary>
		/// Only touches in exactly this phase fire the event.
		/// </summary>
		public TouchPhase touchPhase;
		/// <summary>
		/// Sent once per matching touch, so two fingers matching in one frame send it twice.
		/// </summary>
		public FsmEvent sendEvent;
		[UIHint(UIHint.Variable)]
		public FsmInt storeFingerId;
		
		public TouchEvent()
		{
		}
		
		// TouchEvent(UIntPtr dummy)
		protected internal TouchEvent(UIntPtr dummy) : base(dummy)
		{
		}
		
		// METHOD: public override void OnUpdate()
		public override void OnUpdate()
		{
			// With no touches the loop is skipped and nothing is sent.
			if (Input.touchCount > 0)
			{
				foreach (Touch touch in Input.touches)
				{
					// A None fingerId turns off the finger filter, so any finger may match.
					if (!fingerId.IsNone && (touch.fingerId != fingerId.Value))
					{
						continue;
					}
					
					if (touch.phase != touchPhase)
					{
						continue;
					}
					
					// The id is stored before the event is sent, so states reached by the event
					// can read it.
					storeFingerId.Value = touch.fingerId;
					base.Fsm.Event(sendEvent);
				}
			}
		}
		
		// METHOD: public override void Reset()
		public override void Reset()
		{
			TouchEvent _this = this;
			FsmInt fingerId = new FsmInt();
			_this.fingerId = fingerId;
			// Makes fingerId variable-backed, so it counts as None until a variable is chosen.
			fingerId.UseVariable = true;
			storeFingerId = null;
		}
		
		// Static functions
		public static unsafe long DispatchTouchOnUpdate(long instance, long* args)
		{
			((TouchEvent)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance))
				.OnUpdate();
			// Both dispatchers return -1 because the forwarded methods return nothing.
			return -1L;
		}

		public static unsafe long DispatchTouchReset(long instance, long* args)
		{
			((TouchEvent)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance))
				.Reset();
			return -1;
		}
	}
}
