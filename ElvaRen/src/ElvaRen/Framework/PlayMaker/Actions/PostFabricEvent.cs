/*
 * Posts the audio event of the assigned FabricAudioEventTrigger and finishes in the same frame;
 * when no trigger is assigned, it just finishes.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    [ActionCategory("ElvaRen")]
    public class PostFabricEvent : FsmStateAction
    {
        public FabricAudioEventTrigger eventTrigger;

        public override void Reset()
        {
            eventTrigger = null;
        }

        public override void OnEnter()
        {
            if (eventTrigger != null)
            {
                eventTrigger.PostEvent();
            }
            Finish();
        }
    }
}
