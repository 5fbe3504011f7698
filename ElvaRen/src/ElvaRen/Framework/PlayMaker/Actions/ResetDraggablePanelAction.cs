using System.Collections;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    /// <summary>
    /// Can be used to reset a draggable panel
    /// </summary>
    [ActionCategory("ElvaRen")]
    public class ResetDraggablePanelAction : FsmStateAction
    {
        /// <summary>
        /// The scroll view that we want to reset
        /// </summary>
        [CheckForComponent(typeof(UIScrollView))]
        public FsmGameObject ScrollView;

        /// <summary>
        /// When reset, set all values to null
        /// </summary>
        public override void Reset()
        {
            ScrollView = null;
        }

        /// <summary>
        /// When entered, reset the scroll view
        /// </summary>
        public override void OnEnter()
        {
            if (ScrollView.Value != null)
            {
                UIScrollView view = ScrollView.Value.GetComponent<UIScrollView>();
                if (view != null)
                {
                    // Reset once now, then again two frames later in the coroutine.
                    view.ResetPosition();
                    // The coroutine runs on the scroll view, so it stops if that object is
                    // disabled or destroyed.
                    view.StartCoroutine(ResetPosition(view));
                }
            }
            Finish();
        }

        /// <summary>
        /// Reset the scrollview position again after two frames
        /// </summary>
        /// <param name="scrollView">The panel to reset</param>
        private IEnumerator ResetPosition(UIScrollView scrollView)
        {
            // Waiting two ends of frame gives content added this frame time to be laid out before
            // the second reset.
            yield return new WaitForEndOfFrame();

            yield return new WaitForEndOfFrame();
        
            scrollView.ResetPosition();
        }
    }
}
