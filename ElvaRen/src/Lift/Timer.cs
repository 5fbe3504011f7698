/*
 * Measures progress through a duration against Time.time. Start records the start time and length,
 * and GetCompletionPercentage and Finished compare the elapsed time with them.
 */
using UnityEngine;

namespace Lift {
    // Basic timer class which allows specific named event timers based around current
    // Time.time
    public class Timer {
        protected internal Timer(System.UIntPtr dummy) { }
        private float StartTime;
        private float Duration;

        public Timer() {
        }
        
        public void Start(float duration) {
            StartTime = Time.time;
            Duration = duration;
        }

        public float GetCompletionPercentage() {
            if (Duration <= 0) {
                return 0f;
            }

            float elapsed = Time.time - StartTime;
            // Example: a duration of 4 with 1 second elapsed gives 0.25; values past 1 are
            // clamped.
            float pct = elapsed/Duration;
            if(pct >= 1f){
                return 1f;
            }
            return pct;
        }

        public bool Finished {
            get {
                // The comparison is strictly greater, so exactly at the end time the timer is not
                // yet finished.
                return (Time.time - StartTime) > Duration;
            }
        }

        public void Reset() {
            StartTime = 0f;
            Duration = 0f;
        }
    }
}
