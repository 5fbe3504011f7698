/*
 * Writes the text of an FsmString into the UILabel component found on a chosen GameObject, then
 * finishes the action.
 */
using HutongGames.PlayMaker;

namespace Framework.PlayMaker.Actions
{
    [ActionCategory("NGUI")]
    public class SetLabelTextAction : FsmStateAction
    {
        protected internal SetLabelTextAction(System.UIntPtr dummy) : base(dummy) { }
        [RequiredField]
        public FsmString text;

        [RequiredField]
        public FsmGameObject label;

        public override void Reset()
        {
            label = null;
            text = null;
        }

        public override void OnEnter()
        {
            // A missing label or UILabel is skipped without error.
            if(label.Value != null)
            {
                UILabel uiLabel = label.Value.GetComponent<UILabel>();
                if(uiLabel != null)
                {
                    uiLabel.text = text.Value;
                }
            }
            // Finish runs even when no label was found, so a missing target never holds the state
            // on this action.
            Finish();
        }
    }
}
