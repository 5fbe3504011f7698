/*
 * Adds or removes a stop-time entry keyed by pauseID through TimeUtils, depending on pauseOn, then
 * finishes in the same frame; by default it adds a "Pause" entry.
 */
using HutongGames.PlayMaker;

namespace ElvaRen.Framework.PlayMaker.Actions
{
    public class PauseGameAction : FsmStateAction
    {
        public FsmString pauseID = "Pause";
        public FsmBool pauseOn = true;
        public override void OnEnter()
        {
            if (pauseOn.Value)
            {
                TimeUtils.AddStopTime(pauseID.Value);
            }
            else
            {
                TimeUtils.RemoveStopTime(pauseID.Value);
            }
            Finish();
        }
    }
}
