using System;
using HutongGames.PlayMaker;
using Delegate = System.Delegate;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("GameGUI")]
    [ObsoleteAttribute]
    public class ButtonListenerAction : FsmStateAction
    {
        public FsmEvent OnClick;
        public FsmGameObject Button;
        public FsmGameObject TargetFsm;
        public FsmBool IsGlobal;
        // The listener this action added; entering the state again reuses it.
        NGUIPlayMakerListener listener;

        public override void OnEnter()
        {
            if (Button.Value != null)
            {
                // The listener this action added before is reused, so entering this state again
                // does not stack listeners on the same button.
                if (listener == null || listener.gameObject != Button.Value.gameObject)
                {
                    listener = Button.Value.gameObject.AddComponent<NGUIPlayMakerListener>();
                }
                if (TargetFsm.Value != null)
                {
                    listener.targetFSM = TargetFsm.Value.GetComponent<PlayMakerFSM>();
                }
                listener.IsGlobal = IsGlobal.Value;
                // Only the event's name is handed over. All fields are set before Initialize is
                // called.
                listener.onClickEvent = OnClick.Name;
                listener.Initialize();
            }
            Finish();
        }
    }
}
