/*
 * Moves a UIScrollBar's value linearly from its current position to scrollTo over duration
 * seconds, advancing by Time.deltaTime in each late update. A duration of zero or less jumps
 * straight to the target.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("GameGUI")]
    public class ScrollToAction : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent(typeof(UIScrollBar))]
        public FsmGameObject scrollBar;

        [RequiredField]
        public FsmFloat scrollTo;

        [RequiredField]
        public FsmFloat duration;


        private UIScrollBar uiScrollBar;

        /// <summary>
        /// Seconds elapsed since OnEnter, clamped to duration so the last lerp factor is exactly 1.
        /// </summary>
        private float progress;

        private float startPosition;


        public override void Reset()
        {
            scrollBar = null;
            scrollTo = null;
            duration = null;
        }

        public override void OnLateUpdate()
        {
            if (progress < duration.Value) {
                progress += Time.deltaTime;
                progress = Mathf.Clamp(progress, 0.0f, duration.Value);

                // Example: start 0.2, target 1, duration 2; after 0.5 s the factor is 0.25 and the
                // value becomes 0.4.
                uiScrollBar.value = Mathf.Lerp(startPosition, scrollTo.Value, progress/duration.Value);
            } else
            {
                Finish();
            }
	    }

	    public override void OnEnter()
	    {
	        uiScrollBar = scrollBar.Value.GetComponent<UIScrollBar>();
            
        
	        // Zero or negative durations are settled here, so OnLateUpdate never divides by them.
	        if (duration.Value <= 0) {
	            uiScrollBar.value = scrollTo.Value;
	            Finish();
	            return;
	        }

	        progress = 0f;
	        startPosition = uiScrollBar.value;
	    }
    }
}
