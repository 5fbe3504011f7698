/*
 * Opens the AnimatedPanel on the Panel game object, either animated or instantly. It then finishes
 * at once, or, when WaitForOpened is true, checks in each late update until the panel reports
 * IsOpen, sends OpenedEvent and finishes. If the object has no AnimatedPanel, it logs an error and
 * just activates the object.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("GameGUI")]
    public class OpenPanelAction : FsmStateAction
    {
        [RequiredField]
        [UIHint(UIHint.FsmGameObject)]
        public FsmGameObject Panel;

        public FsmBool WaitForOpened;

        public FsmEvent OpenedEvent;

        public FsmBool Immidiate;

        /// <summary>
        /// Set in OnEnter and read by OnLateUpdate; null means no panel was found, which makes
        /// OnLateUpdate finish on its first call.
        /// </summary>
        private AnimatedPanel cachedPanel;

        public override void Reset()
        {
            Panel = null;
            WaitForOpened = null;
            OpenedEvent = null;
            cachedPanel = null;
            Immidiate = null;
        }

        public override void OnLateUpdate()
        {
            // Waiting only goes on while a panel exists and WaitForOpened is true; in every other
            // case the action ends here.
            if (cachedPanel != null && WaitForOpened.Value)
            {
                if (cachedPanel.IsOpen)
                {
                    if (OpenedEvent != null)
                    {
                        Fsm.Event(OpenedEvent);
                    }
                    Finish();
                }
            } else
            {
                Finish();
            }
        }

        public override void OnEnter()
        {
            if (Panel != null)
            {
                if (Panel.Value != null)
                {
                    cachedPanel = Panel.Value.GetComponent<AnimatedPanel>();
                    if (cachedPanel != null)
                    {
                        // Immidiate is null-checked, so leaving it unset falls back to the
                        // animated Open.
                        if (Immidiate != null && Immidiate.Value)
                        {
                            cachedPanel.OpenImmidiate();
                        } else
                        {
                            cachedPanel.Open();
                        }
                        // When waiting is requested the action stays active, and OnLateUpdate
                        // decides when it ends.
                        if (!WaitForOpened.Value)
                        {
                            Finish();
                        }
                        
                    } else
                    {
                        LogError("Trying to open panel on gameobject, but no animatedpanel found");
                        // Even without an AnimatedPanel, the object is still made active so it
                        // becomes visible.
                        Panel.Value.gameObject.SetActive(true);
                        Finish();
                    }
                } else
                {
                    LogError("OpenPanelAction, panel not set");
                    Finish();
                }
            } else
            {
                Finish();
            }
        }
    }
}
