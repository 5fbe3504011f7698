/*
 * A state that opens a cached UI panel on entry, can send that panel a named message with an
 * argument, and can close it on exit.
 */
using UnityEngine;
using ElvaRen.Framework;

public class FSMOpenUIPanelState : FSMState
{
    public FSMOpenUIPanelState()
    {
    }

    protected internal FSMOpenUIPanelState(System.UIntPtr dummy) : base(dummy)
    {
    }

    public UICachedPanel openThisPanel;
    public bool closePanelOnExitState = false;
    
    public string message;
    public object messageObject;
    
    public override void EnterState()
    {
    	base.EnterState();
        // The panel returned by OpenPanel receives the message; nothing is sent when message is
        // null or empty.
        UICachedPanel cachedPanel = UIController.Instance.OpenPanel(openThisPanel);
        if(!string.IsNullOrEmpty(message))
        {
        	cachedPanel.SendMessage(message, messageObject);
        }
    }
    
    public override void ExitState()
    {
        if (closePanelOnExitState)
        {
            UIController.Instance.ClosePanel(openThisPanel);
        }
    	base.ExitState();
    }
}
