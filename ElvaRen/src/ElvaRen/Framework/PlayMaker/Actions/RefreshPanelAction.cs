/*
 * Sets WantsRefresh to true on the AnimatedPanel of the owner or the chosen game object and
 * changes nothing else on it. It then finishes immediately, and an object without an AnimatedPanel
 * is skipped.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    public class RefreshPanelAction : FsmStateAction
    {
        [UIHint(UIHint.FsmGameObject)]
        public FsmOwnerDefault gameObject;

        public override void Reset()
        {
            gameObject = null;
        }

        public override void OnEnter()
        {
            AnimatedPanel panel = Fsm.GetOwnerDefaultTarget(gameObject).GetComponent<AnimatedPanel>();
            if (panel != null)
            {
                panel.WantsRefresh = true;
            }
            Finish();
        }
    }
}
