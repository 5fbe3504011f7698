/*
 * Calls Reposition on the UIGrid of the Grid game object so its children are laid out again, then
 * finishes in the same frame. An empty Grid variable or a missing UIGrid is skipped.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    public class ResetGridAction : FsmStateAction
    {
        [CheckForComponent(typeof(UIGrid))]
        public FsmGameObject Grid;

        public override void Reset()
        {
            Grid = null;
        }

        public override void OnEnter()
        {
            if (Grid.Value != null)
            {
                UIGrid uiGrid = Grid.Value.GetComponent<UIGrid>();
                if (uiGrid != null)
                {
                    uiGrid.Reposition();
                }
            }
            Finish();
        }
    }
}
