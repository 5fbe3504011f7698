/*
 * PlayMaker action that counts down from time seconds, showing the remaining seconds on a UILabel
 * and replaying a pulse clip each time the whole-second value drops. OnEnter sets the label and
 * the timer. OnUpdate subtracts scaled or unscaled frame time and, once the timer reaches zero,
 * finishes and sends finishEvent. DispatchMessageAction, in the same file, only logs an error for
 * any non-empty message and then finishes.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;
using Delegate = System.Delegate;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;

namespace ElvaRen.Framework.PlayMaker.Actions
{
	[ActionCategory("ElvaRen")]
	[Tooltip("Delays a State from finishing by the specified time. NOTE: Other actions continue, but FINISHED can't happen before Time.")]
	public class CountdownAction : FsmStateAction
	{
		/// <summary>
		/// How long we should wait before travelling on the given transition.
		/// </summary>
		[RequiredField]
		public FsmFloat time;
		public FsmEvent finishEvent;
        public bool realTime = false;

        [ObjectType(typeof(RealTimeAnimation))]
        public FsmObject PulseAnimation;
        private RealTimeAnimation _pulseAnimation;

        [ObjectType(typeof(AnimationClip))]
        public FsmObject PulseAnimationClip;
        private AnimationClip _pulseAnimationClip;

        [ObjectType(typeof(UILabel))]
        public FsmObject CountdownLabel;
        private UILabel _countdownLabel;

        private float timer;
        /// <summary>
        /// Whole second last shown on the label. OnUpdate redraws the label and pulses only when
        /// the floor of the timer falls below it.
        /// </summary>
        private int _lastFullSecond = -1;

        public override void Reset ()
		{
			this.time = 1f;
			this.finishEvent = null;
            realTime = false;
		}

		public override void OnEnter()
		{
            // A zero or negative time skips the label and the pulse and leaves the state at once.
            if (time.Value <= 0) {
				Fsm.Event (finishEvent);
				Finish();
				return;
			}

            _lastFullSecond = Mathf.FloorToInt(time.Value);

            if (_countdownLabel == null) {
                _countdownLabel = (UILabel)CountdownLabel.Value;
            }
            _countdownLabel.text = Mathf.Clamp(time.Value, 0, float.MaxValue).ToString("0");

            DoPulse();

            timer = time.Value;
		}

        /// <summary>
        /// Reads the animation and clip from their variables on first use and registers the clip
        /// once, so later pulses just replay it.
        /// </summary>
        private void DoPulse()
        {
            if (_pulseAnimation == null)
            {
                _pulseAnimation = (RealTimeAnimation)PulseAnimation.Value;
                _pulseAnimationClip = (AnimationClip)PulseAnimationClip.Value;
                _pulseAnimation.AddClip(_pulseAnimationClip);
            }
            _pulseAnimation.PlayClip(_pulseAnimationClip);
        }

        public override void OnUpdate()
		{
            if (realTime)
            {
                timer -= TimeUtils.deltaTimeIgnoreTimescale;
            }
            else
            {
                timer -= Time.deltaTime;
            }

			// The label check below still runs in this frame, and the clamp shows a negative timer
			// as 0.
			if (timer <= 0) {
				Finish();
				if (finishEvent != null)
					Fsm.Event (finishEvent);
			}

            // Example: with time 3, OnEnter sets the last second to 3 and shows "3". When the
            // timer reaches 2.98, its floor of 2 is below 3, so the label shows the rounded "3",
            // the clip pulses, and the last second becomes 2.
            if (Mathf.FloorToInt(timer) < _lastFullSecond)
            {
                _countdownLabel.text = Mathf.Clamp(timer, 0, float.MaxValue).ToString("0");
                DoPulse();
                _lastFullSecond = Mathf.FloorToInt(timer);
            }
		}
	}

    [ActionCategory("ElvaRen")]
    [ObsoleteAttribute]
    public class DispatchMessageAction : FsmStateAction
    {
        [UIHint(UIHint.FsmString)]
        public FsmString Message;

        public override void Reset()
        {
            Message = null;
        }

        public override void OnEnter()
        {
            // Null or empty messages finish silently; any other text is only logged, never sent.
            if (!string.IsNullOrEmpty(Message.Value))
            {
                Debug.LogError("Sending string messages no longer allowed, contact Tobias Message: " + Message.Value);
            }
            Finish();
        }
    }
}
