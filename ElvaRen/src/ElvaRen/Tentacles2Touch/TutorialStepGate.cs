/*
 * Sends a tutorial-step analytics message when this action activates. It picks TutorialStepStart
 * or TutorialStepEnd from the serialized Step field and passes StepNumber and StepName through.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;

namespace ElvaRen.Tentacles2Touch
{
    public class TutorialStepGate : BaseAction
    {
        public enum StepType { Start, End };
        [SerializeField]
        protected StepType Step;
        [SerializeField]
        protected int StepNumber;
        [SerializeField]
        protected string StepName;

        protected override void DoOnActivate()
        {
            // Once the save records a pitstop visit, activation sends nothing.
            if (!SessionHandler.Instance.SaveGame.HasBeenInPitstop)
            {
                if (Step == StepType.Start)
                {
                    MessageSystem.Send(new Analytics.TutorialStepStart(StepNumber, StepName));
                }
                else
                {
                    MessageSystem.Send(new Analytics.TutorialStepEnd(StepNumber, StepName));
                }
            }
        }
    }
}
