/*
 * Sets the height of the UIWidget on uiWidgetComponent to the height variable and finishes; the
 * width stays unchanged, and a missing widget is skipped.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker
{
    
    [ActionCategory("ElvaRen")]
    public class ResizeWidget : FsmStateAction
    {
        [RequiredField]
        [CheckForComponent(typeof(UIWidget))]
        public FsmGameObject uiWidgetComponent;
        public FsmInt height;


        public override void OnEnter()
        {
            UIWidget widget = uiWidgetComponent.Value.GetComponent<UIWidget>();
            // Unity's bool conversion also treats a destroyed component as missing.
            if (widget)
            {
                widget.height = height.Value;
            }
            Finish();
        }
    }
}
