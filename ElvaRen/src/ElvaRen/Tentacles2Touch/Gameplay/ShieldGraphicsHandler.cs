/*
 * Drives a shield object's scale through a grow and shrink animation. Activate shows the object
 * and starts the activation curve. Deactivate starts the deactivation curve, but only while the
 * shield is activating or active. Update must be called each frame: it evaluates the current curve
 * at the elapsed phase time and writes the result as a uniform scale. The object is hidden on
 * construction and again once the deactivation curve runs past its last key.
 */
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch.Gameplay
{
    public class ShieldGraphicsHandler
    {
        private enum State
        {
            InActive,
            Activating,
            Active,
            Deactivating
        }

        private GameObject graphics;

        private AnimationCurve activationCurve;
        private AnimationCurve deactivationCurve;

        private float stateTime;

        private State state;

        public ShieldGraphicsHandler(GameObject graphics, AnimationCurve activationCurve, AnimationCurve deactivationCurve)
        {
            this.graphics = graphics;
            this.activationCurve = activationCurve;
            this.deactivationCurve = deactivationCurve;

            graphics.SetActive(false);
        }

        /// <summary>
        /// Also true during the grow phase, so Deactivate can interrupt an activation midway; the
        /// shrink then starts from time zero of the deactivation curve.
        /// </summary>
        public bool Active { get { return state == State.Activating || state == State.Active; } } 

        public void Update()
        {
            switch(state)
            {
                case State.Activating:
                    stateTime += Time.deltaTime;
                    float currentActivateSize = activationCurve.Evaluate(stateTime);
                    graphics.transform.localScale = new Vector3(currentActivateSize, currentActivateSize, currentActivateSize);
                    // The phase ends once elapsed time passes the last key's time. In the Active
                    // state, Update does nothing more, so the scale stays at the last value
                    // evaluated here.
                    if(stateTime > activationCurve[activationCurve.length - 1].time)
                    {
                        state = State.Active;
                    }
                    break;
                case State.Deactivating:
                    stateTime += Time.deltaTime;
                    float currentDeactivateSize = deactivationCurve.Evaluate(stateTime);
                    graphics.transform.localScale = new Vector3(currentDeactivateSize, currentDeactivateSize, currentDeactivateSize);
                    if(stateTime > deactivationCurve[deactivationCurve.length - 1].time)
                    {
                        state = State.InActive;
                        graphics.SetActive(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Works in any state and always restarts the activation curve from zero, including during
        /// a shrink.
        /// </summary>
        public void Activate()
        {
            graphics.SetActive(true);
            state = State.Activating;
            stateTime = 0.0f;
        }

        public void Deactivate()
        {
            if(Active)
            {
                state = State.Deactivating;
                stateTime = 0.0f;
            }
        }
    }
}
